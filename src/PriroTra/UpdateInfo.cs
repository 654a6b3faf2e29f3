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

        public UpdateInfo(string v, string a, string c, string m)
        {
            Version = v;
            Address = a;
            Content = c;
            Md5 = m;
        }
        public UpdateInfo()
        {
            Version = "";
            Address = "";
            Content = "";
            Md5 = "";
        }

        public void Clear()
        {
            Version = "";
            Address = "";
            Content = "";
            Md5 = "";
        }

        
    
    }
}
