/*
 * Shows a browser alert on a Web Forms page by building a script block and registering it with the
 * page. One overload can then go back one history step, and another can then navigate to a new
 * address.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace WELBEZO.Common
{
    public class MyMessageBox
    {
        public static void MessageBox(string message, System.Web.UI.Page page)
        {
            string msgScript;
            msgScript = "<script language=javascript>";
            // JavaScriptStringEncode escapes quotes and backslashes, so the message stays inside
            // the string literal.
            msgScript += "alert(\"" + HttpUtility.JavaScriptStringEncode(message) + "\");";
            msgScript += "</script>";
            // All overloads use the same type and key "titles", so after the first block is
            // registered on a page, later calls add nothing.
            page.ClientScript.RegisterClientScriptBlock(typeof(string), "titles", msgScript);
        }
        public static void MessageBox(string message, System.Web.UI.Page page,bool ifback)
        {
            string msgScript;
            msgScript = "<script language=javascript>";
            msgScript += "alert(\"" + HttpUtility.JavaScriptStringEncode(message) + "\");";
            if (ifback)
                msgScript += "history.go(-1);";
            msgScript += "</script>";
            page.ClientScript.RegisterClientScriptBlock(typeof(string), "titles", msgScript);
        }
        public static void MessageBox(string message, System.Web.UI.Page page,string NewPage)
        {
            string msgScript;
            msgScript = "<script language=javascript>";
            msgScript += "alert(\"" + HttpUtility.JavaScriptStringEncode(message) + "\");";
            // An empty NewPage adds no navigation, and a null NewPage throws when Length is read.
            if (NewPage.Length > 0)
                msgScript += "location.href='" + HttpUtility.JavaScriptStringEncode(NewPage) + "';";
            msgScript += "</script>";
            page.ClientScript.RegisterClientScriptBlock(typeof(string), "titles", msgScript);
        }
    }
}
