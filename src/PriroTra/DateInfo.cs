/*
 * Holds one calendar date as an integer, a trading-day flag and an exchange name.
 */
using System;

namespace PriroTra
{
    public class DateInfo : IEquatable<DateInfo>
    {
        public int Date { get; set; }
        public int IsTradingDay { get; set; }
        public string Exchange { get; set; }

        public DateInfo(int date, int isTradingDay, string exchange) 
        {
            Date = date;
            IsTradingDay = isTradingDay;
            Exchange = exchange;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            DateInfo p = obj as DateInfo;
            if (p == null)
            {
                return false;
            }
            return Equals(p);
        }

        /// <summary>
        /// Equality uses Date alone and the hash is the Date integer itself, so entries for the
        /// same date on different exchanges or with different flags are equal, and a HashSet keeps
        /// only the first.
        /// </summary>
        public bool Equals(DateInfo other)
        {
            return other != null && Date == other.Date;
        }

        public override int GetHashCode()
        {
            return Date;
        }


    }
}
