using System;

namespace WELBEZO.Common
{
    public class ReName
    {
        public static string GetFilename()
        {
            // A new Random per call can repeat values when called in quick succession.
            Random Random = new Random();
            //构建随机对象
            int min = 1000; int max = 9999;
            //构建随机函数的最小值和最大值
            string Val = System.DateTime.Now.Year.ToString();
            // Month, day, hour, minute and second are zero-padded to two digits, e.g. 2024-03-05
            // 09:07:04 gives "20240305090704".
            if (System.DateTime.Now.Month < 10) Val = Val + "0" + System.DateTime.Now.Month.ToString();
            else Val = Val + System.DateTime.Now.Month.ToString();

            if (System.DateTime.Now.Day < 10) Val = Val + "0" + System.DateTime.Now.Day.ToString();
            else Val = Val + System.DateTime.Now.Day.ToString();

            if (System.DateTime.Now.Hour < 10) Val = Val + "0" + System.DateTime.Now.Hour.ToString();
            else Val = Val + System.DateTime.Now.Hour.ToString();

            if (System.DateTime.Now.Minute < 10) Val = Val + "0" + System.DateTime.Now.Minute.ToString();
            else Val = Val + System.DateTime.Now.Minute.ToString();

            if (System.DateTime.Now.Second < 10) Val = Val + "0" + System.DateTime.Now.Second.ToString();
            else Val = Val + System.DateTime.Now.Second.ToString();

            // Next excludes max, so the suffix is 1000-9998, always four digits; names made in the
            // same second can still repeat.
            Val = Val + Random.Next(min, max).ToString();
            return Val;
        }
    }
}
