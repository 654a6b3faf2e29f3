/*
 * Holds one code's type, board code, start and end dates and status as plain properties; the
 * constructor sets all six at once, and the class has no behaviour of its own.
 */
using System;


namespace PriroTra
{
    /// <summary>
    /// 存放代码起始退市日期
    /// </summary>
 
    public class CodeInfo
    {
        public string Code { get; set; }

        public int Type { get; set; }

        public string BkCode { get; set; }

        public int StartDate { get; set; }

        public int EndDate { get; set; }

        public int Status { get; set; }

        public CodeInfo(string code, int type, string bkCode, int startDate, int endDate, int status)
        {
            Code = code;
            BkCode = bkCode;
            StartDate = startDate;
            EndDate = endDate;
            Type = type;
            Status = status;
        }
    }

}
