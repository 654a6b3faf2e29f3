/*
 * Unit tests for helpers that take no server: version comparison, permission limits, request
 * signing, update unzipping, the sample protobuf book, INI storage and password encryption. Serial
 * test execution is set for the whole assembly because these tests change static state that other
 * tests also read.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using PriroTra;
using PriroTra.protoSrc;
using System.Security.Cryptography;
using System.Text;
using Dallerel.Protobuf.ExcelAddIn.Person;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelteRio.Tests
{
    public class CommonTests
    {
        [Fact]
        public void CheckUpdateComparesEachPartOfTheVersion()
        {
            // Common.ExcelVer is 4.0.13.
            Assert.True(Common.CheckUpdate("5.0.0"));
            // A newer part in the middle wins even when the last part is lower.
            Assert.True(Common.CheckUpdate("4.1.0"));
            Assert.True(Common.CheckUpdate("4.0.14"));
            Assert.False(Common.CheckUpdate("4.0.13"));
            // Parts are compared as numbers: 9 is below 13, even though "9" sorts after "13" as
            // text.
            Assert.False(Common.CheckUpdate("4.0.9"));
            Assert.False(Common.CheckUpdate("3.9.99"));
            // A version with only two parts is not reported as an update.
            Assert.False(Common.CheckUpdate("4.0"));
        }
            [Fact]
        public void CheckOutOfPermissionRangeChecksCodesIndicatorsAndDataSize()
        {
            // Sets the limits used by the calls below: 10 codes, 5 indicators and 100 data points.
            ConfigData.SetPermissionData(10, 5, 100);
            // 11 codes is over the limit, so the message names the code limit.
            Assert.Contains("10", Common.CheckOutOfPermissionRange(11, 1));
            Assert.Contains("5", Common.CheckOutOfPermissionRange(1, 6));
            // 5 codes x 5 indicators x 9 days is past 100 data points; dates may be either form.
            Assert.Contains("100", Common.CheckOutOfPermissionRange(5, 5, "20240101", "2024-01-10"));
            // 5 x 5 over one or two days is 25 or 50 points, within 100.
            Assert.Equal("", Common.CheckOutOfPermissionRange(5, 5, "20240101", "20240102"));
            // Limits are inclusive: exactly 10 codes and 5 indicators passes.
            Assert.Equal("", Common.CheckOutOfPermissionRange(10, 5));
        }

        [Fact]
        public void MakeSignSortsTheQueryAndSignsIt()
        {
            // The arguments are path, method, query, app key and secret.
            string query = Common.MakeSign("v1/api", "get", "b=x y&a=1", "key", "secret");
            var pairs = query.Split('&').Select(p => p.Split('=')).ToList();
            // Keys come back sorted, with app_key, sign and time_stamp added to the caller's
            // pairs.
            Assert.Equal(new[] { "a", "app_key", "b", "sign", "time_stamp" }, pairs.Select(p => p[0]).ToArray());
            // The stamp is time-based, so it is read back from the output.
            string stamp = pairs[4][1];
            // The signed text is the upper-cased method, the escaped path and the escaped sorted
            // query without sign, with the space encoded as %20.
            string signed = "GET&" + Uri.EscapeDataString("v1/api") + "&" + Uri.EscapeDataString("a=1&app_key=key&b=x%20y&time_stamp=" + stamp);
            string sign = Convert.ToBase64String(new HMACSHA1(Encoding.UTF8.GetBytes("secret")).ComputeHash(Encoding.UTF8.GetBytes(signed)));
            // The sign is the HMAC-SHA1 of that text under the secret, Base64 encoded and then
            // escaped for the query.
            Assert.Equal(Uri.EscapeDataString(sign), pairs[3][1]);
            Assert.Equal("x%20y", pairs[2][1]);
        }

        [Fact]
        public void UnzipFileKeepsTheUpdateInsideTheAddInFolder()
        {
            string zip = Path.Combine(Path.GetTempPath(), "welterio-update.zip");
            // Removes the zip left by an earlier run; File.Delete does not throw when the file is
            // missing.
            File.Delete(zip);
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // An entry name that climbs out of the target folder.
                archive.CreateEntry("../welterio-escaped.txt");
            }
            // UnzipFile reports failure, and the assert that follows checks that nothing was
            // written above RootPath.
            Assert.False(Common.UnzipFile(zip));
            Assert.False(File.Exists(Path.Combine(Common.RootPath, "..", "welterio-escaped.txt")));
        }

        [Fact]
        public void GGPbDataWritesAndReadsBackItsAddressBook()
        {
            var data = new GGPbData();
            // SetData writes a sample book that GetData reads back: three entries, the third with
            // age 11.
            data.SetData();
            var book = data.GetData();
            Assert.Equal(new[] { "zhangsan", "lisi", "周五" }, book.Person.Select(p => p.Name).ToArray());
            Assert.Equal(11, book.Person[2].Age);
        }

        [Fact]
        public void IniConfigKeepsValuesBySectionAndRemovesOnNull()
        {
            IniConfig.WriteIniData("test", "key", "one");
            IniConfig.WriteIniData("other", "key", "two");
            // A second write to the same section and key overwrites the value.
            IniConfig.WriteIniData("test", "key", "three");
            Assert.Equal("three", IniConfig.ReadIniData("test", "key"));
            Assert.Equal("two", IniConfig.ReadIniData("other", "key"));
            // Writing null removes the key; a missing key then reads as an empty string.
            IniConfig.WriteIniData("test", "key", null);
            Assert.Equal("", IniConfig.ReadIniData("test", "key"));
        }

        [Fact]
        public void RememberedPasswordRoundTripsThroughTheDesKey()
        {
            string stored = Common.EncryptString("secret pass");
            // The stored form is not empty and decrypts back to the plain text.
            Assert.NotEqual("", stored);
            Assert.Equal("secret pass", Common.DecryptString(stored));
        }
    }
}
