namespace WELBEZO.Common
{
    /// <summary>
    /// 控制字符串长度
    /// </summary>
    public class CutString
    {
        /// <summary>
        /// 返回字符串长度多少的，如果大于截取补...
        /// </summary>
        /// <param name="str"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public static string SubStr(string str, int n)
        {
            // Length counts UTF-16 code units, so n may split a surrogate pair; a null str throws.
            if (str.Length > n)
            {
                // The result can be up to n + 3 characters long because of the appended "...".
                return str.Substring(0, n) + "...";
            }
            else 
            {
                return str;
            }
        }
    }
}
