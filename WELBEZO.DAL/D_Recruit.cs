/*
 * Manages job postings in the Recruit table: it adds one, lists all newest first, reads or deletes
 * one by RecruitID, and rewrites one in full. The insert and the update bind the same nine posting
 * fields with the same types and sizes. The update adds RecruitID as a tenth parameter to pick the
 * row. Each method hands its statement to SqlHelp and returns the resulting DataTable, DataRow or
 * int.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using WELBEZO.Model;
using WELBEZO.DBUtility;

namespace WELBEZO.DAL
{
    /// <summary>
    /// 网站招聘信息的数据访问层。
    /// </summary>
    public class D_Recruit
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Addrecruit(M_Recruit model)
        {
            // RecruitID is left to the table, and every other posting column listed is written
            // from the model.
            string strSql=@"Insert Into Recruit (RecruitObject,Number,Address,Pay,EndTime,Need,LinkMen,LinkTel,Email)
                                 Values(@RecruitObject,@Number,@Address,@Pay,@EndTime,@Need,@LinkMen,@LinkTel,@Email)";
            // Number and Pay are bound as VarChar(10) and VarChar(20) rather than numeric types.
            // LinkMen is NChar(4), a fixed four-character Unicode value.
            SqlParameter[] parameters={new SqlParameter("@RecruitObject",SqlDbType.VarChar,50),
										new SqlParameter("@Number",SqlDbType.VarChar,10),
										new SqlParameter("@Address",SqlDbType.NVarChar,100),
										new SqlParameter("@Pay",SqlDbType.VarChar,20),
										new SqlParameter("@EndTime",SqlDbType.DateTime),
										new SqlParameter("@Need",SqlDbType.Text),
										new SqlParameter("@LinkMen",SqlDbType.NChar,4),
										new SqlParameter("@LinkTel",SqlDbType.Char,12),
										new SqlParameter("@Email",SqlDbType.VarChar,50)};
            parameters[0].Value=model.RecruitObject;
            parameters[1].Value=model.Number;
            parameters[2].Value=model.Address;
            parameters[3].Value=model.Pay;
            // EndTime is bound as DateTime, so the model value must convert to a date.
            parameters[4].Value=model.EndTime;
            parameters[5].Value=model.Need;
            parameters[6].Value=model.LinkMen;
            parameters[7].Value=model.LinkTel;
            parameters[8].Value=model.Email;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 获取所有招聘信息。
        /// </summary>
        public DataTable GetRecruitInfo()
        {
            // This returns every posting, highest RecruitID first, whether or not its EndTime has
            // passed; no date filter is applied.
            string strSql="select * from Recruit order by RecruitID DESC";
            return SqlHelp.GetDataTable(strSql);
        }
        /// <summary>
        /// 删除一条招聘信息。
        /// </summary>
        public int DeleteRecruit(M_Recruit model)
        {
            // A RecruitID that matches no row deletes nothing.
            string strSql="Delete From Recruit Where RecruitID=@RecruitID";
            SqlParameter[] parameters={new SqlParameter("@RecruitID",SqlDbType.Int)};
            parameters[0].Value=model.RecruitID;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 根据相应招聘编号，获取此招聘所有信息。
        /// </summary>
        public DataRow GetRecruitInfoByRecruitID(M_Recruit model)
        {
            // The row has the same columns as each row from GetRecruitInfo.
            string strSql="select * from Recruit where RecruitID=@RecruitID";
            SqlParameter[] parameters={new SqlParameter("@RecruitID",SqlDbType.Int)};
            parameters[0].Value=model.RecruitID;
            return SqlHelp.GetFirstRow(strSql,parameters);
        }
        /// <summary>
        /// 更新招聘信息。
        /// </summary>
        public int UpdateRecruit(M_Recruit model)
        {
            // All nine fields are rewritten at once, so any field the caller leaves unset in the
            // model replaces the stored value.
            string strSql=@"Update Recruit Set RecruitObject=@RecruitObject,Number=@Number,Address=@Address,Pay=@Pay,EndTime=@EndTime,Need=@Need,
                                    LinkMen=@LinkMen,LinkTel=@LinkTel,Email=@Email where RecruitID=@RecruitID";
            // These are declared in the same order as in Addrecruit with RecruitID appended, so
            // indexes 0 to 8 line up with the insert and 9 is the key.
            SqlParameter[] parameters={new SqlParameter("@RecruitObject",SqlDbType.VarChar,50),
										new SqlParameter("@Number",SqlDbType.VarChar,10),
										new SqlParameter("@Address",SqlDbType.NVarChar,100),
										new SqlParameter("@Pay",SqlDbType.VarChar,20),
										new SqlParameter("@EndTime",SqlDbType.DateTime),
										new SqlParameter("@Need",SqlDbType.Text),
										new SqlParameter("@LinkMen",SqlDbType.NChar,4),
										new SqlParameter("@LinkTel",SqlDbType.Char,12),
										new SqlParameter("@Email",SqlDbType.VarChar,50),
										new SqlParameter("@RecruitID",SqlDbType.Int)};
            parameters[0].Value=model.RecruitObject;
            parameters[1].Value=model.Number;
            parameters[2].Value=model.Address;
            parameters[3].Value=model.Pay;
            parameters[4].Value=model.EndTime;
            parameters[5].Value=model.Need;
            parameters[6].Value=model.LinkMen;
            parameters[7].Value=model.LinkTel;
            parameters[8].Value=model.Email;
            parameters[9].Value=model.RecruitID;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
    }
}
