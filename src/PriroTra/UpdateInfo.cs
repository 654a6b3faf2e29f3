/*
 * Holds the version, address, content text and MD5 of an update; Common.AddInUpdateInfo keeps one
 * instance.
 */
using System;

namespace PriroTra
{
    /// <summary>
    /// 升级信息
    /// </summary>
    public class UpdateInfo
    {
        public string Version { get; set; }
        public string Address { get; set; }
        public string Content { get; set; }
        public string Md5 { get; set; }

        public UpdateInfo(string version, string address, string content, string md5)
        {
            Version = version;
            Address = address;
            Content = content;
            Md5 = md5;
        }
        public UpdateInfo()
        {
            Version = "";
            Address = "";
            Content = "";
            Md5 = "";
        }

        /// <summary>
        /// Resets all four strings to empty, the same state as the parameterless constructor, so
        /// callers can reuse the instance instead of replacing it.
        /// </summary>
        public void Clear()
        {
            Version = "";
            Address = "";
            Content = "";
            Md5 = "";
        }

        
    
    }
}
