/*
 * Returns every column and row of the NewsType table through SqlHelp, serving as the list of news
 * categories.
 */
using System.Data;
using WELBEZO.Model;
using WELBEZO.DBUtility;

namespace WELBEZO.DAL
{
    /// <summary>
    /// 网站的新闻类型信息的数据访问层。
    /// </summary>
    public class D_NewsType
    {
        /// <summary>
        /// 获取新闻类型。
        /// </summary>
        public DataTable GetNewsType()
        {
            string strSql="select * from NewsType";
            return SqlHelp.GetDataTable(strSql);
        }
    }
}
