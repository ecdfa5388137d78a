<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="WELBEZO.Common" %>
<%@ Import Namespace="WELBEZO.DAL" %>
<%@ Import Namespace="WELBEZO.Model" %>
<script runat="server">
    // Example guestbook page: lists the messages, posts one, logs the post and confirms it.
    protected DataTable Messages;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.HttpMethod == "POST" && !string.IsNullOrEmpty(Request.Form["Title"]))
        {
            M_GuestBook model = new M_GuestBook();
            model.Title = Request.Form["Title"];
            model.Content = Request.Form["Content"];
            new D_GuestBook().AddGuestBook(model);
            M_SysLog log = new M_SysLog();
            log.UserIP = ClientInfo.GetUserIP();
            log.URL = Request.RawUrl;
            log.OPInfo = "发表留言";
            log.Account = "guest";
            log.UserType = 2;
            new D_SysLog().AddLog(log);
            MyMessageBox.MessageBox("留言成功", this);
        }
        Messages = new D_GuestBook().GetGuestBook();
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>留言板</title></head>
<body>
<h1>留言板</h1>
<form runat="server">
<ul>
<% foreach (DataRow row in Messages.Rows) { %>
    <li><b><%= Server.HtmlEncode(row["Title"].ToString()) %></b> <%= Server.HtmlEncode(row["Content"].ToString()) %> (<%= row["LeaveDate"] %>)</li>
<% } %>
</ul>
<p>主题 <input name="Title" /></p>
<p>内容 <textarea name="Content"></textarea></p>
<p><input type="submit" value="发表留言" /></p>
</form>
</body>
</html>
