/*
 * Runs SQL Server commands through static methods that each build a new connection from one shared
 * connection string, execute a text command, a stored procedure or a transactional list of
 * statements, and return an affected-row count or the first result table. The current connection
 * lives in a per-thread static field: every public method assigns it first, and the private
 * Prepare helpers then open that same connection and attach it to the command. Caller-supplied
 * parameters are added to the command and cleared after execution. Each finally block disposes the
 * command and disposes the connection when it is still open.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Generic;

namespace WELBEZO.DBUtility
{
    public class SqlHelp
    {
        /// <summary>
        /// Read once, when the type is first used, from the appSettings key "ConnString"; if that
        /// key is absent, ToString on null makes the type initializer throw. Unlike conn, this
        /// value is shared by all threads.
        /// </summary>
        private static string connString = ConfigurationSettings.AppSettings["ConnString"].ToString();
        /// <summary>
        /// Every method below overwrites this field with a new connection before using it. Each
        /// thread has its own, so calls made at the same time do not take each other's connection.
        /// The Prepare helpers open whatever it holds at that moment.
        /// </summary>
        [ThreadStatic]
        private static SqlConnection conn;
        /// <summary>
        /// Setting this changes the string for every later call on every thread; a call already
        /// running keeps the connection it built.
        /// </summary>
        public static string ConnString
        {
            get { return SqlHelp.connString; }
            set { SqlHelp.connString = value; }
        }
        /// <summary>
        /// Returns the connection last created on the calling thread. Assigning it before a call
        /// has no lasting effect, because every public method replaces the field before using it.
        /// </summary>
        public static SqlConnection Conn
        {
            get { return SqlHelp.conn; }
            set { SqlHelp.conn = value; }
        }
        //构造函数
        public SqlHelp()
        {
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        ///</summary>
        ///<param name="sqlString">SQL语句</param>
        ///<returns>影响的记录数</returns>

        public static int ExecuteSQL(string sqlString)
        {
            SqlCommand cmd = new SqlCommand();
            try
            {
                conn = new SqlConnection(ConnString);
                cmd.CommandText = sqlString;
                cmd.Connection = conn;
                // A freshly constructed SqlConnection is closed, so Open runs on each call.
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                // The result is the number of rows changed by INSERT, UPDATE or DELETE; other
                // statements yield -1.
                return cmd.ExecuteNonQuery();
            }
            catch (SqlException err)
            {
                throw err;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                // Disposing also closes the connection and returns it to the ADO.NET pool.
                if (conn.State == ConnectionState.Open)
                    conn.Dispose();
            }

        }
        /// <summary>
        /// PrepareCommand opens whatever the conn field holds, so the field must be assigned first,
        /// as on the next lines.
        /// </summary>
        public static int ExecuteSQL(string sqlString, params SqlParameter[] cmdParams)
        {
            SqlCommand cmd = new SqlCommand();
            try
            {
                conn = new SqlConnection(ConnString);
                PrepareCommand(cmd, sqlString, cmdParams);
                int val = cmd.ExecuteNonQuery();
                // Detaches the caller's SqlParameter objects, because a parameter held by one
                // command's collection cannot be added to another; the same array can then be
                // passed again.
                cmd.Parameters.Clear();
                return val;
            }
            catch (SqlException err)
            {
                throw err;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (conn.State == ConnectionState.Open)
                    conn.Dispose();
            }
        }
        public static int ExecuteSQL(string sqlString, int Times)
        {
            SqlCommand cmd = new SqlCommand();
            try
            {
                conn = new SqlConnection(ConnString);
                cmd.CommandText = sqlString;
                cmd.Connection = conn;
                // The timeout is in seconds; 0 waits without limit, and a negative value throws
                // ArgumentException.
                cmd.CommandTimeout = Times;
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                return cmd.ExecuteNonQuery();
            }
            catch (SqlException err)
            {
                throw err;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (conn.State == ConnectionState.Open)
                    conn.Dispose();
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataTable
        ///</summary>
        ///<param name="sqlString">查询语句</param>
        ///<returns>DataTable</returns>
        public static DataTable GetDataTable(string sqlString)
        {
            // The using block disposes the connection at the end. Fill opens a closed connection
            // itself and closes it again, so the open check in finally normally finds it closed.
            using (conn = new SqlConnection(ConnString))
            {
                SqlDataAdapter da = new SqlDataAdapter(sqlString, conn);
                DataSet ds = new DataSet();
                try
                {
                    da.Fill(ds);
                    // Only the first result set is returned and later ones are ignored. A
                    // statement that produces no result set leaves Tables empty, and this index
                    // then throws.
                    DataTable dt = ds.Tables[0];
                    ds.Dispose();
                    da.Dispose();
                    return dt;
                }
                catch (SqlException err)
                {
                    throw err;
                }
                finally
                {
                    if (conn.State == ConnectionState.Open)
                        conn.Dispose();
                }
            }
        }
        /// <summary>
        /// cmdParams may be null here, because PrepareCommand adds nothing in that case.
        /// </summary>
        public static DataTable GetDataTable(string sqlString, SqlParameter[] cmdParams)
        {
            SqlCommand cmd = new SqlCommand();
            DataSet ds = new DataSet();
            try
            {
                conn = new SqlConnection(ConnString);
                PrepareCommand(cmd, sqlString, cmdParams);
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                // The connection was already opened by PrepareCommand, so Fill leaves it open and
                // the finally block disposes it.
                da.Fill(ds);
                cmd.Parameters.Clear();
                return ds.Tables[0];
            }
            catch (SqlException err)
            {
                throw err;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                ds.Dispose();
                if (conn.State == ConnectionState.Open)
                    conn.Dispose();
            }

        }

        //得到第一行
        public static DataRow GetFirstRow(string sqlString, SqlParameter[] cmdParams)
        {
            // Returns the first row of the first result set, or null when there are no rows. For
            // example, a query matching three rows yields the first of them, still attached to its
            // DataTable.
            DataTable dt = GetDataTable(sqlString, cmdParams);
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            else
            {
                return null;
            }
        }

        //得到第一行
        public static DataRow GetFirstRow(string sqlString)
        {
            // Unparameterized form that reads through GetDataTable(string), with the same
            // null-on-empty rule.
            DataTable dt = GetDataTable(sqlString);
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。
        ///</summary>
        ///<param name="sqlStringList">多条SQL语句</param>
        ///<returns>影响的记录数</returns>
        public static int ExecuteSqlTran(List<String> sqlStringList)

        {
            // The connection is opened before the try, so a failure to open throws straight to the
            // caller with nothing to roll back.
            SqlCommand cmd = new SqlCommand();
            conn = new SqlConnection(ConnString);
            if (conn.State == ConnectionState.Closed)
                conn.Open();
            // Every statement shares one command and this transaction; a command on a connection
            // with a pending transaction must have its Transaction set, which happens just below.
            SqlTransaction tx = conn.BeginTransaction();
            try
            {
                cmd.Connection = conn;
                cmd.Transaction = tx;
                int count = 0;
                for (int n = 0; n < sqlStringList.Count; n++)
                {
                    string strSQL = sqlStringList[n];
                    // Entries whose trimmed text is 0 or 1 characters long are skipped. For
                    // example, "" and " ; " are not run, while "DELETE FROM t" is.
                    if (strSQL.Trim().Length > 1)
                    {
                        cmd.CommandText = strSQL;
                        // Sums the per-statement counts: two updates touching 3 and 2 rows return
                        // 5. A statement reporting -1 lowers the total.
                        count += cmd.ExecuteNonQuery();
                    }
                }
                tx.Commit();
                return count;
            }
            catch
            {
                // Undoes every statement already run in this list. The bare throw rethrows the
                // original exception with its stack.
                tx.Rollback();
                throw;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (conn.State == ConnectionState.Open)
                    conn.Dispose();
            }
        }

        /// <summary>
        /// 为执行SQL语句准备参数
        ///</summary>
        ///<param name="cmd">SQl命令</param>
        ///<param name="cmdText">SQL语句</param>
        ///<param name="cmdParams">SqlParameter参数</param>
        private static void PrepareCommand(SqlCommand cmd, string cmdText, SqlParameter[] cmdParams)
        {
            // Precondition: conn must already hold a connection, because this helper opens that
            // field rather than creating one.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            if (cmdParams != null)
            {
                foreach (SqlParameter parameter in cmdParams)
                {
                    // A null Value on an input parameter is replaced with DBNull.Value, so SQL
                    // NULL is sent. Output and return-value parameters are left unchanged.
                    if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) && (parameter.Value == null))
                    {
                        parameter.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parameter);
                }
            }
        }

        //对存储过程的操作
        /// <summary> 
        /// 准备执行一个存储过程命令 
        /// </summary> 
        /// <param name="cmd">SqlCommand 对象</param> 
        /// <param name="storedProcName">存储过程名</param> 
        /// <param name="cmdParms">初始化SqlCommand参数集合</param> 
        private static SqlCommand PrepareProcedureCommand(SqlCommand cmd, string storedProcName, SqlParameter[] cmdParms)
        {
            // Unlike PrepareCommand, this loop has no null check, so cmdParms must be an array,
            // possibly empty.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = storedProcName;
            cmd.CommandType = CommandType.StoredProcedure;
            foreach (SqlParameter parameter in cmdParms)
            {
                if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) && (parameter.Value == null))
                {
                    parameter.Value = DBNull.Value;
                }
                cmd.Parameters.Add(parameter);
            }
            // Returns the same command it received, now bound to the open connection, so callers
            // can assign it directly.
            return cmd;
        }


        /// <summary>
        /// 执行存储过程，返回DataTable
        ///</summary>
        ///<param name="ProcName">存储过程名字</param>
        ///<returns>DataTable</returns>
        public static DataTable RunProcedure(string ProcName)
        {
            // Parameterless form that sets the command up inline instead of calling
            // PrepareProcedureCommand. It opens the connection before Fill, which leaves it open
            // for the finally block.
            DataSet ds = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                conn = new SqlConnection(ConnString);
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                cmd.Connection = conn;
                cmd.CommandText = ProcName;
                cmd.CommandType = CommandType.StoredProcedure;
                da.SelectCommand = cmd;
                da.Fill(ds);
                return ds.Tables[0];
            }
            catch (SqlException err)
            {
                throw err;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                ds.Dispose();
                da.Dispose();
                if (conn.State == ConnectionState.Open)
                    conn.Dispose();
            }
        }
        public static DataTable RunProcedure(string ProcName, SqlParameter[] parameters)
        {
            DataSet ds = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                conn = new SqlConnection(ConnString);
                // The assignment on the line above must come first, because
                // PrepareProcedureCommand opens the conn field.
                da.SelectCommand = PrepareProcedureCommand(cmd, ProcName, parameters);
                da.Fill(ds);
                DataTable dt = ds.Tables[0];
                cmd.Parameters.Clear();
                return dt;
            }
            catch (SqlException err)
            {
                throw err;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                ds.Dispose();
                da.Dispose();
                if (conn.State == ConnectionState.Open)
                    conn.Dispose();
            }
        }
        public static DataTable RunProcedure(string ProcName, SqlParameter[] parameters, int Times)
        {
            DataSet ds = new DataSet();
            SqlCommand cmd = new SqlCommand();
            SqlDataAdapter da = new SqlDataAdapter();
            try
            {
                conn = new SqlConnection(ConnString);
                da.SelectCommand = PrepareProcedureCommand(cmd, ProcName, parameters);
                // The timeout is set after preparation and before Fill, so it applies to this
                // execution.
                da.SelectCommand.CommandTimeout = Times;
                da.Fill(ds);
                DataTable dt = ds.Tables[0];
                cmd.Parameters.Clear();
                return dt;
            }
            catch (SqlException err)
            {
                throw err;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                ds.Dispose();
                da.Dispose();
                if (conn.State == ConnectionState.Open)
                    conn.Dispose();
            }
        }

        /// <summary>
        /// Returns the count reported by ExecuteNonQuery for the procedure. Output parameters are
        /// written into the caller's SqlParameter objects, which the caller can read after return.
        /// </summary>
        public static int GetEffectProcedure(string ProcName, SqlParameter[] parameters)
        {
            SqlCommand cmd = new SqlCommand();
            try
            {
                conn = new SqlConnection(ConnString);
                // PrepareProcedureCommand returns the same object, so this reassignment leaves cmd
                // referring to the command created above.
                cmd = PrepareProcedureCommand(cmd, ProcName, parameters);
                int val = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                return val;
            }
            catch (SqlException err)
            {
                throw err;
            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
                if (conn.State == ConnectionState.Open)
                    conn.Dispose();
            }
        }

    }
}
