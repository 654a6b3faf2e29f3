/*
 * Login reply mapped by Json.NET from token, account_id, message and code; the JsonIgnore
 * properties are filled afterwards, account name and password by LoginServer and the permission
 * type and dates by GetPermission.
 */
using Newtonsoft.Json;

namespace PriroTra
{
    public class LoginInfo
    {
        [JsonProperty("token")]
        public string Token { get; set; }

        [JsonProperty("account_id")]
        public string AccountId { get; set; }

        [JsonIgnore]
        public string AccountName { get; set; }

        [JsonIgnore]
        public string Password { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }


        [JsonProperty("code")]
        public int Code { get; set; }


        [JsonIgnore]
        public string PermissionType{ get; set; }


        [JsonIgnore]
        public string PermissonStartDate { get; set; }

        [JsonIgnore]
        public string PermissonEndDate { get; set; }

   
    }
}
