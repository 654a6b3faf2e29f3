/*
 * Calls the account HTTP API through one shared GGNetwork and keeps the session in Common's static
 * state. LoginServer sends the hashed password, and on success stores the returned LoginInfo and
 * passes its token to SetToken; the other calls then send that token. Every call except
 * CheckTokenStatus routes the raw JSON through HandleApiResult, which returns the data member only
 * when code is 0 and otherwise yields an empty string and the server message.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using static PriroTra.Common;

namespace PriroTra
{
    public static class GeneralApi
    {
        public static bool LoginServer(string accountName, string passwd, ref string errorMsg)
        {
            // The password is sent as the EnCodePassWd hash; the typed password is kept only in
            // mLoginInfo after success.
            string paramStr = $"login_name={accountName}&password={EnCodePassWd(passwd)}&application=134&is_encrypt=true";
            string apiName = "v1/ft_account_login/login_by_password";
            string result = net.HttpGet(apiName, paramStr);
            if (!string.IsNullOrEmpty(result))
            {
                var strArg = HandleApiResult(result,apiName, out errorMsg);
                if (!String.IsNullOrEmpty(strArg))
                {
                    // mLoginInfo is replaced even when code is non-zero, so a failed reply still
                    // overwrites the previous login details.
                    mLoginInfo = JsonConvert.DeserializeObject<LoginInfo>(strArg);
                    if (mLoginInfo.Code == 0)
                    {
                        // Account name and plain password are not in the JSON and are filled in
                        // here; SetToken then makes the token current and zeroes Common's
                        // counters.
                        mLoginInfo.Password = passwd;
                        mLoginInfo.AccountName = accountName;
                        SetToken(mLoginInfo.Token);

                        GGLogger.AddMsg("excel addIn login successfull.....","info");
                        return true;
                    }
                    else
                    {
                        errorMsg = mLoginInfo.Message;
                        return false;

                    }
                }
            }
            else
            {
                // Only an empty HTTP reply gives this network message; a reply HandleApiResult
                // rejects leaves errorMsg with the server message or the parse message.
                errorMsg = "登录失败，请检查网络...";
            }
            return false;
        }


        /// <summary>
        /// Shared client for every call in this class; as a static field it is initialised before
        /// any of these methods run.
        /// </summary>
        public static GGNetwork net = new GGNetwork();

        /// <summary>
        /// 自选股分组: the account's watch-list groups, kept in ConfigData.PrivateStockGroupInfoList.
        /// </summary>
        public static bool GetPrivateGroup()
        {
            string apiName = "v1/ft_stock_group/get_groups";
            string res = net.HttpGet(apiName, $"token={mToken}");
            if (!string.IsNullOrEmpty(res))
            {
                try
                {
                    // Replaces the whole group map keyed by GroupId; a duplicate id makes
                    // ToDictionary throw, and that or any parse failure is logged and returns
                    // false, leaving the previous map.
                    var groups = JsonConvert.DeserializeObject<List<PrivateStockGroupInfo>>(HandleApiResult(res, apiName, out _));
                    PriroTra.protoSrc.ConfigData.PrivateStockGroupInfoList = groups.ToDictionary(g => g.GroupId);
                    return true;
                }
                catch (Exception e)
                {
                    GGLogger.AddMsg(apiName + ": " + e.Message, "Error");
                }
            }
            return false;
        }

        public static bool CheckTokenStatus()
        {
            string apiName = "v1/ft_account_info/get_token_status";
            string paramStr = $"token={mToken}";
            // Reads data.code straight from the JSON instead of using HandleApiResult; true only
            // when it is 0, and malformed JSON throws to the caller because there is no try here.
            string res = net.HttpGet(apiName, paramStr);
            if (!string.IsNullOrEmpty(res))
            { 
                var resDic = JsonConvert.DeserializeObject<Dictionary<string, object>>(res);
                object resObject;
                if (resDic.TryGetValue("data", out resObject))
                {
                    var tDic = JsonConvert.DeserializeObject<Dictionary<string, object>>(resObject.ToString());
                    object tobject;
                    if(tDic.TryGetValue("code",out tobject))
                    {
                        if(Convert.ToInt32(tobject)==0)
                        {
                            GGLogger.AddMsg("token验证有效,无需重新获取token...","info");
                            return true;
                        }
                        else
                        {
                            GGLogger.AddMsg("token验证失效,重新获取token...", "info");
                        }
                    }
                }
            }
            else
            {
                GGLogger.AddMsg("token验证接口http失败", "info");
            }
            return false;
        }
        /// <summary>
        /// 获取权限
        /// </summary>
        /// <returns></returns>
        private static bool GetPermission()
        {
            string apiName = "v1/ft_auth_gg_excel/get";
            string paramStr = $"token={mToken}";
         
            string res = net.HttpGet(apiName, paramStr);
            if(!string.IsNullOrEmpty(res))
            {
                string resultStr = HandleApiResult(res,apiName, out _);
                if(!string.IsNullOrEmpty(resultStr))
                {
                    var resDic = JsonConvert.DeserializeObject<Dictionary<string, object>>(resultStr);
                    object permissionType;
                    if(resDic.TryGetValue("goods_type_code" ,out permissionType))
                    {
                        // Only the SY and ZSL types count as granted: then the type and its open
                        // and end dates are stored and true returned; another type returns false
                        // and leaves PermissionType as it was.
                        if (permissionType.ToString() == "SY" ||permissionType.ToString() == "ZSL")
                        {
                            mLoginInfo.PermissionType = permissionType.ToString();
                            object startDate;
                            resDic.TryGetValue("opendate", out startDate);
                            object endDate;
                            resDic.TryGetValue("enddate", out endDate);
                            mLoginInfo.PermissonStartDate = startDate.ToString();
                            mLoginInfo.PermissonEndDate = endDate.ToString();
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // A reply without goods_type_code clears the stored type.
                        mLoginInfo.PermissionType = "";
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Example: {"code":0,"data":{...}} returns the data member as JSON text;
        /// {"code":5,"message":"x"} returns empty with errmsg x; code 0 without data returns empty
        /// with no message, and unparseable text sets the fixed parse message.
        /// </summary>
        private static string HandleApiResult(string res, string apiName, out string errmsg)
        {
            errmsg = "";
            try
            {
                var resDic = JsonConvert.DeserializeObject<Dictionary<string, object>>(res);
                if (resDic.ContainsKey("code"))
                {
                    if (Convert.ToInt32(resDic["code"]) == 0)
                    {
                        if (resDic.ContainsKey("data"))
                        {
                            return resDic["data"].ToString();
                        }
                    }
                    else
                    {
                        if (resDic.ContainsKey("message"))
                        {
                            errmsg = Convert.ToString(resDic["message"]);
                            GGLogger.AddMsg(apiName + ":" + errmsg , "info");
                        }
                        
                    }
                }else  if (resDic.ContainsKey("message"))
                {
                    errmsg = Convert.ToString(resDic["message"]);
                    GGLogger.AddMsg(apiName + ":" + errmsg, "info");
                }
                return "";
            }
            catch (Exception)
            {
                errmsg = "抱歉，解析异常";
                return "";
            }
        }

    }
}
