/*
 * These xUnit tests run the static SqlHelp methods against a live database with the tables Users,
 * Reply and Download and the procedure ReplyInfo. Each test writes rows under its own marker value
 * (UserName '甲', BookID -7 or -9, FileName 'tran') and then reads or counts only those rows. All
 * tests share one database, so these markers keep their rows apart. Failing SQL is expected to
 * reach the caller as a SqlException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using WELBEZO.DBUtility;
using Xunit;

namespace WELBEZO.Tests
{
    /// <summary>SqlHelp against the SQL Server stand-in that test.sh starts.</summary>
    public class SqlHelpTests
    {
        [Fact]
        public void ExecuteSQLRunsPlainAndTimedStatements()
        {
            Assert.Equal(1, SqlHelp.ExecuteSQL("insert into Users(UserID,Password,UserName) values('sh1','x','甲')"));
            // This is the overload that takes an extra integer, which the test name calls timed.
            Assert.Equal(1, SqlHelp.ExecuteSQL("insert into Users(UserID,Password,UserName) values('sh2','x','甲')", 5));
            // Both inserts above share the UserName '甲', so the delete removes 2 rows and also
            // cleans up after the test.
            Assert.Equal(2, SqlHelp.ExecuteSQL("delete from Users where UserName='甲'"));
        }

        [Fact]
        public void GetDataTableAndGetFirstRowReadTypedColumns()
        {
            SqlHelp.ExecuteSQL("insert into Reply(Content,BookID,Account) values('first row',-7,'a')");
            DataTable table = SqlHelp.GetDataTable("select ReplyID,Content,ReplyTime from Reply where BookID=-7");
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal(typeof(int), table.Columns["ReplyID"].DataType);
            Assert.Equal(typeof(string), table.Columns["Content"].DataType);
            // ReplyTime is not inserted, so the database has to fill it in with a time within one
            // minute of this process's clock.
            Assert.InRange((DateTime)table.Rows[0]["ReplyTime"], DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            Assert.Equal("first row", SqlHelp.GetFirstRow("select Content from Reply where BookID=-7")["Content"]);
            // A query that returns no rows gives null, not an empty row.
            Assert.Null(SqlHelp.GetFirstRow("select Content from Reply where BookID=-8"));

            // Requests of a web site call it at the same time, each on its own thread.
            var failures = new List<Exception>();
            var threads = new List<Thread>();
            // 8 threads each run 20 queries, so there are 160 calls that overlap.
            for (int t = 0; t < 8; t++)
                threads.Add(new Thread(() =>
                {
                    // An assertion that fails on a worker thread would not fail the test, so each
                    // exception is collected under a lock and checked after every thread has
                    // joined.
                    try { for (int i = 0; i < 20; i++) Assert.Equal(1, SqlHelp.GetDataTable("select Content from Reply where BookID=-7").Rows.Count); }
                    catch (Exception e) { lock (failures) failures.Add(e); }
                }));
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());
            Assert.Empty(failures);
        }

        [Fact]
        public void ExecuteSqlTranCommitsAllOrNothing()
        {
            var good = new List<string> {
                "insert into Download(FileName,NewFileName) values('tran','t1')",
                ";",
                "insert into Download(FileName,NewFileName) values('tran','t2')",
                "update Download set NewFileName='t3' where FileName='tran'" };
            // The affected-row counts would be 1, 0, 1 and 2, which sum to 4, the same as the
            // number of statements, so this assertion holds under either reading.
            Assert.Equal(4, SqlHelp.ExecuteSqlTran(good));
            var bad = new List<string> {
                "delete from Download where FileName='tran'",
                "insert into Nowhere values(1)" };
            // The delete succeeds but the insert into a missing table fails. The rollback has to
            // undo the delete, so the 2 rows from before are still there.
            Assert.Throws<SqlException>(() => SqlHelp.ExecuteSqlTran(bad));
            Assert.Equal(2, SqlHelp.GetDataTable("select * from Download where FileName='tran'").Rows.Count);
        }

        [Fact]
        public void ProceduresRunWithTimeoutAndReportFailures()
        {
            SqlHelp.ExecuteSQL("insert into Reply(Content,BookID,Account) values('one',-9,'a')");
            SqlParameter[] book = { new SqlParameter("@BookID", SqlDbType.Int) };
            book[0].Value = -9;
            Assert.Equal("one", SqlHelp.RunProcedure("ReplyInfo", book, 5).Rows[0]["Content"]);
            Assert.Throws<SqlException>(() => SqlHelp.RunProcedure("NoSuchProcedure"));
            Assert.Throws<SqlException>(() => SqlHelp.GetEffectProcedure("NoSuchProcedure", new SqlParameter[0]));
        }

        [Fact]
        public void BadStatementThrowsSqlException()
        {
            Assert.Throws<SqlException>(() => SqlHelp.ExecuteSQL("update Nowhere set a=1"));
            Assert.Throws<SqlException>(() => SqlHelp.GetDataTable("select * from Nowhere"));
        }
    }
}
