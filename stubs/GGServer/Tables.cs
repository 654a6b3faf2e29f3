using System;
using System.Collections.Generic;
using System.Linq;
using Com.Dallerel.Plugin.Proto;
using Google.Protobuf;
using Newtonsoft.Json;

namespace GGServer
{
    /// <summary>
    /// The answers to PushRequests: the reference tables, whole (is_full 1) unless the client's
    /// timestamp is current, and indicator values computed from the data.
    /// </summary>
    public partial class Server
    {
        public IMessage Answer(PushRequest req)
        {
            if (req.MsgCode == 8001)
                return IndexValues(req);
            bool current = req.Timestamp == Data.Timestamp;
            long ts = Data.Timestamp;
            int full = current ? 0 : 1;
            switch (req.MsgCode)
            {
                case 6001:
                    var cat = new Category { IsFull = full, Timestamp = ts };
                    foreach (var r in current ? new List<string[]>() : Data.Table("categories"))
                    {
                        cat.Id.Add(long.Parse(r[0])); cat.Name.Add(r[1]); cat.ParentId.Add(long.Parse(r[2])); cat.SecurityType.Add(int.Parse(r[3]));
                        cat.FunctionType.Add(r[4]); cat.Order.Add(double.Parse(r[5])); cat.Level.Add(int.Parse(r[6])); cat.IsValid.Add(1);
                    }
                    return cat;
                case 6002:
                    var index = new Index { IsFull = full, Timestamp = ts };
                    foreach (var r in current ? new List<string[]>() : Data.Table("indicators"))
                    {
                        index.Id.Add(long.Parse(r[0])); index.Name.Add(r[1]); index.Ename.Add(r[2]); index.Params.Add(r[3]); index.Unit.Add(r[4]);
                        index.ParentId.Add(long.Parse(r[5])); index.Order.Add(double.Parse(r[6])); index.PbType.Add(r[7]); index.Decimal.Add(int.Parse(r[8]));
                        index.Description.Add(r[9]); index.FunctionName.Add(r[10]); index.Range.Add(r[11]); index.IsValid.Add(1);
                    }
                    return index;
                case 6003:
                    var para = new Params { IsFull = full, Timestamp = ts };
                    foreach (var r in current ? new List<string[]>() : Data.Table("params"))
                    {
                        para.Id.Add(int.Parse(r[0])); para.Name.Add(r[1]); para.Ename.Add(r[2]); para.Type.Add(int.Parse(r[3])); para.Format.Add(int.Parse(r[4]));
                        para.Range.Add(r[5]); para.DefaultType.Add(int.Parse(r[6])); para.DefaultValue.Add(r[7]); para.IsHide.Add(int.Parse(r[8]));
                        para.Description.Add(r[9]); para.Status.Add(1);
                    }
                    return para;
                case 9001:
                    var sec = new SecurityInfo { IsFull = full, Timestamp = ts };
                    foreach (var r in current ? new List<string[]>() : Data.Table("securities"))
                    {
                        sec.SecCode.Add(r[0]); sec.SecType.Add(int.Parse(r[1])); sec.SecStatus.Add(int.Parse(r[2])); sec.Name.Add(r[3]); sec.Spell.Add(r[4]); sec.Status.Add(1);
                    }
                    return sec;
                case 9002:
                    var cons = new Constituent { IsFull = full, Timestamp = ts };
                    foreach (var r in current ? new List<string[]>() : Data.Table("constituents"))
                    {
                        foreach (var stock in r[1].Split(','))
                        {
                            cons.SecCode.Add(r[0]); cons.SecType.Add(SecType(r[0])); cons.StockCode.Add(stock);
                            cons.StartDate.Add(int.Parse(r[2])); cons.EndDate.Add(0); cons.Status.Add(1);
                        }
                    }
                    return cons;
                case 9003:
                    var days = new TradingDay { IsFull = full, Timestamp = ts };
                    foreach (var ex in current ? new Dictionary<string, List<DateTime>>() : Data.TradingDays)
                    {
                        var trading = new HashSet<DateTime>(ex.Value);
                        for (var d = ex.Value.First(); d <= ex.Value.Last(); d = d.AddDays(1))
                        {
                            days.Date.Add(ServerData.ToInt(d)); days.IsTradingday.Add(trading.Contains(d) ? 1 : 0); days.Exchange.Add(ex.Key);
                        }
                    }
                    return days;
                case 9005:
                    var organs = new OrganInfo { IsFull = full, Timestamp = ts };
                    foreach (var r in current ? new List<string[]>() : Data.Table("organs"))
                    {
                        organs.OrganId.Add(int.Parse(r[0])); organs.OrganName.Add(r[1]); organs.OrganType.Add(int.Parse(r[2])); organs.IsConForecast.Add(int.Parse(r[3])); organs.Status.Add(1);
                    }
                    return organs;
                case 9006:
                    var authors = new AuthorInfo { IsFull = full, Timestamp = ts };
                    foreach (var r in current ? new List<string[]>() : Data.Table("researchers"))
                    {
                        authors.AuthorId.Add(int.Parse(r[0])); authors.AuthorName.Add(r[1]); authors.OrganId.Add(int.Parse(r[2])); authors.IsCore.Add(int.Parse(r[3])); authors.Status.Add(1);
                    }
                    return authors;
                default:
                    return null;
            }
        }

