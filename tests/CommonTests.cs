/*
 * xUnit checks of the WELBEZO.Common helpers: truncation with an ellipsis, MD5 as lowercase hex,
 * random codes of digits and capitals, and timestamped file names. The assembly attribute runs the
 * test classes one at a time, so the DAL tests never share the database at once.
 */
using System;
using System.Text.RegularExpressions;
using WELBEZO.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WELBEZO.Tests
{
    public class CommonTests
    {
        [Fact]
        public void SubStrCutsLongTextOnly()
        {
            // SubStr keeps 3 characters and adds "..." only to longer text: six characters give
            // three plus "...", and one character comes back unchanged.
            Assert.Equal("新闻标...", CutString.SubStr("新闻标题很长", 3));
            Assert.Equal("短", CutString.SubStr("短", 3));
        }

        [Fact]
        public void GetMd5HashGivesLowercaseHex()
        {
            Assert.Equal("e10adc3949ba59abbe56e057f20f883e", Md5Encrypt.GetMd5Hash("123456"));
        }

        [Fact]
        public void GetRandomCodeUsesDigitsAndCapitals()
        {
            Assert.Matches("^[0-9A-Z]{200}$", RandomBuilder.GetRandomCode(200));
        }

        [Fact]
        public void GetFilenameIsTimestampAndFourDigits()
        {
            // The first 14 digits must fall between timestamps taken just before and just after
            // the call, so crossing a second during the call still passes.
            string before = DateTime.Now.ToString("yyyyMMddHHmmss");
            string name = ReName.GetFilename();
            string after = DateTime.Now.ToString("yyyyMMddHHmmss");
            Assert.Matches("^[0-9]{18}$", name);
            Assert.InRange(string.CompareOrdinal(name.Substring(0, 14), before), 0, int.MaxValue);
            Assert.InRange(string.CompareOrdinal(name.Substring(0, 14), after), int.MinValue, 0);
        }
    }
}
