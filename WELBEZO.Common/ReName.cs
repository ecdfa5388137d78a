/*
 * Builds a file name from the local time as yyyyMMddHHmmss, followed by a random four-digit
 * number.
 */
using System;

namespace WELBEZO.Common
{
    public class ReName
    {
        public static string GetFilename()
        {
            Random random = new Random();
            //构建随机对象
            int min = 1000; int max = 9999;
            //构建随机函数的最小值和最大值
            // Every part comes from this one reading of the clock.
            System.DateTime now = System.DateTime.Now;
            string Val = now.Year.ToString();
            // Each field below 10 gets a leading zero so it stays two digits, e.g. month 3 becomes
            // "03".
            if (now.Month < 10) Val = Val + "0" + now.Month.ToString();
            else Val = Val + now.Month.ToString();

            if (now.Day < 10) Val = Val + "0" + now.Day.ToString();
            else Val = Val + now.Day.ToString();

            if (now.Hour < 10) Val = Val + "0" + now.Hour.ToString();
            else Val = Val + now.Hour.ToString();

            if (now.Minute < 10) Val = Val + "0" + now.Minute.ToString();
            else Val = Val + now.Minute.ToString();

            if (now.Second < 10) Val = Val + "0" + now.Second.ToString();
            else Val = Val + now.Second.ToString();

            // The upper bound of Next is exclusive, so the suffix runs from 1000 to 9998, and two
            // calls in the same second can repeat a name.
            Val = Val + random.Next(min, max).ToString();
            return Val;
        }
    }
}
