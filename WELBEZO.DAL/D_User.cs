/*
 * Runs parameterized SQL against the Users table to check credentials, change passwords, and add,
 * list, rename or delete users. Each method copies fields of an M_User into a SqlParameter array
 * and hands the SQL text to SqlHelp. Queries return a DataTable, and writes return the ExecuteSQL
 * result. UserID is the key every filtered statement uses. Password is always bound as a
 * fixed-length Char of 32, and UserName as an NVarChar of 4.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using WELBEZO.DBUtility;
using WELBEZO.Model;
namespace WELBEZO.DAL
{
    /// <summary>
    /// 数据访问类:D_User
    /// </summary>
    public class D_User
    {
        #region 验证操作员身份信息

        /// <summary>
        /// 验证操作员身份信息
        /// </summary>
        public DataTable CheckUser(M_User model)
        {
            // The query matches a row only when both UserID and Password match. An unknown user
            // and a wrong password therefore look the same in the result: no rows.
            string strSql = @"select * from Users where UserID=@UserID and Password=@Password";
            // Password has the same declared type here as in ChangePassword and AddUser, so stored
            // and compared values are bound in one form.
            SqlParameter[] spParam ={
                                       new SqlParameter("@UserID",SqlDbType.VarChar,50),
                                       new SqlParameter("@Password",SqlDbType.Char,32)
                                   };
            spParam[0].Value = model.UserID;
            spParam[1].Value = model.Password;
            return SqlHelp.GetDataTable(strSql, spParam);
        }

        #endregion 验证操作员身份信息

        #region 修改密码

        /// <summary>
        /// 修改密码
        /// </summary>
        public int ChangePassword(M_User model)
        {
            // The old password is not checked here, so any verification, such as through
            // CheckUser, has to happen before this call. A UserID with no row updates nothing.
            string strSql = "Update Users Set Password=@Password where UserID=@UserID";
            SqlParameter[] spParam ={
                                       new SqlParameter("@UserID",SqlDbType.VarChar,50),
                                       new SqlParameter("@Password",SqlDbType.Char,32)
                                   };
            spParam[0].Value = model.UserID;
            spParam[1].Value = model.Password;
            return SqlHelp.ExecuteSQL(strSql, spParam);
        }

        #endregion 修改密码

        #region 用户管理

        /// <summary>
        /// 添加用户
        /// </summary>
        public int AddUser(M_User model)
        {
            // UserName is declared as NVarChar with size 4, as in UpdateUser, so changing that
            // width means changing both parameter lists.
            string strSql = "Insert Into Users(UserID,Password,UserName) Values(@UserID,@Password,@UserName)";
            SqlParameter[] spParam ={
                                        new SqlParameter("@UserID",SqlDbType.VarChar,50),
                                        new SqlParameter("@Password",SqlDbType.Char,32),
                                        new SqlParameter("@UserName",SqlDbType.NVarChar,4)
                                   };
            spParam[0].Value = model.UserID;
            spParam[1].Value = model.Password;
            spParam[2].Value = model.UserName;
            return SqlHelp.ExecuteSQL(strSql, spParam);
        }

        /// <summary>
        /// 按用户编号查询
        /// </summary>
        public DataTable GetUserByUserID(M_User model)
        {
            // select * returns whatever columns the Users table defines, Password included.
            string strSql = "select * from Users where UserID=@UserID";
            SqlParameter[] spParam ={
                                       new SqlParameter("@UserID",SqlDbType.VarChar,50)
                                   };
            spParam[0].Value = model.UserID;
            return SqlHelp.GetDataTable(strSql, spParam);
        }

        /// <summary>
        /// 查询所有的用户编号和名字
        /// </summary>
        public DataTable GetUserInfo()
        {
            // Only the two columns are returned, which keeps Password out of this listing.
            string strSql = "select UserID,UserName from Users";
            return SqlHelp.GetDataTable(strSql);
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        public int DeleteUser(M_User model)
        {
            // Only the matching Users row is removed, and an unknown UserID deletes nothing.
            string strSql = "delete from Users where UserID=@UserID";
            SqlParameter[] spParam ={
                                       new SqlParameter("@UserID",SqlDbType.VarChar,50)
                                   };
            spParam[0].Value = model.UserID;
            return SqlHelp.ExecuteSQL(strSql, spParam);
        }

        /// <summary>
        /// 修改用户
        /// </summary>
        public int UpdateUser(M_User model)
        {
            // UserID only identifies the row; this method offers no way to change it, only
            // UserName.
            string strSql = "Update Users Set UserName=@UserName where UserID=@UserID";
            SqlParameter[] spParam ={
                                       new SqlParameter("@UserID",SqlDbType.VarChar,50),
                                       new SqlParameter("@UserName",SqlDbType.NVarChar,4)
                                   };
            spParam[0].Value = model.UserID;
            spParam[1].Value = model.UserName;
            return SqlHelp.ExecuteSQL(strSql, spParam);
        }

        #endregion 用户管理
    }
}
