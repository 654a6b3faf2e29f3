/*
 * Holds proxy address, port and credentials. Init sets all of these but leaves UseProxy unchanged.
 */
namespace PriroTra
{
    /// <summary>
    /// 代理设置
    /// </summary>
    public class ProxySettings
    {
        public bool UseProxy { get; set; } = false;
        public string ProxyAddress { get; set; } = "";
        public int ProxyPort { get; set; } = 0;
        public string ProxyUserName { get; set; } = "";
        public string ProxyPasswd { get; set; } = "";

        public void Init(string address, int port, string userName, string passwd)
        {
            ProxyAddress = address;
            ProxyPort = port;
            ProxyUserName = userName;
            ProxyPasswd = passwd;
        }

        public bool HasProxy()
        {
            // An address with port 0 or less counts as no proxy.
            return !string.IsNullOrEmpty(ProxyAddress) && ProxyPort > 0;
        }
    }
}
