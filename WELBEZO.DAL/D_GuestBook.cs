/*
 * Serves guest-book messages from the GuestBook table: it lists all messages or one member's,
 * fetches one by BookID, deletes one, and inserts with or without a member ID. Each method builds
 * one parameterized statement and passes it to SqlHelp, which returns a DataTable, a single
 * DataRow or an int. The two GetGuestBookByBookID overloads run the same query and differ only in
 * whether BookID is read from an M_Reply or an M_GuestBook.
 */
using System.Data;
using System.Data.SqlClient;
using WELBEZO.Model;
using WELBEZO.DBUtility;

namespace WELBEZO.DAL
{
    /// <summary>
    /// 网站的留言信息的数据访问层。
    /// </summary>
    public class D_GuestBook
    {
        /// <summary>
        /// 获取留言信息。
        /// </summary>
        public DataTable GetGuestBook()
        {
            // This lists the newest messages first by BookID. select * returns every column the
            // table has, so a column added to GuestBook appears here without code changes.
            string strSql="select * from GuestBook order by BookID DESC";
            return SqlHelp.GetDataTable(strSql);
        }
        /// <summary>
        /// 删除某条留言。
        /// </summary>
        public int DeleteGuestBook(M_GuestBook model)
        {
            // This deletes only the message row; Reply rows that carry this BookID are not touched
            // by this statement.
            string strSql="delete from GuestBook where BookID=@BookID";
            SqlParameter[] parameters={new SqlParameter("@BookID",SqlDbType.Int)};
            parameters[0].Value=model.BookID;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 根据留言编号获取留言信息。
        /// </summary>
        public DataRow GetGuestBookByBookID(M_Reply model)
        {
            // This overload lets a caller holding a reply model fetch the message that the reply
            // belongs to.
            string strSql="select * from GuestBook where BookID=@BookID";
            SqlParameter[] parameters={new SqlParameter("@BookID",SqlDbType.Int)};
            parameters[0].Value=model.BookID;
            return SqlHelp.GetFirstRow(strSql,parameters);
        }
        /// <summary>
        /// This runs the same query as the overload above, so keep both in step if the lookup
        /// changes.
        /// </summary>
        public DataRow GetGuestBookByBookID(M_GuestBook model)
        {
            string strSql="select * from GuestBook where BookID=@BookID";
            SqlParameter[] parameters={new SqlParameter("@BookID",SqlDbType.Int)};
            parameters[0].Value=model.BookID;
            return SqlHelp.GetFirstRow(strSql,parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddGuestBookLogined(M_GuestBook model)
        {
            // This stores MemberID with the message, which is the value GetGuestBookByMemberID
            // later filters on.
            string strSql="Insert Into GuestBook (Title,Content,MemberID) Values (@Title,@Content,@MemberID)";
            SqlParameter[] parameters={new SqlParameter("@Title",SqlDbType.NVarChar,100),
                                      new SqlParameter("@Content",SqlDbType.Text),
                                      new SqlParameter("@MemberID",SqlDbType.VarChar,50)};
            parameters[0].Value=model.Title;
            parameters[1].Value=model.Content;
            parameters[2].Value=model.MemberID;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddGuestBook(M_GuestBook model)
        {
            // MemberID is left out of this insert, so the stored row takes that column's default
            // from the table.
            string strSql="Insert Into GuestBook (Title,Content) Values (@Title,@Content)";
            SqlParameter[] parameters={new SqlParameter("@Title",SqlDbType.NVarChar,100),
                                      new SqlParameter("@Content",SqlDbType.Text)};
            parameters[0].Value=model.Title;
            parameters[1].Value=model.Content;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 根据用户ID，获取留言信息。
        /// </summary>
        public DataTable GetGuestBookByMemberID(M_GuestBook model)
        {
            // This is sorted newest first by LeaveDate, unlike GetGuestBook, which orders by
            // BookID. Neither insert here sets LeaveDate, so its value comes from the table.
            string strSql="select * from GuestBook where MemberID=@MemberID order by LeaveDate desc";
            SqlParameter[] parameters={new SqlParameter("@MemberID",SqlDbType.VarChar,50)};
            parameters[0].Value=model.MemberID;
            return SqlHelp.GetDataTable(strSql,parameters);
        }
    }
}