        private int SecType(string code)
        {
            var r = Data.Row("securities", code);
            return r == null ? -1 : int.Parse(r[1]);
        }

        /// <summary>
        /// Whether the code is a security of the function's kind: 1 stocks, 3 indexes, 11 industries,
        /// 32 "index,industry" pairs.
        /// </summary>
        private bool IsKnown(string code, int securityType)
        {
            switch (securityType)
            {
                case 1: return SecType(code) == 101;
                case 3: return SecType(code) == 102;
                case 11: return new[] { 202, 203, 205, 206 }.Contains(SecType(code));
                case 32:
                    var pair = code.Split(',');
                    return pair.Length == 2 && IsKnown(pair[0], 3) && IsKnown(pair[1], 11);
                default: return false;
            }
        }

        /// <summary>
        /// An indicator's value for a code on a date: the security's name for "sname"; for an
        /// "index,industry" pair the member count ("count") or the mean over the stocks in both;
        /// else the data's daily value. Null where there is none.
        /// </summary>
        private object Value(string code, string ename, DateTime date)
        {
            if (ename == "sname")
                return Data.Row("securities", code)?[3];
            var pair = code.Split(',');
            if (pair.Length == 2)
            {
                var both = Data.Members.TryGetValue(pair[0], out var a) && Data.Members.TryGetValue(pair[1], out var b) ? a.Intersect(b).ToList() : new List<string>();
                if (ename == "count")
                    return both.Count == 0 ? (object)null : (double)both.Count;
                var vals = both.Select(s => Value(s, ename, date)).OfType<double>().ToList();
                return vals.Count == 0 ? (object)null : Math.Round(vals.Average(), 4);
            }
            return Data.Values.TryGetValue((code, ename), out var byDate) && byDate.TryGetValue(date, out var v) && v.HasValue ? (object)v.Value : null;
        }

