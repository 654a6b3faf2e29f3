/*
 * Sends GET and POST requests and downloads files through a WebClient. The client uses the proxy
 * settings in Common.mProxySettings when they are complete and enabled. Before each request, the
 * server address and keys are read through Common.GetHttpServer and the parameters are signed by
 * Common.MakeSign. Failures are logged, and the caller gets an empty string or false instead of an
 * exception.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace PriroTra
{
    /// <summary>
    /// HTTP requests to the server that Common.GetHttpServer names, with the query signed by
    /// Common.MakeSign, through the proxy when one is set and in use.
    /// </summary>
    public class GGNetwork
    {
        private WebClient CreateClient()
        {
            var client = new WebClient { Encoding = Encoding.UTF8 };
            // A proxy is used only when it is enabled and HasProxy sees both an address and a
            // positive port.
            if (Common.mProxySettings.HasProxy() && Common.mProxySettings.UseProxy)
            {
                var proxy = new WebProxy(Common.mProxySettings.ProxyAddress, Common.mProxySettings.ProxyPort);
                if (!string.IsNullOrEmpty(Common.mProxySettings.ProxyUserName))
                {
                    // Credentials are attached only when a user name is given. The password is
                    // used as stored.
                    proxy.Credentials = new NetworkCredential(Common.mProxySettings.ProxyUserName, Common.mProxySettings.ProxyPasswd);
                }
                client.Proxy = proxy;
            }
            return client;
        }

        private string GetSignedQuery(string apiName, string method, string param, out string server)
        {
            string appKey = "", secretKey = "";
            server = "";
            // The server and both keys are read afresh on each request, so a change to them takes
            // effect on the next call.
            Common.GetHttpServer(ref server, ref appKey, ref secretKey);
            return Common.MakeSign(apiName, method, param, appKey, secretKey);
        }

        public string HttpGet(string apiName, string param)
        {
            try
            {
                string query = GetSignedQuery(apiName, "GET", param, out string server);
                using (var client = CreateClient())
                {
                    // For GET, the signed query string follows the API name after "?".
                    return client.DownloadString(server + apiName + "?" + query);
                }
            }
            catch (Exception e)
            {
                GGLogger.AddMsg(apiName + ": " + e.Message, "Error");
                // An empty string is returned both on failure and for an empty response body, so
                // callers cannot tell the two apart.
                return "";
            }
        }

        public string HttpPost(string apiName, string param)
        {
            try
            {
                string query = GetSignedQuery(apiName, "POST", param, out string server);
                using (var client = CreateClient())
                {
                    // For POST, the signed query is sent as a form-encoded body to the bare API
                    // address.
                    client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    return client.UploadString(server + apiName, query);
                }
            }
            catch (Exception e)
            {
                GGLogger.AddMsg(apiName + ": " + e.Message, "Error");
                return "";
            }
        }

        public bool DownloadFile(string url, string saveFile)
        {
            try
            {
                using (var client = CreateClient())
                {
                    client.DownloadFile(url, saveFile);
                }
                // Success is judged by whether the target file exists after the download.
                return File.Exists(saveFile);
            }
            catch (Exception e)
            {
                GGLogger.AddMsg(url + ": " + e.Message, "Error");
                return false;
            }
        }
    }
}
