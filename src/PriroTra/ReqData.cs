/*
 * Holds one worksheet request, with defaults for the fields not yet known, and the display value
 * and arrays that its response fills in.
 */
using System;
using System.Collections.Generic;

namespace PriroTra
{
    /// <summary>
    /// One worksheet formula waiting for its value: where it is, what it asks, and what came back.
    /// </summary>
    public class ReqData
    {
        /// <summary>
        /// Stays -1 until a topic id is assigned.
        /// </summary>
        public int TopicId { get; set; } = -1;
        public string Address { get; set; } = "";
        public string FuncName { get; set; } = "";
        public string Code { get; set; } = "";
        public string IndustryCode { get; set; } = "";
        public string Index { get; set; } = "";
        public List<string> DateParamsList { get; set; } = new List<string>();
        public Dictionary<string, object> OptionParamDic { get; set; } = new Dictionary<string, object>();
        public object Display { get; set; }
        public Array Result { get; set; }
        public Array ResponseDate { get; set; }
        public bool NeedRefresh { get; set; } = false;

        public void SetResponseData(IndexValueResponse res)
        {
            // The response's display value and arrays are stored as given, and a later response
            // replaces all three together.
            Display = res.Display;
            Result = res.Res;
            ResponseDate = res.DateList;
        }
    }
}