        /// <summary>
        /// The dates of a series: trading days of exchange 302 when 301 is 1, else calendar days,
        /// between 115 and 116, sampled per 304 (1 daily, -1..-5 the last day of each week, month,
        /// quarter, half-year, year, N > 1 every N-th day).
        /// </summary>
        private List<DateTime> SeriesDates(Dictionary<int, string> p)
        {
            var begin = ServerData.ParseDate(p[115]);
            var end = ServerData.ParseDate(p[116]);
            List<DateTime> dates;
            if (p.TryGetValue(301, out var dateType) && dateType == "1")
            {
                string exchange = p.TryGetValue(302, out var ex) && Data.TradingDays.ContainsKey(ex) ? ex : "001001";
                dates = Data.TradingDays[exchange].Where(d => d >= begin && d <= end).ToList();
            }
            else
            {
                dates = new List<DateTime>();
                for (var d = begin; d <= end; d = d.AddDays(1))
                    dates.Add(d);
            }
            int interval = p.TryGetValue(304, out var iv) && int.TryParse(iv, out var n) ? n : 1;
            if (interval > 1)
                return dates.Where((d, i) => i % interval == 0).ToList();
            if (interval < 0)
            {
                Func<DateTime, int> period;
                switch (interval)
                {
                    case -1: period = d => d.AddDays(-(((int)d.DayOfWeek + 6) % 7)).DayOfYear + d.Year * 1000; break;
                    case -2: period = d => d.Year * 100 + d.Month; break;
                    case -3: period = d => d.Year * 100 + (d.Month - 1) / 3; break;
                    case -4: period = d => d.Year * 100 + (d.Month - 1) / 6; break;
                    default: period = d => d.Year; break;
                }
                return dates.GroupBy(period).Select(g => g.Last()).ToList();
            }
            return dates;
        }

        private IndexData IndexValues(PushRequest req)
        {
            var data = new IndexData { Append = 1 };
            var indicator = Data.Table("indicators").FirstOrDefault(r => req.IndexId.Count == 1 && r[0] == req.IndexId[0].ToString() && r[10] == req.Function);
            if (indicator == null || !req.SecCode.Any(c => IsKnown(c, req.SecurityType)))
            {
                data.Code = 1001;
                return data;
            }
            var p = string.IsNullOrEmpty(req.Params) ? new Dictionary<int, string>()
                : JsonConvert.DeserializeObject<Dictionary<int, object>>(req.Params).ToDictionary(k => k.Key, k => Convert.ToString(k.Value));
            List<DateTime> dates;
            if (req.Type == 3)
            {
                dates = SeriesDates(p);
                data.Date.AddRange(dates.Select(ServerData.ToInt));
            }
            else
            {
                // The indicator's date parameter (type 5), else the last trading day of the data.
                var dateParam = indicator[3].Split(',').Select(id => Data.Row("params", id)).FirstOrDefault(r => r != null && r[3] == "5" && p.ContainsKey(int.Parse(r[0])));
                dates = new List<DateTime> { dateParam != null ? ServerData.ParseDate(p[int.Parse(dateParam[0])]) : Data.TradingDays["001001"].Last() };
            }
            bool fillWithPrevious = p.TryGetValue(303, out var fill) && fill == "0";
            string pbType = indicator[7];
            double scale = Math.Pow(10, int.Parse(indicator[8]));
            data.IndexId.Add(req.IndexId[0]);
            foreach (var code in req.SecCode)
            {
                data.SecCode.Add(code);
                var val = new IndexValue();
                if (IsKnown(code, req.SecurityType))
                {
                    object previous = null;
                    foreach (var date in dates)
                    {
                        var v = Value(code, indicator[2], date) ?? (fillWithPrevious ? previous : null);
                        previous = v ?? previous;
                        val.SecCount.Add(1);
                        val.Flag.Add(v == null ? 0 : 1);
                        if (v == null)
                            continue;
                        switch (pbType)
                        {
                            case "string": val.Sa.Add(Convert.ToString(v)); break;
                            case "int32": val.Ia.Add((int)Math.Round((double)v * scale)); break;
                            case "sint32": val.Sia.Add((int)Math.Round((double)v * scale)); break;
                            case "int64": val.La.Add((long)Math.Round((double)v * scale)); break;
                            case "sint64": val.Sla.Add((long)Math.Round((double)v * scale)); break;
                            case "float": val.Fa.Add((float)((double)v * scale)); break;
                            default: val.Da.Add((double)v * scale); break;
                        }
                    }
                }
                data.Val.Add(val);
            }
            return data;
        }
    }
}
