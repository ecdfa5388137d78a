/*
 * Holds the statements run against the Members table: registration, login lookup, profile and
 * password updates, listing and deletion. Each call reads the needed fields from an M_Member,
 * binds them as typed SqlParameters and hands the statement to SqlHelp. Password is bound as
 * Char(32) in AddMember, CheckMember and ChangePassword. CheckMember tests for equality, so
 * callers must prepare the password the same way on every one of those paths.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using WELBEZO.Model;
using WELBEZO.DBUtility;

namespace WELBEZO.DAL
{
    /// <summary>
    /// 用户信息的数据访问层。
    /// </summary>
    public class D_Member
    {
        /// <summary>
        /// 根据用户ID获取相应用户。
        /// </summary>
        public DataTable GetInfoFromMemberID(M_Member model)
        {
            // This returns a DataTable rather than a row, so a caller tests Rows.Count; an empty
            // table means no member has this ID.
            string strSql="select * from Members where MemberID=@MemberID";
            SqlParameter[] parameters={new SqlParameter("@MemberID",SqlDbType.VarChar,50)};
            parameters[0].Value=model.MemberID;
            return SqlHelp.GetDataTable(strSql,parameters);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddMember(M_Member model)
        {
            // Question and Answer are written only here. ChangeInfo leaves them alone, and no
            // method in this class updates them later.
            string strSql=@"Insert Into Members (MemberID,Password,MemberName,Sex,Phone,Tel,Email,QQ,Question,Answer)
                                 Values(@MemberID,@Password,@MemberName,@Sex,@Phone,@Tel,@Email,@QQ,@Question,@Answer)";
            // SqlClient binds these by name, so Question and Answer sitting third and fourth need
            // not follow the column list. Each Value assignment below must still use the index at
            // which its parameter was declared.
            SqlParameter[] parameters={new SqlParameter("@MemberID",SqlDbType.VarChar,50),
										new SqlParameter("@Password",SqlDbType.Char,32),
										new SqlParameter("@Question",SqlDbType.NVarChar,100),
										new SqlParameter("@Answer",SqlDbType.NVarChar,100),
										new SqlParameter("@MemberName",SqlDbType.NVarChar,30),
										new SqlParameter("@Sex",SqlDbType.NChar,1),
										new SqlParameter("@Phone",SqlDbType.Char,11),
										new SqlParameter("@Tel",SqlDbType.Char,12),
										new SqlParameter("@Email",SqlDbType.VarChar,50),
										new SqlParameter("@QQ",SqlDbType.Char,11)};
            parameters[0].Value=model.MemberID;
            parameters[1].Value=model.Password;
            parameters[2].Value=model.Question;
            parameters[3].Value=model.Answer;
            parameters[4].Value=model.MemberName;
            parameters[5].Value=model.Sex;	
            parameters[6].Value=model.Phone;
            parameters[7].Value=model.Tel;
            parameters[8].Value=model.Email;
            parameters[9].Value=model.QQ;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 根据用户ID和密码获取相关数据，验证。
        /// </summary>
        public DataTable CheckMember(M_Member model)
        {
            // This is the login check: a row is returned only when both MemberID and the exact
            // stored Password match. An empty table means the pair did not match.
            string strSql="select * from Members where MemberID=@MemberID and Password=@Password";
            SqlParameter[] parameters={new SqlParameter("@MemberID",SqlDbType.VarChar,50),
                                      new SqlParameter("@Password",SqlDbType.Char,32)};
            parameters[0].Value=model.MemberID;
            parameters[1].Value=model.Password;
            return SqlHelp.GetDataTable(strSql,parameters);
        }
        /// <summary>
        /// 更新密码。
        /// </summary>
        public int ChangePassword(M_Member model)
        {
            // Only Password changes. A MemberID that matches no row updates nothing, and the
            // statement itself raises no error.
            string strSql="Update Members Set Password=@Password where MemberID=@MemberID";
            SqlParameter[] parameters={new SqlParameter("@MemberID",SqlDbType.VarChar,50),
                                      new SqlParameter("@Password",SqlDbType.Char,32)};
            parameters[0].Value=model.MemberID;
            parameters[1].Value=model.Password;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 更新用户资料(不包含问题和答案)。
        /// </summary>
        public int ChangeInfo(M_Member model)
        {
            // Question, Answer, Password and MemberID itself are left unchanged by this update.
            string strSql=@"Update Members Set MemberName=@MemberName,Sex=@Sex,Phone=@Phone,Tel=@Tel,Email=@Email,QQ=@QQ 
                                 where MemberID=@MemberID";
            // These sizes mirror AddMember (Phone Char 11, Tel Char 12, QQ Char 11), so keep the
            // two lists matched when columns change.
            SqlParameter[] parameters={new SqlParameter("@MemberID",SqlDbType.VarChar,50),
                                        new SqlParameter("@MemberName",SqlDbType.NVarChar,30),
                                        new SqlParameter("@Sex",SqlDbType.NChar,1),
                                        new SqlParameter("@Phone",SqlDbType.Char,11),
                                        new SqlParameter("@Tel",SqlDbType.Char,12),
                                        new SqlParameter("@Email",SqlDbType.VarChar,50),
                                        new SqlParameter("@QQ",SqlDbType.Char,11)};
            parameters[0].Value=model.MemberID;
            parameters[1].Value=model.MemberName;
            parameters[2].Value=model.Sex;
            parameters[3].Value=model.Phone;
            parameters[4].Value=model.Tel;
            parameters[5].Value=model.Email;
            parameters[6].Value=model.QQ;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }
        /// <summary>
        /// 获取所有用户信息。
        /// </summary>
        public DataTable GetAllMembers()
        {
            // This returns every column for all members, including Password, Question and Answer.
            string strSql="select * from Members";
            return SqlHelp.GetDataTable(strSql);
        }
        /// <summary>
        /// 删除一个用户。
        /// </summary>
        public int DeleteMember(M_Member model)
        {
            // GuestBook rows that carry this MemberID are not removed by this statement.
            string strSql="Delete from Members where MemberID=@MemberID";
            SqlParameter[] parameters={new SqlParameter("@MemberID",SqlDbType.VarChar,50)};
            parameters[0].Value=model.MemberID;
            return SqlHelp.ExecuteSQL(strSql,parameters);
        }

    }
}
