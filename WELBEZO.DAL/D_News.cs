/*
 * Covers the News table: it inserts, edits and deletes articles, lists all of them with their
 * category name, lists one category, reads one article, saves a view count and takes the newest
 * few. Categories live in NewsType and are joined only in GetAllNewsList; the other reads return
 * TypeID alone. ChangeNumbers writes whatever count the model carries. To increment the count, a
 * caller first reads Numbers through GetNewInfo, then passes the new total back.
 */
using System.Data;
using System.Data.SqlClient;
using WELBEZO.Model;
using WELBEZO.DBUtility;

namespace WELBEZO.DAL
{
    /// <summary>
    /// 网站新闻内容的数据访问层。
    /// </summary>
    public class D_News
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddNews(M_News model)
        {
            // Title is limited to 30 Unicode characters. Numbers and PublishTime are not written
            // here, so their starting values come from the table.
            string strSql="Insert Into News(Title,Content,TypeID)Values(@Title,@Content,@TypeID)";
            SqlParameter[] parameters={new SqlParameter("@Title",SqlDbType.NVarChar,30),
										new SqlParameter("@Content",SqlDbType.Text),
										new SqlParameter("@TypeID",SqlDbType.Int)};
            parameters[0].Value=model.Title;
            parameters[1].Value=model.Content;
            parameters[2].Value=model.TypeID;

            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 获取所有新闻列表，包含分类
        /// </summary>
        public DataTable GetAllNewsList()
        {
            // This is an inner join, so a news row whose TypeID has no NewsType row is left out of
            // this list. GetNewsList and GetTopNews still return such a row.
            string strSql=@"select NewsID,Title,Numbers,PublishTime,TypeName
                                 from News,NewsType
                                 where News.TypeID=NewsType.TypeID
                                 order by NewsID DESC";
            return SqlHelp.GetDataTable(strSql);
        }
        /// <summary>
        /// 根据类别获取相关新闻
        /// </summary>
        public DataTable GetNewsList(M_News model)
        {
            // There is no ORDER BY, so rows arrive in whatever order the database returns them.
            string strSql="select NewsID,Title,Numbers,PublishTime from News where TypeID=@TypeID";
            SqlParameter[] parameters={new SqlParameter("@TypeID",SqlDbType.Int)};
            parameters[0].Value=model.TypeID;
            return SqlHelp.GetDataTable(strSql,parameters);
        }
        /// <summary>
        /// 根据资讯编号获取相关资讯信息。
        /// </summary>
        public DataRow GetNewInfo(M_News model)
        {
            // This returns TypeID rather than the category name, which lives in NewsType.
            string strSql="select Title,Content,Numbers,TypeID,PublishTime from News where NewsID=@NewsID";
            SqlParameter[] parameters={new SqlParameter("@NewsID",SqlDbType.Int)};
            parameters[0].Value=model.NewsID;
            return SqlHelp.GetFirstRow(strSql,parameters);
        }
        /// <summary>
        /// 更新访问次数。
        /// </summary>
        public int ChangeNumbers(M_News model)
        {
            // This sets Numbers outright rather than adding to it: a model carrying 11 stores 11
            // whatever the row held before.
            string strSql="Update News Set Numbers=@Numbers where NewsID=@NewsID";
            SqlParameter[] parameters={new SqlParameter("@NewsID",SqlDbType.Int),
                                        new SqlParameter("@Numbers",SqlDbType.Int)};
            parameters[0].Value=model.NewsID;
            parameters[1].Value=model.Numbers;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 删除资讯。
        /// </summary>
        public int DeleteNews(M_News model)
        {
            string strSql="delete from News where NewsID=@NewsID";
            SqlParameter[] parameters={new SqlParameter("@NewsID",SqlDbType.Int)};
            parameters[0].Value=model.NewsID;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 更新资讯信息
        /// </summary>
        public int UpdateNews(M_News model)
        {
            string strSql="Update News Set Title=@Title,Content=@Content,TypeID=@TypeID where NewsID=@NewsID";
            // Parameters are bound by name, so NewsID first and Content last in the array need not
            // match the SET order.
            SqlParameter[] parameters={	new SqlParameter("@NewsID",SqlDbType.Int),
										new SqlParameter("@Title",SqlDbType.NVarChar,30),
										new SqlParameter("@TypeID",SqlDbType.Int),
										new SqlParameter("@Content",SqlDbType.Text)};
            parameters[0].Value=model.NewsID;	
            parameters[1].Value=model.Title;
            parameters[2].Value=model.TypeID;
            parameters[3].Value=model.Content;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 获取最新的几条资讯。
        /// </summary>
        public DataTable GetTopNews(int top)
        {
            // top is an int joined into the text, so 5 gives "select Top 5 NewsID,...". The
            // highest NewsIDs come first.
            string strSql="select Top "+top+" NewsID,Title,Numbers,PublishTime from News Order By NewsID DESC";
            return SqlHelp.GetDataTable(strSql);
        }
    }
}
