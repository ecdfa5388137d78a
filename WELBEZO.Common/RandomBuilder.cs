/*
 * Builds random codes from digits and uppercase letters, using a cryptographic random number
 * generator.
 */
using System.Text;
using System.Security.Cryptography;

namespace WELBEZO.Common
{
    public class RandomBuilder
    {
        /// <summary>
        /// Shared table in which indexes 0-9 hold the digits and 10-35 hold the letters. It is
        /// refilled on each GetRandomCode call.
        /// </summary>
        private static string[] strs = new string[36];//定义36个成员的string类型数组

        public static void InitStrs()
        {
            for (int i = 0; i < 10; i++)
            {
                strs[i] = i.ToString();//数组指定元素赋值
            }
            int j = 10;
            // Codes 65 to 90 are 'A' to 'Z'.
            for (int i = 65; i < 91; i++)
            {
                strs[j] = ((char)i).ToString();
                j++;
            }
        }
        public static string GetRandomCode(int CodeNum)
        {
            InitStrs();
            StringBuilder sb = new StringBuilder(string.Empty);//用StringBuilder方法构造字符串
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[1];
                for (int i = 0; i < CodeNum; i++)
                {
                    // Bytes of 252 or more are rejected, leaving 0-251. Since 252 is 7×36, every
                    // symbol is equally likely. For example, 37 % 36 = 1 gives "1".
                    do
                    {
                        rng.GetBytes(buffer);
                    } while (buffer[0] >= 252);
                    sb.Append(strs[buffer[0] % strs.Length]);

                }
            }
            return sb.ToString();
        }
    }
}
