/*
 * Wraps the DownLoad table in four calls, each of which builds one SQL statement and passes it to
 * SqlHelp. They return a newest-first list of IDs and names, return one row by FileID, insert a
 * file record, and delete a record by FileID. No state is kept between calls, and each method
 * reads only the model fields its statement needs.
 */
using System.Data;
using System.Data.SqlClient;
using WELBEZO.Model;
using WELBEZO.DBUtility;

namespace WELBEZO.DAL
{
    /// <summary>
    /// 网站下载表的数据访问层。
    /// </summary>
    public class D_Download
    {
        /// <summary>
        /// 获取所有的文件名和相应下载编号。
        /// </summary>
        public DataTable GetFileList()
        {
            // FileID DESC puts the highest ID first, so the newest upload leads the list if IDs
            // grow with each insert.
            string strSql="select FileID,FileName from DownLoad order by FileID DESC";
            return SqlHelp.GetDataTable(strSql);
        }
        /// <summary>
        /// 根据文件ID获取文件相应信息。
        /// </summary>
        public DataRow GetFileInfo(M_Download model)
        {
            string strSql="select * from DownLoad where FileID=@FileID";
            // FileID is bound as Int, so the model's FileID must convert to a whole number.
            SqlParameter[] parameters={new SqlParameter("@FileID",SqlDbType.Int)};
            parameters[0].Value=model.FileID;
            return SqlHelp.GetFirstRow(strSql,parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int UploadFile(M_Download model)
        {
            // FileID is not supplied here, so its value comes from the table. FileName allows 100
            // Unicode characters, while NewFileName is limited to VarChar(25).
            string strSql="Insert Into Download(FileName,NewFileName) Values(@FileName,@NewFileName)";
            SqlParameter[] parameters={new SqlParameter("@FileName",SqlDbType.NVarChar,100),
                                        new SqlParameter("@NewFileName",SqlDbType.VarChar,25)};
            parameters[0].Value=model.FileName;
            parameters[1].Value=model.NewFileName;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int DeleteFile(M_Download model)
        {
            // Only the database row is removed; this method does nothing with the stored file
            // named by NewFileName.
            string strSql="delete from Download where FileID=@FileID";
            SqlParameter[] parameters={new SqlParameter("@FileID",SqlDbType.Int)};
            parameters[0].Value=model.FileID;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }

    }
}
