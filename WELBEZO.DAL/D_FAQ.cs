/*
 * Reads and overwrites the FAQ text in the FAQ table through SqlHelp; GetFAQ returns the first row
 * and UpdateFAQ writes new content.
 */
using System.Data;
using System.Data.SqlClient;
using WELBEZO.Model;
using WELBEZO.DBUtility;

namespace WELBEZO.DAL
{
    /// <summary>
    /// FAQ 的数据访问层。
    /// </summary>
    public class D_FAQ
    {
        /// <summary>
        /// 获取所有FAQ内容。
        /// </summary>
        public DataRow GetFAQ()
        {
            string strSql="Select FAQContent From FAQ";

            return SqlHelp.GetFirstRow(strSql);
        }
        /// <summary>
        /// 更新FAQ。
        /// </summary>
        public int UpdateFAQ(M_FAQ model)
        {
            // There is no WHERE clause, so every row of FAQ gets the new content, including
            // whichever row GetFAQ reads first.
            string strSql="Update FAQ Set FAQContent=@FAQContent";
            SqlParameter[] parameters={new SqlParameter("@FAQContent",SqlDbType.Text)};
            parameters[0].Value=model.FAQContent;

            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
    }
}
