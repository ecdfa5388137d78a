/*
 * Handles replies to guest-book messages: it reads all replies for a BookID through the stored
 * procedure ReplyInfo, deletes one by ReplyID, and inserts one tied to a BookID and an account.
 * BookID links each Reply row to the GuestBook message it answers.
 */
using System.Data;
using System.Data.SqlClient;
using WELBEZO.Model;
using WELBEZO.DBUtility;

namespace WELBEZO.DAL
{
    /// <summary>
    /// 网站的留言回复的数据访问层。
    /// </summary>
    public class D_Reply
    {
        /// <summary>
        /// 根据指定留言编号获取此留言的所有回复信息。
        /// </summary>
        public DataTable GetReplyInfoByBookID(M_Reply model)
        {
            // The query lives in the database procedure ReplyInfo, which receives @BookID, so its
            // columns and row order are defined there.
            SqlParameter[] parameters={new SqlParameter("@BookID",SqlDbType.Int)};
            parameters[0].Value=model.BookID;
            return SqlHelp.RunProcedure("ReplyInfo",parameters);
        }
        /// <summary>
        /// 根据留言的回复编号删除回复。
        /// </summary>
        public int DeleteReplyReplyID(M_Reply model)
        {
            string strSql="delete from Reply where ReplyID=@ReplyID";
            SqlParameter[] parameters={new SqlParameter("@ReplyID",SqlDbType.Int)};
            parameters[0].Value=model.ReplyID;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddReply(M_Reply model)
        {
            // Content, BookID and Account are the only columns written; Account is VarChar(50),
            // the same type and size MemberID uses elsewhere.
            string strSql="Insert Into Reply(Content,BookID,Account) Values(@Content,@BookID,@Account)";
            SqlParameter[] parameters={new SqlParameter("@Content",SqlDbType.Text),
                                        new SqlParameter("@BookID",SqlDbType.Int),
                                        new SqlParameter("@Account",SqlDbType.VarChar,50)};
            parameters[0].Value=model.Content;
            parameters[1].Value=model.BookID;
            parameters[2].Value=model.Account;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
    }
}
