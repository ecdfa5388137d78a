/*
 * Reads, writes and deletes rows of the SysLog table, which records user operations. Inserts and
 * single-entry deletes pass a command name and parameters to SqlHelp.GetEffectProcedure. Queries
 * and the range delete build SQL text and pass it with typed parameters to SqlHelp. The range
 * methods share one filter rule: OPTime must fall in a half-open StartTime to EndTime window, and
 * a UserType of 3 drops the type filter. Listings turn the numeric UserType into a display label
 * in SQL and put the highest LogID first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using WELBEZO.DBUtility;
using WELBEZO.Model;
namespace WELBEZO.DAL
{
    /// <summary>
    /// Holds no fields, so each call builds its own parameter array and one instance can serve any
    /// number of calls.
    /// </summary>
    public class D_SysLog
    {
        /// <summary>
        /// 添加系统操作日志
        /// </summary>
        public int AddLog(M_SysLog mLog)
        {
            // Values are set below by array index, so the order of this list and the order of the
            // assignments must stay aligned; the names must match what the AddLog command expects.
            SqlParameter[] spParam ={
                                       new SqlParameter("@UserIP",SqlDbType.Char,19),
                                       new SqlParameter("@URL",SqlDbType.VarChar,100),
                                       new SqlParameter("@OPInfo",SqlDbType.NVarChar,50),
                                       new SqlParameter("@Account",SqlDbType.VarChar,50),
                                       new SqlParameter("@UserType",SqlDbType.Int)
                                   };
            spParam[0].Value = mLog.UserIP;
            spParam[1].Value = mLog.URL;
            spParam[2].Value = mLog.OPInfo;
            spParam[3].Value = mLog.Account;
            spParam[4].Value = mLog.UserType;
            return SqlHelp.GetEffectProcedure("AddLog", spParam);
        }

        #region 查询操作日志

        /// <summary>
        /// 查询所有操作日志
        /// </summary>
        /// <returns>操作日志集合</returns>
        public DataTable GetAllSysLog()
        {
            // The CASE turns the numeric UserType into a label: 0 administrator, 1 member and 2
            // guest. Any other value matches no WHEN branch and there is no ELSE, so it comes back
            // as NULL.
            string strSQL = @"select LogID,UserIP,URL,OPInfo,Account,OPTime,UserType=
                                    CASE UserType
                                    When 0 Then '管理员'
                                    When 1 Then '会员'
                                    When 2 Then '游客'
                                    End
                                    from SysLog
                                    Order By LogID DESC";
            return SqlHelp.GetDataTable(strSQL);
        }

        #endregion 查询操作日志

        #region 删除操作日志

        /// <summary>
        /// 删除指定操作日志
        /// </summary>
        /// <returns>受影响行数</returns>
        public int DeleteLog(M_SysLog model)
        {
            // Only LogID is sent, so the rest of the model is ignored here; DeleteLogByTime below
            // sends SQL text instead of a command name.
            SqlParameter[] spParam ={
                                       new SqlParameter("@LogID",SqlDbType.Int)
                                   };
            spParam[0].Value = model.LogID;
            return SqlHelp.GetEffectProcedure("DeleteLog", spParam);
        }

        /// <summary>
        /// 删除指定时间指定类型的操作日志
        /// </summary>
        /// <returns>受影响行数</returns>
        public int DeleteLogByTime(M_SysLog model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Delete From SysLog");
            // The window is half-open: a start at midnight and an end at the next midnight covers
            // exactly that one day. A row stamped exactly at EndTime falls into the following
            // range instead.
            strSql.Append(" Where OPTime>=@StartTime");
            strSql.Append(" and OPTime<@EndTime");
            // UserType 3 means every type: the filter is left out and all rows in the window are
            // deleted, while for example 1 limits the delete to members.
            if (model.UserType != 3)
                strSql.Append(" and UserType=@UserType");
            // @UserType is always supplied; when the filter was skipped, the SQL text simply never
            // refers to it.
            SqlParameter[] spParam ={
                                       new SqlParameter("@StartTime",SqlDbType.DateTime),
                                       new SqlParameter("@EndTime",SqlDbType.DateTime),
                                       new SqlParameter("@UserType",SqlDbType.Int)
                                   };
            spParam[0].Value = model.StartTime;
            spParam[1].Value = model.EndTime;
            spParam[2].Value = model.UserType;
            return SqlHelp.ExecuteSQL(strSql.ToString(), spParam);
        }

        #endregion 删除操作日志

        #region 按条件查询系统操作日志

        /// <summary>
        /// 按条件查询系统操作日志
        /// </summary>
        /// <returns>系统操作日志集合</returns>
        public DataTable GetSysLogByCondition(M_SysLog model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"select LogID,UserIP,URL,OPInfo,Account,OPTime,UserType=");
            strSql.Append(" CASE UserType");
            strSql.Append(" When 0 Then '管理员'");
            strSql.Append(" When 1 Then '会员'");
            strSql.Append(" When 2 Then '游客'");
            strSql.Append(" End");
            strSql.Append(" from SysLog");
            strSql.Append(" Where OPTime>=@StartTime");
            strSql.Append(" and OPTime<@EndTime");
            // This is the same rule as in DeleteLogByTime, so a query with the same model lists
            // exactly the rows that the matching delete would remove.
            if (model.UserType != 3)
                strSql.Append(" and UserType=@UserType");
            // ORDER BY is appended after the optional type filter because no WHERE condition may
            // follow it.
            strSql.Append(" Order By LogID DESC");
            SqlParameter[] spParam ={
                                       new SqlParameter("@StartTime",SqlDbType.DateTime),
                                       new SqlParameter("@EndTime",SqlDbType.DateTime),
                                       new SqlParameter("@UserType",SqlDbType.Int)
                                   };
            spParam[0].Value = model.StartTime;
            spParam[1].Value = model.EndTime;
            spParam[2].Value = model.UserType;
            return SqlHelp.GetDataTable(strSql.ToString(), spParam);
        }

        #endregion 按条件查询系统操作日志

        #region 按日志编号查询

        /// <summary>
        /// 按日志编号查询
        /// </summary>
        /// <returns>指定日志编号的具体信息</returns>
        public DataRow GetSysLogByLogID(M_SysLog model)
        {
            // Only Account and OPInfo are selected, and the result is passed back through
            // SqlHelp.GetFirstRow as a single DataRow.
            string strSql = "Select Account,OPInfo From SysLog Where LogID=@LogID";
            SqlParameter[] spParam ={
                                       new SqlParameter("@LogID",SqlDbType.Int)
                                   };
            spParam[0].Value = model.LogID;
            return SqlHelp.GetFirstRow(strSql, spParam);
        }

        #endregion 按日志编号查询
    }
}
