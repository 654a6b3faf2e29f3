using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GGServer
{
    /// <summary>
    /// The data file: "[section]" headers, then one row a line with fields split by '|';
    /// '#' starts a comment line. Each section is one table of the service.
    /// </summary>
    public class ServerData
    {
        public Dictionary<string, List<string[]>> Tables = new Dictionary<string, List<string[]>>();
        /// <summary>Trading days of each exchange, in order.</summary>
        public Dictionary<string, List<DateTime>> TradingDays = new Dictionary<string, List<DateTime>>();
        /// <summary>(code, ename) to the values by date; null where the row has "-".</summary>
        public Dictionary<(string, string), Dictionary<DateTime, double?>> Values = new Dictionary<(string, string), Dictionary<DateTime, double?>>();
        /// <summary>Index or industry code to its member stocks.</summary>
        public Dictionary<string, List<string>> Members = new Dictionary<string, List<string>>();
        public long Timestamp;

        public ServerData(string path)
        {
            List<string[]> table = null;
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line == "" || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("["))
                {
                    Tables[line.Trim('[', ']')] = table = new List<string[]>();
                    continue;
                }
                table.Add(line.Split('|'));
            }
            Timestamp = long.Parse(Row("meta", "timestamp")[1]);
            foreach (var r in Table("tradingdays"))
            {
                var holidays = new HashSet<DateTime>(r[3].Split(',').Where(s => s != "").Select(ParseDate));
                var days = new List<DateTime>();
                for (var d = ParseDate(r[1]); d <= ParseDate(r[2]); d = d.AddDays(1))
                {
                    if (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday && !holidays.Contains(d))
                        days.Add(d);
                }
                TradingDays[r[0]] = days;
            }
            // Values follow the trading days of 001001 from its first day.
            foreach (var r in Table("values"))
            {
                var vals = r[2].Split(' ');
                var byDate = new Dictionary<DateTime, double?>();
                for (int i = 0; i < vals.Length && i < TradingDays["001001"].Count; i++)
                {
                    byDate[TradingDays["001001"][i]] = vals[i] == "-" ? (double?)null : double.Parse(vals[i], CultureInfo.InvariantCulture);
                }
                Values[(r[0], r[1])] = byDate;
            }
            foreach (var r in Table("constituents"))
            {
                Members[r[0]] = r[1].Split(',').ToList();
            }
        }

        public List<string[]> Table(string name)
        {
            return Tables.TryGetValue(name, out var t) ? t : new List<string[]>();
        }

        public string[] Row(string table, string key)
        {
            return Table(table).FirstOrDefault(r => r[0] == key);
        }

        /// <summary>
        /// yyyyMMdd, or a date with '-' or '/', or an Excel serial date.
        /// </summary>
        public static DateTime ParseDate(string s)
        {
            s = s.Trim();
            if (s.Length == 8 && s.All(char.IsDigit))
                return DateTime.ParseExact(s, "yyyyMMdd", CultureInfo.InvariantCulture);
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double oa))
                return DateTime.FromOADate(oa).Date;
            return DateTime.Parse(s, CultureInfo.InvariantCulture).Date;
        }

        public static int ToInt(DateTime d)
        {
            return d.Year * 10000 + d.Month * 100 + d.Day;
        }
    }
}
