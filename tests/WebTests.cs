/*
 * A private ASP.NET application domain, made by ApplicationHost, runs ClientInfo.GetUserIP and
 * MyMessageBox inside real requests. PageHost is a MarshalByRefObject, so the test calls it across
 * domains and only strings come back. Each call installs a fresh HttpContext. That context is
 * built on Request, which sets the client address and an optional X-Forwarded-For header and
 * captures the response text. Host builds the domain once, copying the test assemblies into a bin
 * folder under a temp directory that serves as the application root.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using WELBEZO.Common;
using Xunit;

namespace WELBEZO.Tests
{
    /// <summary>The ASP.NET helpers inside requests made in an ASP.NET application domain of this process.</summary>
    public class WebTests
    {
        /// <summary>
        /// The request targets Default.aspx with an empty query string and writes the response to
        /// the given writer.
        /// </summary>
        class Request : SimpleWorkerRequest
        {
            readonly string forwardedFor, remoteAddress;

            public Request(TextWriter output, string forwardedFor, string remoteAddress)
                : base("Default.aspx", "", output)
            {
                this.forwardedFor = forwardedFor;
                this.remoteAddress = remoteAddress;
            }

            public override string GetRemoteAddress() { return remoteAddress; }

            public override string[][] GetUnknownRequestHeaders()
            {
                // X-Forwarded-For is not one of the headers that HttpWorkerRequest knows by index,
                // so it has to be supplied here. A null value means the request carries no extra
                // headers at all.
                return forwardedFor == null ? new string[0][] : new[] { new[] { "X-Forwarded-For", forwardedFor } };
            }
        }

        /// <summary>A page that shows one of the three alert forms, chosen by form.</summary>
        class AlertPage : Page
        {
            readonly int form;
            readonly string message;

            public AlertPage(int form, string message)
            {
                this.form = form;
                this.message = message;
            }

            protected override void OnInit(EventArgs e)
            {
                base.OnInit(e);
                Controls.Add(new HtmlForm());
                // Form 0 uses the two-argument overload, form 1 passes true, form 2 passes
                // List.aspx and any other number passes an empty string.
                if (form == 0)
                    MyMessageBox.MessageBox(message, this);
                else if (form == 1)
                    MyMessageBox.MessageBox(message, this, true);
                else
                    MyMessageBox.MessageBox(message, this, form == 2 ? "List.aspx" : "");
            }
        }

        /// <summary>Makes requests inside an ASP.NET application domain.</summary>
        public class PageHost : MarshalByRefObject
        {
            public string UserIP(string forwardedFor, string remoteAddress)
            {
                // Each call sets up a new context, so GetUserIP sees only the addresses passed to
                // this call.
                HttpContext.Current = new HttpContext(new Request(TextWriter.Null, forwardedFor, remoteAddress));
                return ClientInfo.GetUserIP();
            }

            public string Render(int form, string message)
            {
                var output = new StringWriter();
                HttpContext.Current = new HttpContext(new Request(output, null, "127.0.0.1"));
                new AlertPage(form, message).ProcessRequest(HttpContext.Current);
                // The response is flushed so that the page output reaches the StringWriter before
                // it is read.
                HttpContext.Current.Response.Flush();
                return output.ToString();
            }
        }

        /// <summary>
        /// The host is created on first use and then shared by every test in this class.
        /// </summary>
        static PageHost host;

        static PageHost Host()
        {
            if (host == null)
            {
                string dir = Path.Combine(Path.GetTempPath(), "welbezo-pagehost");
                Directory.CreateDirectory(Path.Combine(dir, "bin"));
                foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                    File.Copy(dll, Path.Combine(dir, "bin", Path.GetFileName(dll)), true);
                // The copied DLLs in dir\bin are what let the new domain load PageHost and the
                // helpers under test.
                host = (PageHost)ApplicationHost.CreateApplicationHost(typeof(PageHost), "/", dir);
            }
            return host;
        }

        [Fact]
        public void GetUserIPPrefersTheForwardedAddress()
        {
            Assert.Equal("203.0.113.7", Host().UserIP("203.0.113.7", "127.0.0.1"));
            // When there is no forwarded header, the remote address is returned.
            Assert.Equal("192.0.2.1", Host().UserIP(null, "192.0.2.1"));
        }

        [Fact]
        public void MessageBoxPutsTheAlertScriptIntoThePage()
        {
            // The quote in the message must come out escaped as \" inside the alert string.
            Assert.Contains("<script language=javascript>alert(\"已提交\\\"\");</script>", Host().Render(0, "已提交\""));
            Assert.Contains("<script language=javascript>alert(\"返回\");history.go(-1);</script>", Host().Render(1, "返回"));
            Assert.Contains("<script language=javascript>alert(\"转到\");location.href='List.aspx';</script>", Host().Render(2, "转到"));
            // An empty target gives the same plain alert as form 0, with no redirect.
            Assert.Contains("<script language=javascript>alert(\"留下\");</script>", Host().Render(3, "留下"));
        }
    }
}
