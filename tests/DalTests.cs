/*
 * xUnit tests that call each WELBEZO.DAL class the way the site does and check the DataTable,
 * DataRow or changed-row count it gives back. Each test inserts its own rows and reads them back
 * to learn the IDs the database assigned. It then changes and deletes those rows, and expects a
 * later read of a deleted ID to give null or an empty table. Several asserts depend on the order
 * in which the DAL lists rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using WELBEZO.Common;
using WELBEZO.DAL;
using WELBEZO.Model;
using Xunit;

namespace WELBEZO.Tests
{
    /// <summary>Each DAL job as the site calls it, against the SQL Server stand-in.</summary>
    public class DalTests
    {
        [Fact]
        public void Downloads()
        {
            var dal = new D_Download();
            string newName = ReName.GetFilename();
            Assert.Equal(1, dal.UploadFile(new M_Download { FileName = "旧手册.pdf", NewFileName = "old" }));
            Assert.Equal(1, dal.UploadFile(new M_Download { FileName = "产品手册.pdf", NewFileName = newName }));
            DataTable list = dal.GetFileList();
            // The list is expected newest first, so Rows[0] is the second upload, and its FileID
            // is the one used below.
            Assert.Equal(new object[] { "产品手册.pdf", "旧手册.pdf" }, new[] { list.Rows[0]["FileName"], list.Rows[1]["FileName"] });
            var file = new M_Download { FileID = (int)list.Rows[0]["FileID"] };
            // GetFileInfo looks the file up by FileID alone and gives a DataRow; once DeleteFile
            // has returned 1, it is expected to give null rather than throw.
            Assert.Equal(newName, dal.GetFileInfo(file)["NewFileName"]);
            Assert.Equal(1, dal.DeleteFile(file));
            Assert.Null(dal.GetFileInfo(file));
        }

        [Fact]
        public void FAQ()
        {
            var dal = new D_FAQ();
            // 9 + 5000 makes 5,009 characters, about 10 KB in UTF-16; UpdateFAQ must change 1 row,
            // and GetFAQ must return the text whole.
            string content = "如何下载产品资料？" + new string('答', 5000); // longer than one TDS packet
            Assert.Equal(1, dal.UpdateFAQ(new M_FAQ { FAQContent = content }));
            Assert.Equal(content, dal.GetFAQ()["FAQContent"]);
        }

        [Fact]
        public void GuestBookAndReplies()
        {
            var book = new D_GuestBook();
            // AddGuestBook gets no MemberID, so that entry's MemberID reads back as DBNull, while
            // AddGuestBookLogined stores the member's ID.
            Assert.Equal(1, book.AddGuestBook(new M_GuestBook { Title = "访客留言", Content = "你好" }));
            Assert.Equal(1, book.AddGuestBookLogined(new M_GuestBook { Title = "会员留言", Content = "请报价", MemberID = "gbmember" }));
            DataTable all = book.GetGuestBook();
            // Entries are listed newest first, so the member's entry, added second, is Rows[0];
            // its BookID drives the rest of the test.
            Assert.Equal(new object[] { "会员留言", "访客留言" }, new[] { all.Rows[0]["Title"], all.Rows[1]["Title"] });
            Assert.Equal(DBNull.Value, all.Rows[1]["MemberID"]);
            Assert.IsType<DateTime>(all.Rows[0]["LeaveDate"]);
            int bookID = (int)all.Rows[0]["BookID"];
            DataTable mine = book.GetGuestBookByMemberID(new M_GuestBook { MemberID = "gbmember" });
            // Single() also checks that the member has exactly one entry.
            Assert.Equal(bookID, mine.Rows.Cast<DataRow>().Single()["BookID"]);
            Assert.Equal("请报价", book.GetGuestBookByBookID(new M_GuestBook { BookID = bookID })["Content"]);
            // The overload that takes an M_Reply reads only its BookID here.
            Assert.Equal("会员留言", book.GetGuestBookByBookID(new M_Reply { BookID = bookID })["Title"]);

            var reply = new D_Reply();
            Assert.Equal(1, reply.AddReply(new M_Reply { Content = "已报价", BookID = bookID, Account = "admin" }));
            Assert.Equal(1, reply.AddReply(new M_Reply { Content = "请查收", BookID = bookID, Account = "admin" }));
            DataTable replies = reply.GetReplyInfoByBookID(new M_Reply { BookID = bookID });
            // Unlike guest book entries, replies are expected oldest first.
            Assert.Equal(new object[] { "已报价", "请查收" }, replies.Rows.Cast<DataRow>().Select(r => r["Content"]));
            // Deleting the first reply leaves one reply on the entry, which the count below
            // checks.
            Assert.Equal(1, reply.DeleteReplyReplyID(new M_Reply { ReplyID = (int)replies.Rows[0]["ReplyID"] }));
            Assert.Equal(1, reply.GetReplyInfoByBookID(new M_Reply { BookID = bookID }).Rows.Count);

            Assert.Equal(1, book.DeleteGuestBook(new M_GuestBook { BookID = bookID }));
            Assert.Null(book.GetGuestBookByBookID(new M_GuestBook { BookID = bookID }));
        }

        [Fact]
        public void Members()
        {
            var dal = new D_Member();
            // Passwords reach the DAL already hashed, and login checks compare the stored hash
            // with the one passed in.
            string password = Md5Encrypt.GetMd5Hash("secret");
            var member = new M_Member { MemberID = "zhangsan", Password = password, MemberName = "张三", Sex = "男", Phone = "13800000000",
                Tel = "010-12345678", Email = "z@example.com", QQ = null, Question = "出生地", Answer = "北京" };
            Assert.Equal(1, dal.AddMember(member));
            // Adding the same MemberID again must raise a SqlException from the database, not
            // return 0.
            Assert.Throws<SqlException>(() => dal.AddMember(member));
            Assert.Equal(1, dal.CheckMember(new M_Member { MemberID = "zhangsan", Password = password }).Rows.Count);
            // A wrong hash gives an empty table, not null and not an exception.
            Assert.Equal(0, dal.CheckMember(new M_Member { MemberID = "zhangsan", Password = Md5Encrypt.GetMd5Hash("wrong") }).Rows.Count);

            member.MemberName = "张三丰";
            member.Email = "new@example.com";
            Assert.Equal(1, dal.ChangeInfo(member));
            DataRow row = dal.GetInfoFromMemberID(member).Rows[0];
            // ChangeInfo keeps Question as it was, and QQ, added as null, comes back as DBNull.
            Assert.Equal(new object[] { "张三丰", "new@example.com", "出生地", DBNull.Value }, new[] { row["MemberName"], row["Email"], row["Question"], row["QQ"] });

            string newPassword = Md5Encrypt.GetMd5Hash("secret2");
            Assert.Equal(1, dal.ChangePassword(new M_Member { MemberID = "zhangsan", Password = newPassword }));
            // ChangePassword returns the number of rows it changed, so an unknown MemberID gives
            // 0.
            Assert.Equal(0, dal.ChangePassword(new M_Member { MemberID = "nobody", Password = newPassword }));
            Assert.Equal(1, dal.CheckMember(new M_Member { MemberID = "zhangsan", Password = newPassword }).Rows.Count);
            Assert.Contains(dal.GetAllMembers().Rows.Cast<DataRow>(), r => (string)r["MemberID"] == "zhangsan");
            Assert.Equal(1, dal.DeleteMember(member));
            Assert.Equal(0, dal.GetInfoFromMemberID(member).Rows.Count);
        }

        [Fact]
        public void News()
        {
            var dal = new D_News();
            // TypeID 1 and 2 are shown by type name in the full list; Rows[0], the second news
            // added, is expected with the name of type 2.
            Assert.Equal(1, dal.AddNews(new M_News { Title = "新品发布", Content = "内容", TypeID = 1 }));
            Assert.Equal(1, dal.AddNews(new M_News { Title = "行业新闻", Content = "内容", TypeID = 2 }));
            DataTable all = dal.GetAllNewsList();
            Assert.Equal(new object[] { "行业新闻", "行业动态" }, new[] { all.Rows[0]["Title"], all.Rows[0]["TypeName"] });
            // Rows[1] is the first news added, the item that the rest of the test edits.
            var news = new M_News { NewsID = (int)all.Rows[1]["NewsID"] };
            Assert.Contains(dal.GetNewsList(new M_News { TypeID = 1 }).Rows.Cast<DataRow>(), r => (int)r["NewsID"] == news.NewsID);
            DataRow info = dal.GetNewInfo(news);
            Assert.IsType<DateTime>(info["PublishTime"]);
            // ChangeNumbers writes the count it is given: reading 0 for a new item and adding 1
            // gives the 1 checked below, which UpdateNews must leave alone.
            Assert.Equal(1, dal.ChangeNumbers(new M_News { NewsID = news.NewsID, Numbers = (int)info["Numbers"] + 1 }));
            Assert.Equal(1, dal.UpdateNews(new M_News { NewsID = news.NewsID, Title = "新品发布会", Content = "新内容", TypeID = 2 }));
            info = dal.GetNewInfo(news);
            Assert.Equal(new object[] { "新品发布会", "新内容", 1, 2 }, new[] { info["Title"], info["Content"], info["Numbers"], info["TypeID"] });
            DataTable top = dal.GetTopNews(1);
            // GetTopNews(1) must still give the item listed first before, so updating the other
            // item does not move it to the top.
            Assert.Equal(all.Rows[0]["NewsID"], top.Rows.Cast<DataRow>().Single()["NewsID"]);
            Assert.Equal(1, dal.DeleteNews(news));
            Assert.Null(dal.GetNewInfo(news));
        }

        [Fact]
        public void NewsTypes()
        {
            Assert.Contains(new D_NewsType().GetNewsType().Rows.Cast<DataRow>(), r => (string)r["TypeName"] == "公司新闻");
        }

        [Fact]
        public void Products()
        {
            var dal = new D_Product();
            var product = new M_Product { ProductName = "水泵", Version = "WB-100", Brand = "威宝", Description = "说明",
                ImageUrl = "img/s.jpg", BigImage = "img/b.jpg", Price = 1200, MOQ = 10 };
            Assert.Equal(1, dal.AddProduct(product));
            DataTable list = dal.GetProductList();
            Assert.Equal("水泵", list.Rows[0]["ProductName"]);
            // Rows[0] of the list is taken to be the product just added.
            product.ProductID = (int)list.Rows[0]["ProductID"];
            product.Price = 1100;
            product.Description = "新说明";
            Assert.Equal(1, dal.UpdateProductInfo(product));
            DataRow row = dal.GetProductInfo(product);
            // UpdateProductInfo changes Price and Description, keeps BigImage as sent, and Price
            // comes back as an int.
            Assert.Equal(new object[] { 1100, "新说明", "img/b.jpg" }, new[] { row["Price"], row["Description"], row["BigImage"] });
            // GetTopProduct is declared to return object, hence the cast.
            DataTable top = (DataTable)dal.GetTopProduct(1);
            Assert.Equal(product.ProductID, top.Rows.Cast<DataRow>().Single()["ProductID"]);
            Assert.Equal(1, dal.DeleteProductByProductID(product));
            Assert.Null(dal.GetProductInfo(product));
        }

        [Fact]
        public void Recruitment()
        {
            var dal = new D_Recruit();
            // A time with whole minutes and no milliseconds, so it still compares equal after the
            // round trip through a datetime column.
            var end = new DateTime(2027, 1, 31, 17, 30, 0);
            var recruit = new M_Recruit { RecruitObject = "工程师", Number = "2", Address = "北京", Pay = "面议", EndTime = end,
                Need = "本科", LinkMen = "王经理", LinkTel = "010-12345678", Email = "hr@example.com" };
            Assert.Equal(1, dal.Addrecruit(recruit));
            recruit.RecruitID = (int)dal.GetRecruitInfo().Rows[0]["RecruitID"];
            DataRow row = dal.GetRecruitInfoByRecruitID(recruit);
            Assert.Equal(new object[] { "工程师", end, "王经理" }, new[] { row["RecruitObject"], row["EndTime"], row["LinkMen"] });
            recruit.Pay = "8000";
            recruit.EndTime = end.AddDays(30);
            Assert.Equal(1, dal.UpdateRecruit(recruit));
            row = dal.GetRecruitInfoByRecruitID(recruit);
            Assert.Equal(new object[] { "8000", end.AddDays(30) }, new[] { row["Pay"], row["EndTime"] });
            Assert.Equal(1, dal.DeleteRecruit(recruit));
            // A second delete of the same RecruitID finds nothing and returns 0.
            Assert.Equal(0, dal.DeleteRecruit(recruit));
        }

        [Fact]
        public void OperationLog()
        {
            var dal = new D_SysLog();
            // The window opens one second before the first insert and closes one second after the
            // last, so all three rows fall inside it.
            DateTime start = DateTime.Now.AddSeconds(-1);
            for (int type = 0; type < 3; type++)
                Assert.Equal(1, dal.AddLog(new M_SysLog { UserIP = "192.168.1.5", URL = "/admin/news.aspx", OPInfo = "添加新闻", Account = "admin", UserType = type }));
            DateTime end = DateTime.Now.AddSeconds(1);
            DataTable all = dal.GetAllSysLog();
            // UserType is stored as 0, 1 or 2 and listed by its name, in that order for the three
            // rows just added.
            Assert.Equal(new object[] { "游客", "会员", "管理员" }, all.Rows.Cast<DataRow>().Take(3).Select(r => r["UserType"]));
            DataTable members = dal.GetSysLogByCondition(new M_SysLog { StartTime = start, EndTime = end, UserType = 1 });
            Assert.Equal("会员", members.Rows.Cast<DataRow>().Single()["UserType"]);
            // UserType 3 matches every type, giving all three rows, while a window starting at end
            // finds none.
            Assert.Equal(3, dal.GetSysLogByCondition(new M_SysLog { StartTime = start, EndTime = end, UserType = 3 }).Rows.Count);
            Assert.Equal(0, dal.GetSysLogByCondition(new M_SysLog { StartTime = end, EndTime = end.AddDays(1), UserType = 3 }).Rows.Count);

            // The first listed row is the one looked up, deleted and then expected to be gone.
            var newest = new M_SysLog { LogID = (int)all.Rows[0]["LogID"] };
            Assert.Equal("添加新闻", dal.GetSysLogByLogID(newest)["OPInfo"]);
            Assert.Equal(1, dal.DeleteLog(newest));
            Assert.Null(dal.GetSysLogByLogID(newest));
            // With one of the three rows already deleted, each range delete is expected to remove
            // one of the two left.
            Assert.Equal(1, dal.DeleteLogByTime(new M_SysLog { StartTime = start, EndTime = end, UserType = 0 }));
            Assert.Equal(1, dal.DeleteLogByTime(new M_SysLog { StartTime = start, EndTime = end, UserType = 3 }));
        }

        [Fact]
        public void Operators()
        {
            var dal = new D_User();
            string password = Md5Encrypt.GetMd5Hash("admin888");
            Assert.Equal(1, dal.AddUser(new M_User { UserID = "op1", Password = password, UserName = "李四" }));
            Assert.Equal(1, dal.CheckUser(new M_User { UserID = "op1", Password = password }).Rows.Count);
            Assert.Equal(0, dal.CheckUser(new M_User { UserID = "op1", Password = Md5Encrypt.GetMd5Hash("wrong") }).Rows.Count);
            Assert.Equal("李四", dal.GetUserByUserID(new M_User { UserID = "op1" }).Rows[0]["UserName"]);
            Assert.Equal(1, dal.UpdateUser(new M_User { UserID = "op1", UserName = "李小四" }));
            DataTable users = dal.GetUserInfo();
            // Two columns, UserID and UserName, so the user list carries no Password.
            Assert.Equal(2, users.Columns.Count);
            Assert.Contains(users.Rows.Cast<DataRow>(), r => (string)r["UserID"] == "op1" && (string)r["UserName"] == "李小四");
            string newPassword = Md5Encrypt.GetMd5Hash("admin999");
            Assert.Equal(1, dal.ChangePassword(new M_User { UserID = "op1", Password = newPassword }));
            Assert.Equal(1, dal.CheckUser(new M_User { UserID = "op1", Password = newPassword }).Rows.Count);
            Assert.Equal(1, dal.DeleteUser(new M_User { UserID = "op1" }));
            Assert.Equal(0, dal.GetUserByUserID(new M_User { UserID = "op1" }).Rows.Count);
        }
    }
}
