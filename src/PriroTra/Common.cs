/*
 * Static helpers and shared add-in state. Directory helpers resolve update, data, log and config
 * folders beside the assembly folder, creating them on demand; hashing, HMAC and DES helpers
 * produce request signatures, hashed passwords and encrypted strings. MakeSign turns a parameter
 * string into a sorted query string with a timestamp and an HMAC-SHA1 sign, while GetHttpServer
 * and GetGGServers pick endpoint and keys from mServerType plus an INI override. SetToken stores
 * the session token and zeroes the counters, and FreshData forwards refresh requests to
 * FreshEventToRequest subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Diagnostics;
using PriroTra.protoSrc;
using System.IO;

using System.Reflection; ///函数反射

using Microsoft.Office.Interop.Excel; 
using System.Threading;



namespace PriroTra
{
    public static class Common
    {

        public static SynchronizationContext mExcelContext = null;
        public static Microsoft.Office.Interop.Excel.Application mApplication = null;

        ////记录当前版本
        public static UpdateInfo AddInUpdateInfo = new UpdateInfo();

        /// <summary>
        /// Local version in major.minor.patch form; CheckUpdate compares a server version against
        /// it part by part.
        /// </summary>
        public const string ExcelVer = "4.0.13";

        public static readonly int  MaxCount = 5000;

        /// <summary>
        /// Counters zeroed together by SetToken whenever a new token is stored.
        /// </summary>
        public static int mCount = 0;
        public static int mCount1 = 0;
        public static int mCount2 = 0;

        public static GGWebSocket mWebSocket = new GGWebSocket();
       
        /// <summary>
        /// 行业类型指标
        /// </summary>
        public static List<string> IndexIndustryTypeList = new List<string> { "ZY_IH_SS", "ZY_IH_SD" };

        /// <summary>
        /// TimeFnc holds six names ending in _SD and SectionFnc four ending in _SS; ZY_PF_SS,
        /// ZY_PFM_SS and ZY_PFI_SS from SecurityType are in neither list.
        /// </summary>
        public static List<string> TimeFnc = new List<string> { "ZY_S_SD", "ZY_H_SD", "ZY_I_SD", "ZY_IH_SD", "ZY_PF_SD", "ZY_PFI_SD" };
        public static List<string> SectionFnc = new List<string> { "ZY_S_SS", "ZY_H_SS", "ZY_I_SS", "ZY_IH_SS" };

        /// <summary>
        /// The _SS and _SD variants of a family share one number; ZY_PFM_SS has no _SD entry, so a
        /// lookup for ZY_PFM_SD finds nothing.
        /// </summary>
        public static Dictionary<string, int> SecurityType = new Dictionary<string, int> 
        { 
         { "ZY_S_SS", 1 },{"ZY_S_SD",1},
         { "ZY_H_SS", 11 },{"ZY_H_SD",11},
         {"ZY_I_SS",3},{"ZY_I_SD",3},
         { "ZY_IH_SD", 32 },{"ZY_IH_SS",32},
         {"ZY_PF_SS",2},{"ZY_PF_SD",2},
         {"ZY_PFM_SS",21},
         {"ZY_PFI_SS",31},{"ZY_PFI_SD",31}
        };

        public static string DATA_LOADING = "Fetching";
        public static string DATA_FRESH = "Freshing";

        public static string ADDIN_UNLOGIN = "#Login?";

        ///应用程序目录
        public static readonly string RootPath = Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location).FullName;

        /// <summary>
        /// 代理相关
        /// </summary>
        public static ProxySettings mProxySettings = new ProxySettings();

        /// <summary>
        /// token
        /// </summary>
        public static LoginInfo mLoginInfo = new LoginInfo();

        /// <summary>
        /// Sent as the token parameter by GeneralApi calls; empty until SetToken runs after a
        /// successful login.
        /// </summary>
        public static string mToken = "";

        /// <summary>
        /// Selects the endpoint set in GetGGServers and GetHttpServer: 1 picks the sandbox values,
        /// any other value the default ones.
        /// </summary>
        public static int mServerType =0;

        /// <summary>
        /// Base64 key and IV for the DES transform; EncryptString and DecryptString must use the
        /// same pair for a round trip to succeed.
        /// </summary>
        private static readonly string CKEY = "BX1Ual2L8LU=";
        private static readonly string CIV = "/2fVa0eOkco=";


        /// <summary>
        /// Stores a new token and restarts the three counters, so counts never carry over from an
        /// earlier session.
        /// </summary>
        public static void SetToken(string token)
        {
            mToken = token;
            mCount = 0;
            mCount1 = 0;
            mCount2 = 0;
        }
        public static event EventHandler<FreshEventArgs> FreshEventToRequest;

        /// <summary>
        /// Casts the integer to FreshType without a range check and raises FreshEventToRequest with
        /// a null sender; with no subscriber the call does nothing.
        /// </summary>
        public static void FreshData(int type)
        {
            FreshEventArgs e = new FreshEventArgs((FreshType)type);
            if (FreshEventToRequest != null)
            {
                FreshEventToRequest(null, e);
            }
        }

        public static string GetUpdateDirPath()
        {
            string updateDir = RootPath + "\\..\\update\\";
            if (!Directory.Exists(updateDir))
            {
                Directory.CreateDirectory(updateDir);
            }
            return updateDir;
        }

        public static string GetDataDirPath()
        {
            string dataDir = RootPath + "\\..\\data\\";
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }
            return dataDir;
        }

        public static string GetLogDirPath()
        {
            string logPath = RootPath + "\\..\\log\\";
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }
            return logPath;
        }

        public static string GetConfigDirPath()
        {
            string configDir = RootPath + "\\..\\config\\";
            if (!Directory.Exists(configDir))
            {
                Directory.CreateDirectory(configDir);
            }
            return configDir;
        }



        public static string GetMacAddress()
        {
            try
            {
                // Returns the first interface that is neither loopback nor tunnel, as hex bytes
                // joined by colons; such an interface without a physical address yields an empty
                // string.
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            
                for (int i = 0; i < nics.Length; i++)
                {
                    if (nics[i].NetworkInterfaceType == NetworkInterfaceType.Loopback || nics[i].NetworkInterfaceType == NetworkInterfaceType.Tunnel)
                        continue;
                    return BitConverter.ToString(nics[i].GetPhysicalAddress().GetAddressBytes()).Replace('-', ':');
                }
            }
            catch (Exception)
            { }
            
            // Returned when every interface is skipped or enumeration throws.
            return "00-00-00-00-00-00";
        }
        /// <summary>
        /// 获取字符串的MD5值
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetStringMd5Code(string str)
        {
            // Hashes the UTF-8 bytes and returns 32 uppercase hex characters with no separators.
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(str))).Replace("-", string.Empty);
            }
        }



        public static string GetFileMd5Code(string filePath)
        {
            // Same format as GetStringMd5Code, computed over the file contents; a missing or
            // locked file throws to the caller.
            using (MD5 md5 = MD5.Create())
            {
                using (var fs = System.IO.File.OpenRead(filePath))
                {
                    return BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", string.Empty);
                }
            }
        }

        public static bool UnzipFile(string zipPath)
        {
            // Opening the archive sits outside the try, so an unreadable zip throws instead of
            // returning false.
            using (ZipArchive archive = ZipFile.OpenRead(zipPath))
            {

                try
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        // Each entry is resolved against RootPath and must stay strictly inside
                        // it; an entry pointing elsewhere, such as one starting with ..\, stops
                        // the loop with false and leaves entries already extracted in place.
                        string target = Path.GetFullPath(Path.Combine(RootPath, entry.FullName));
                        if (!target.StartsWith(Path.GetFullPath(RootPath) + Path.DirectorySeparatorChar))
                            return false;
                        // Existing files are overwritten; any extraction exception, such as a
                        // subfolder that does not exist yet, ends in false.
                        entry.ExtractToFile(target, overwrite: true);
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

        }

        public static string GetStringFromOATime(string strTime)
        {
            double res = 0.0;
            try
            {
                // Treats a numeric string as an OLE serial date and returns its day as yyyyMMdd,
                // dropping any time fraction; non-numeric input, or a number outside the range
                // FromOADate accepts, comes back unchanged.
                if (double.TryParse(strTime, out res))
                {
                    DateTime dt = DateTime.FromOADate(res);
                    return dt.ToString("yyyyMMdd");
                }
                return strTime;
            }catch(Exception)
            {
                return strTime;
            }
        }


        /// <summary>
        /// Builds a signed query string: app_key, time_stamp and each key=value pair of param are
        /// sorted by key, joined into a base string, signed with HMAC-SHA1 under APP_SECRET, and
        /// the result added as sign.
        /// </summary>
        public static string MakeSign(string apiName, string Method, string param, string APP_KEY, string APP_SECRET,bool needUrl =true)
        {
            // The base string starts as METHOD&escaped api name&, e.g. get with v1/x gives
            // GET&v1%2Fx&.
            string sign_string = Method.ToUpper() + "&" + Uri.EscapeDataString(apiName) + "&";
            string tmp_param = "";
            var sortDic = new Dictionary<string, string>();
            sortDic.Add("app_key", APP_KEY);
            sortDic.Add("time_stamp", GetUnixTimeStamp());
            var strs = param.Split('&');
            foreach (string s in strs)
            {
                // Pairs without an '=' are skipped, so an empty param adds nothing; a key repeated
                // in param, or named app_key or time_stamp, makes Dictionary.Add throw.
                var kvs = s.Split('=');
                if (kvs.Count() > 1)
                {
                    sortDic.Add(kvs[0], kvs[1]);
                }
            }

            foreach (var pair in sortDic.OrderBy(p => p.Key))
            {
                tmp_param += pair.Key + "=" + EncodeParamValue(pair.Value) + "&";
            }

            // Drops the trailing '&'; sortDic always holds app_key and time_stamp, so the string
            // is never empty here.
            tmp_param = tmp_param.Remove(tmp_param.Count() - 1, 1);

            sign_string += Uri.EscapeDataString(tmp_param);

            sortDic.Add("sign", HMACSHA1toBase64(sign_string, APP_SECRET));

            // Re-sorts so sign takes its alphabetical place among the other keys in the returned
            // string.
            var sortedD = sortDic.OrderBy(p => p.Key);

            tmp_param = "";
            foreach (var pair in sortedD)
            {
                 if(needUrl)
                    tmp_param += pair.Key + "=" + Uri.EscapeDataString(pair.Value) + "&";
                else
                    tmp_param += pair.Key + "=" + pair.Value + "&";
            }

            tmp_param = tmp_param.Remove(tmp_param.Count() - 1, 1);
            return tmp_param;
        }


        /// <summary>
        /// Keeps letters, digits and ! * ( ) as they are and replaces any other character with %
        /// and the hex of its last UTF-8 byte; char.IsLetterOrDigit also accepts non-ASCII letters,
        /// so those pass through unencoded.
        /// </summary>
        public static string EncodeParamValue(string paramValue)
        {
            string result = "";
            string temp_str = paramValue;
            for (int i = 0; i < temp_str.Length; i++)
            {
                var temp_c = temp_str[i];

                if(temp_c =='!' || temp_c =='*' || temp_c =='(' || temp_c ==')' ||char.IsLetterOrDigit(temp_c))
                {
                    result += temp_c.ToString();
                }
                else{
                    var encoded = Encoding.UTF8.GetBytes(temp_c.ToString());
                    result += "%" + string.Format("{0:X000}", encoded[encoded.Count() - 1]);
                }
            }

            return result;


        }


        public static string GetUnixTimeStamp()
        {
            // The epoch is converted to local time so that subtracting it from DateTime.Now gives
            // seconds since the Unix epoch; Convert.ToInt64 rounds to a whole second.
            DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)); //1970-1-1为世界标准时间的起点
            return Convert.ToInt64((DateTime.Now - dt).TotalSeconds).ToString();
        }

        /// <summary>
        /// Returns the Base64 of a 20-byte HMAC-SHA1 digest, always 28 characters, with key and
        /// text both taken as UTF-8 bytes.
        /// </summary>
        public static string HMACSHA1toBase64(string text, string key)
        {
            var encoding = new System.Text.UTF8Encoding();
            var hmac = new System.Security.Cryptography.HMACSHA1();
            hmac.Key = encoding.GetBytes(key);
            byte[] data = encoding.GetBytes(text);
            return Convert.ToBase64String(hmac.ComputeHash(data));
        }

        public static string SHA1_Encrypt(string Source_String)
        {
            // Hashes the bytes from Encoding.Default and returns 40 uppercase hex characters.
            byte[] StrRes = Encoding.Default.GetBytes(Source_String);
            var iSHA = new SHA1CryptoServiceProvider();
            StrRes = iSHA.ComputeHash(StrRes);
            var EnText = new StringBuilder();
            foreach (byte iByte in StrRes)
            {
                EnText.AppendFormat("{0:x2}", iByte);
            }
            return EnText.ToString().ToUpper();
        }

        public static string EnCodePassWd(string passWd)
        {
            // MD5 hex lowered, then SHA1 of that text lowered, giving 40 lowercase hex characters
            // that LoginServer sends as the password.
            return SHA1_Encrypt(GetStringMd5Code(passWd).ToLower()).ToLower();
        }

        public static Stream ConvertByteToStream(byte[] bytes)  
        {  
            return new MemoryStream(bytes);  
        }

        public static MemoryStream DecompressParseFromStream(Stream stream)
        {
            // Decompresses the whole GZip stream into memory and rewinds it; leaveOpen keeps the
            // caller's stream open, so the caller still owns and disposes it.
            MemoryStream mem = new MemoryStream();
            using (GZipStream decompressionStream = new GZipStream(stream, CompressionMode.Decompress,true))
            {
                decompressionStream.CopyTo(mem);//解压到内存流中
                mem.Seek(0, SeekOrigin.Begin);
            }

            return mem;
        }



        public static void CompressSerializeToFile(MemoryStream ms ,string filePath)
        {
            // FileMode.Create truncates an existing file; the memory stream is rewound first so
            // its full contents are compressed regardless of its position.
            using (var fileStream = new FileStream(filePath, System.IO.FileMode.Create))
            {
                ms.Seek(0, SeekOrigin.Begin);
                //创建压缩文件流
                using (GZipStream compressionStream = new GZipStream(fileStream, CompressionMode.Compress))
                {
                    ms.Seek(0, SeekOrigin.Begin);
                    ms.CopyTo(compressionStream);
                }
            }
        }


        /// <summary>
        /// Returns an empty string when the request fits the limits in ConfigData.PermissionInfo,
        /// otherwise a message naming the exceeded limit; -1 means the count was not given and
        /// skips that check.
        /// </summary>
        public static string CheckOutOfPermissionRange(int codes = -1, int indexs = -1, string startDate = "", string endDate = "")
        {
            try
            {
                if (codes > ConfigData.PermissionInfo.MaxSingleCodes && codes != -1)
                {
                    return String.Format("抱歉，所选代码个数不能超过{0}", ConfigData.PermissionInfo.MaxSingleCodes);
                }
                if (indexs > ConfigData.PermissionInfo.MaxSingleIndexs && indexs != -1)
                {
                    return String.Format("抱歉，所选指标个数不能超过{0}", ConfigData.PermissionInfo.MaxSingleIndexs);
                }
                DateTime sStartDate, sEndDate;
                int days = 1;
                // Days counts only when both dates are given; strings with / or - go through
                // Convert.ToDateTime, others must be exactly yyyyMMdd, and a zero or negative span
                // counts as one day.
                if (!string.IsNullOrWhiteSpace(startDate) && !string.IsNullOrWhiteSpace(endDate))
                {
                    if (startDate.Contains("/") || startDate.Contains("-"))
                    {
                        sStartDate = Convert.ToDateTime(startDate);
                    }
                    else
                    {
                        sStartDate = DateTime.ParseExact(startDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    }

                    if (endDate.Contains("/") || endDate.Contains("-"))
                    {
                        sEndDate = Convert.ToDateTime(endDate);
                    }
                    else
                    {
                        sEndDate = DateTime.ParseExact(endDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    }
                    TimeSpan intv = sEndDate.Subtract(sStartDate);
                    days = intv.Days > 0 ? intv.Days : 1;
                }
                // Example: 10 codes, 5 indicators and a 30-day span give 1500, compared with
                // MaxSingleData; a single -1 count makes the product negative, so it stays below
                // any non-negative limit.
                if (codes * indexs * days > ConfigData.PermissionInfo.MaxSingleData)
                {
                    return String.Format("抱歉，所取数据总量不能超过{0}", ConfigData.PermissionInfo.MaxSingleData);
                }
            }
            catch (Exception e)
            {
                // A parse failure is logged and the method falls through to an empty string, the
                // same result as a request within limits.
                StackTrace stackTrace = new StackTrace();
                GGLogger.AddMsg(stackTrace.GetFrame(0).ToString() + ": " + e.ToString(), "Error");
            }
            return "";
        }


        /// <summary>
        /// Three-way result used by CheckUpdate: 2 when a is greater, 1 when equal, 0 when smaller.
        /// </summary>
        private static int ComparePart(int a ,int b)
        {
            if (a > b)
            {
                return 2;
            }
            else if (a == b)
            {
                return 1;
            }
            return 0;

        }

        /// <summary>
        /// True only when ver is strictly newer than ExcelVer and both have exactly three parts,
        /// compared numerically from major to patch; e.g. 4.1.0 is newer, 4.0.9 is not because 9
        /// &lt; 13, and a non-numeric part makes int.Parse throw.
        /// </summary>
        public static bool CheckUpdate(string ver)
        {
            if(!String.IsNullOrWhiteSpace(ver))
            {
                List<string> verList = ver.Split('.').ToList();

                List<string> locVerList = ExcelVer.Split('.').ToList();
           
                if(locVerList.Count ==3 && verList.Count == 3)
               {
                   int result = ComparePart(int.Parse(verList[0]), int.Parse(locVerList[0]));
                   if(result ==2)
                   {
                       return true;
                   }
                   else if(result ==1)
                   {
                       result = ComparePart(int.Parse(verList[1]), int.Parse(locVerList[1]));
                       if(result ==2)
                       {
                           return true;
                       }
                       else if(result ==1)
                       {
                            result = ComparePart(int.Parse(verList[2]), int.Parse(locVerList[2]));
                            if (result == 2)
                            {
                                return true;
                            }
                            return false;
                       }
                   }
                   else
                   {
                       return false;
                   }
               }
            }
            return false;

        }

        public static string EncryptString(string Value)  
        {  
            try  
            {  
                // DES with the default CBC mode and PKCS7 padding, keyed from CKEY and CIV; output
                // is Base64, and any failure returns an empty string.
                ICryptoTransform DESEncrypt = new DESCryptoServiceProvider().CreateEncryptor(Convert.FromBase64String(CKEY), Convert.FromBase64String(CIV));  
                byte[] InputByteArray = Encoding.UTF8.GetBytes(Value);  
                MemoryStream aMS = new MemoryStream();  
                CryptoStream cstream = new CryptoStream(aMS, DESEncrypt, CryptoStreamMode.Write);  
                cstream.Write(InputByteArray, 0, InputByteArray.Length);  
                cstream.FlushFinalBlock();  
                cstream.Close();  
                return Convert.ToBase64String(aMS.ToArray());  
            }  
            catch  
            {  
                return "";  
            }  
        }

        public static string DecryptString(string Value)  
        {  
            try  
            {  
                // Reverses EncryptString: Base64 decode, DES decrypt, UTF-8 decode; bad Base64, a
                // wrong length or bad padding returns an empty string.
                ICryptoTransform DESEncrypt = new DESCryptoServiceProvider().CreateDecryptor(Convert.FromBase64String(CKEY), Convert.FromBase64String(CIV));  
                byte[] InputByteArray = Convert.FromBase64String(Value);  
                MemoryStream aMS = new MemoryStream();  
                CryptoStream cstream = new CryptoStream(aMS, DESEncrypt, CryptoStreamMode.Write);  
                cstream.Write(InputByteArray, 0, InputByteArray.Length);  
                cstream.FlushFinalBlock();  
                cstream.Close();  
                return Encoding.UTF8.GetString(aMS.ToArray());  
            }  
            catch  
            {  
                return "";  
            }  
        }



        public static void GetGGServers(ref string server,ref string appKey,ref string secretKey)
        {
            // The switch sets endpoint and both keys; the INI value below replaces only the
            // endpoint, so the keys stay those chosen by mServerType.
            switch (Common.mServerType)
            {
                case 1:
                    server = "ws://push-sandbox.example:8093/ws";
                    appKey = "YOUR_SANDBOX_PUSH_APP_KEY";
                    secretKey = "YOUR_SANDBOX_PUSH_SECRET_KEY";
                    break;
                case 0:
                default:
                    server = "wss://push.example/ws";
                    appKey = "YOUR_PUSH_APP_KEY";
                    secretKey = "YOUR_PUSH_SECRET_KEY";
                    break;
            }
            // A local setting points the add-in at another push server.
            string local = IniConfig.ReadIniData("main", "PushServer");
            if (!string.IsNullOrEmpty(local))
            {
                server = local;
            }

        }
 
        public static void GetHttpServer(ref string server, ref string appKey, ref string secretKey)
        {
            switch (Common.mServerType)
            {
                case 1:
                    server = "http://api-sandbox.example/";
                    appKey = "YOUR_SANDBOX_HTTP_APP_KEY";
                    secretKey = "YOUR_SANDBOX_HTTP_SECRET_KEY";
                    break;
                case 0:
                default:
                    server = "https://api.example/";
                    appKey = "YOUR_HTTP_APP_KEY";
                    secretKey = "YOUR_HTTP_SECRET_KEY";
                    break;
            }
            // A non-empty HttpServer value in the main section replaces the endpoint but leaves
            // appKey and secretKey as chosen above.
            string local = IniConfig.ReadIniData("main", "HttpServer");
            if (!string.IsNullOrEmpty(local))
            {
                server = local;
            }

        }

        public static string GetHelpUrl()
        {
            // Every mServerType value returns the same help address.
            switch (Common.mServerType)
            {
                case 0:
                default:
                    return "http://files.example/helpdoc/exceladdin4_help.pdf";
            }
        }

    }

}
