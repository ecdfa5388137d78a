using System.Web;

namespace WELBEZO.Common
{
    public class ClientInfo
    {
        /// <summary>
        /// 获取客户端IP地址
        /// </summary>
        /// <returns></returns>
        public static string GetUserIP()
        {
            string ip = string.Empty;
            // A non-empty forwarded header is returned whole, so a comma-separated list of
            // addresses comes back as one string.
            ip = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

            if (null == ip || ip == string.Empty)
            {
                ip = System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
            }
            if (null == ip || ip == string.Empty)
            {
                ip = System.Web.HttpContext.Current.Request.UserHostAddress;
            }
            if (null == ip || ip == string.Empty)
            {
                return ("0.0.0.0");
            }
            else
            {
                return ip;
            }
        }
    }
}
