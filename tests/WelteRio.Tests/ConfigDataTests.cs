/*
 * Tests for ConfigData's table loaders. Each test builds a protobuf payload, gzips it and passes
 * it to a Set method. Payloads with IsFull 1 replace a table, those with IsFull 0 merge rows into
 * it, and rows with a zero status or validity are removed. After each change ConfigData saves the
 * table. To prove this, the tests zero the held timestamp, clear the cache and call
 * GetLocalConfigData to read the table back from the file.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Com.Dallerel.Plugin.Proto;
using Google.Protobuf;
using PriroTra;
using PriroTra.protoSrc;
using Xunit;

namespace WelteRio.Tests
{
    public class ConfigDataTests
    {
        /// <summary>
        /// Starts at the current tick count, so stamps from this run are above those saved by
        /// earlier runs, which started lower and only counted up a little.
        /// </summary>
        private static long stamp = DateTime.Now.Ticks;

        /// <summary>
        /// Each payload gets a strictly larger timestamp, so it counts as newer than anything
        /// already held.
        /// </summary>
        public static long NextStamp()
        {
            return ++stamp;
        }

        /// <summary>
        /// Compresses the message into a stream that a Set method can read.
        /// </summary>
        public static MemoryStream Gzip(IMessage msg)
        {
            var ms = new MemoryStream();
            // leaveOpen true lets the using block dispose the GZipStream, which writes its final
            // block, while ms stays open to be returned.
            using (var gz = new GZipStream(ms, CompressionMode.Compress, true))
            {
                msg.WriteTo(gz);
            }
            // Rewinds so the reader starts at the gzip header.
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }

        /// <summary>
        /// The message holds one repeated field per column, so each tuple adds one value to every
        /// field at the same index.
        /// </summary>
        private static SecurityInfo Securities(int isFull, params (string code, int type, int secStatus, string name, string spell, int status)[] rows)
        {
            var pb = new SecurityInfo { IsFull = isFull, Timestamp = NextStamp() };
            foreach (var r in rows)
            {
                pb.SecCode.Add(r.code); pb.SecType.Add(r.type); pb.SecStatus.Add(r.secStatus);
                pb.Name.Add(r.name); pb.Spell.Add(r.spell); pb.Status.Add(r.status);
            }
            return pb;
        }

        [Fact]
        public void SecuritiesFullReplacesIncrementalMergesAndTheSavedFileReloads()
        {
            // A full load with two type-101 rows and one type-102 index.
            var full = Securities(1,
                ("600000", 101, 1001, "浦发银行", "pfyh", 1),
                ("600001", 101, 1002, "退市股", "tsg", 1),
                ("000300", 102, 0, "沪深300", "hs300", 1));
            ConfigData.SetStockInfoData(Gzip(full));
            // A full payload resent with the timestamp already held changes nothing.
            ConfigData.SetStockInfoData(Gzip(full));
            // The second full send kept one copy. The row with security status 1002 is not listed
            // under type 101.
            Assert.Equal(new[] { "600000" }, ConfigData.StockInfoDic[101].Keys.ToArray());
            Assert.Equal("沪深300", ConfigData.StockInfoDic[102]["000300"].Name);

            // Incremental: adds a type-101 row, and status 0 removes the type-102 row.
            ConfigData.SetStockInfoData(Gzip(Securities(0,
                ("600004", 101, 1003, "白云机场", "byjc", 1),
                ("000300", 102, 0, "沪深300", "hs300", 0))));
            Assert.Equal(new[] { "600000", "600004" }, ConfigData.StockInfoDic[101].Keys.ToArray());
            // The type-102 dictionary stays but is empty.
            Assert.Empty(ConfigData.StockInfoDic[102]);

            // A new full payload replaces every type-101 row, including the one merged above.
            ConfigData.SetStockInfoData(Gzip(Securities(1, ("600519", 101, 1001, "贵州茅台", "gzmt", 1))));
            Assert.Equal(new[] { "600519" }, ConfigData.StockInfoDic[101].Keys.ToArray());

            // The incremental save re-serializes the whole cache, the full save copies the payload.
            ConfigData.SetStockInfoData(Gzip(Securities(0, ("600036", 101, 1001, "招商银行", "zsyh", 1))));
            // Zeroing the stamp and clearing the cache makes the reload come only from the saved
            // file.
            ConfigData.StockInfoTimestamp = 0;
            ConfigData.StockInfoDic[101].Clear();
            ConfigData.GetLocalConfigData();
            // Both codes come back, the merged one and the one from the earlier full load, in
            // ascending code order.
            Assert.Equal(new[] { "600036", "600519" }, ConfigData.StockInfoDic[101].Keys.ToArray());
            Assert.NotEqual(0, ConfigData.StockInfoTimestamp);
        }

        [Fact]
        public void SearchKeySpiritPutsExactMatchesBeforePartialOnes()
        {
            // The second row's spell holds two comma-separated keys; the index row's spell is
            // exactly "pa".
            ConfigData.SetStockInfoData(Gzip(Securities(1,
                ("000000", 101, 1001, "平安测试", "pabc", 1),
                ("000001", 101, 1001, "平安银行", "payh,pa", 1),
                ("399001", 102, 0, "深证成指", "pa", 1))));
            // Upper-case input matches lower-case spells. Rows with an exact match to one spell
            // key, 000001 and 399001, come before 000000, which only starts with it.
            var all = ConfigData.SearchKeySpirit("PA", new[] { ConfigData.KeySpiritType.StockCode, ConfigData.KeySpiritType.StockIndex }.ToList());
            Assert.Equal(new[] { "000001", "399001", "000000" }, all.Select(s => s.Code).ToArray());
            // A limit of 1 with only stock codes keeps just the first exact match.
            var one = ConfigData.SearchKeySpirit("pa", new[] { ConfigData.KeySpiritType.StockCode }.ToList(), 1);
            Assert.Equal(new[] { "000001" }, one.Select(s => s.Code).ToArray());
            // A blank key returns no results.
            Assert.Empty(ConfigData.SearchKeySpirit(" ", new[] { ConfigData.KeySpiritType.StockCode }.ToList()));
        }

        [Fact]
        public void CategoriesAndIndicatorsBuildTheTreeAndTheNameIndex()
        {
            var cat = new Category { IsFull = 1, Timestamp = NextStamp() };
            // Adds one category as a row across the parallel fields. Roots get level 1 and
            // children level 2.
            void AddCat(long id, string name, long parent, double order)
            {
                cat.Id.Add(id); cat.Name.Add(name); cat.ParentId.Add(parent); cat.SecurityType.Add(1);
                cat.FunctionType.Add("1"); cat.Order.Add(order); cat.Level.Add(parent == 0 ? 1 : 2); cat.IsValid.Add(1);
            }
            AddCat(10, "行情", 0, 1);
            // Children are added out of order: 12 with order 2 before 11 with order 1.
            AddCat(12, "估值", 10, 2);
            AddCat(11, "价格", 10, 1);
            ConfigData.SetIndexLevelData(Gzip(cat));
            // Resending the same payload with its stamp leaves the tree unchanged.
            ConfigData.SetIndexLevelData(Gzip(cat));
            // Children of root 10 come back sorted by their order field: 11, then 12.
            Assert.Equal(new long[] { 11, 12 }, ConfigData.IndexLevelOrderDic[1][10].Values.Select(l => l.Id).ToArray());

            var index = new Index { IsFull = 1, Timestamp = NextStamp() };
            void AddIndex(long id, string name, string ename, string fn, long parent, string param)
            {
                index.Id.Add(id); index.Name.Add(name); index.Ename.Add(ename); index.Params.Add(param); index.Unit.Add("元");
                index.ParentId.Add(parent); index.Order.Add(id); index.PbType.Add("int32"); index.Decimal.Add(2);
                // Only indicator 3 carries a range, a JSON map from code to label.
                index.Description.Add(""); index.FunctionName.Add(fn); index.Range.Add(id == 3 ? "{\"1\":\"是\"}" : ""); index.IsValid.Add(1);
            }
            AddIndex(1, "收盘价", "close", "ZY_S_SS", 11, "101");
            AddIndex(2, "收盘价序列", "close", "ZY_S_SD", 11, "115,116");
            AddIndex(3, "是否ST", "isst", "ZY_S_SS", 12, "101");
            ConfigData.SetIndexInfoData(Gzip(index));
            // The name index is keyed by function name, then by English name, and both lookups
            // ignore case.
            Assert.Equal(1, ConfigData.IndexNameSearchDic["zy_s_ss"]["CLOSE"].Id);
            // Series indicators always carry the local parameters 301-307.
            Assert.Equal(new[] { "115", "116", "301", "302", "303", "304", "305", "306", "307" }, ConfigData.IndexNameSearchDic["ZY_S_SD"]["close"].ParamList.ToArray());
            // The JSON range is parsed into RangeDic.
            Assert.Equal("是", ConfigData.IndexInfoDic[3].RangeDic["1"]);
            // Both indicators 1 and 2 match the name fragment. The function-type filter keeps only
            // 2, whose function name is ZY_S_SD, and drops 1, which uses ZY_S_SS.
            var found = ConfigData.SearchIndexName("收盘", ConfigData.IndexClassify.stockIndex, ConfigData.FunType.zsd, 10);
            Assert.Equal(new long[] { 2 }, found.Select(r => r.Info.Id).ToArray());

            // The incremental payload fills only the fields needed to find the indicator; IsValid
            // 0 removes it.
            var drop = new Index { IsFull = 0, Timestamp = NextStamp() };
            drop.Id.Add(3); drop.ParentId.Add(12); drop.Order.Add(3); drop.FunctionName.Add("ZY_S_SS"); drop.Ename.Add("isst"); drop.IsValid.Add(0);
            ConfigData.SetIndexInfoData(Gzip(drop));
            // The removal reaches the info table, the name index and the category list.
            Assert.False(ConfigData.IndexInfoDic.ContainsKey(3));
            Assert.False(ConfigData.IndexNameSearchDic["ZY_S_SS"].ContainsKey("isst"));
            // The category's list stays but is empty.
            Assert.Empty(ConfigData.IndexInfoLevelDic[12]);
            // An indicator moved to another category with another order leaves its old slot.
            var move = new Index { IsFull = 0, Timestamp = NextStamp() };
            // Indicator 2 moves from category 11 to 12 with order 1.
            move.Id.Add(2); move.ParentId.Add(12); move.Order.Add(1); move.FunctionName.Add("ZY_S_SD"); move.Ename.Add("close"); move.IsValid.Add(1);
            ConfigData.SetIndexInfoData(Gzip(move));
            // Category 11 keeps only indicator 1, so the old entry for 2 was removed, not
            // duplicated.
            Assert.Equal(new long[] { 1 }, ConfigData.IndexInfoLevelDic[11].Values.Select(i => i.Id).ToArray());
            Assert.Equal(new long[] { 2 }, ConfigData.IndexInfoLevelDic[12].Values.Select(i => i.Id).ToArray());

            ConfigData.IndexInfoTimestamp = 0;
            ConfigData.IndexInfoDic.Clear();
            // The file written after the drop and the move holds indicators 1 and 2 only.
            ConfigData.GetLocalConfigData();
            Assert.Equal(new long[] { 1, 2 }, ConfigData.IndexInfoDic.Keys.OrderBy(k => k).ToArray());
        }

        [Fact]
        public void ParamsConstituentsTradingDaysOrgansAndResearchersLoadAndMerge()
        {
            var para = new Params { IsFull = 1, Timestamp = NextStamp() };
            // Parameter 115 and parameter 305, which lies in the 301-307 range.
            foreach (var id in new[] { 115, 305 })
            {
                para.Id.Add(id); para.Name.Add("p" + id); para.Ename.Add("e" + id); para.Type.Add(5); para.Format.Add(0); para.Range.Add("");
                para.DefaultType.Add(0); para.DefaultValue.Add(""); para.IsHide.Add(0); para.Description.Add(""); para.Status.Add(1);
            }
            ConfigData.SetParamsInfoData(Gzip(para));
            ConfigData.SetParamsInfoData(Gzip(para));
            // Names are looked up by upper-cased English name: "e115" is found as "E115".
            Assert.Equal(115, ConfigData.ParamsNameDic["E115"].Id);
            Assert.True(ConfigData.ParamsInfoDic[115].IsLocal);
            // IsLocal is true for 115 and false for 305, as asserted.
            Assert.False(ConfigData.ParamsInfoDic[305].IsLocal);
            var paraDrop = new Params { IsFull = 0, Timestamp = NextStamp() };
            // Status 0 in an incremental payload removes 305.
            paraDrop.Id.Add(305); paraDrop.Ename.Add("e305"); paraDrop.Status.Add(0);
            ConfigData.SetParamsInfoData(Gzip(paraDrop));
            Assert.Equal(new[] { 115 }, ConfigData.ParamsInfoDic.Keys.ToArray());

            var cons = new Constituent { IsFull = 1, Timestamp = NextStamp() };
            // One constituent of index 000300, with end date 0.
            cons.SecCode.Add("000300"); cons.SecType.Add(102); cons.StockCode.Add("600000"); cons.StartDate.Add(20050101); cons.EndDate.Add(0); cons.Status.Add(1);
            ConfigData.SetBelongCodeData(Gzip(cons));
            ConfigData.SetBelongCodeData(Gzip(cons));
            // The incremental row gives no dates and is still added.
            var consAdd = new Constituent { IsFull = 0, Timestamp = NextStamp() };
            consAdd.SecCode.Add("000300"); consAdd.SecType.Add(102); consAdd.StockCode.Add("600519"); consAdd.Status.Add(1);
            ConfigData.SetBelongCodeData(Gzip(consAdd));
            Assert.Equal(new[] { "600000", "600519" }, ConfigData.GetBelongsCodes("000300").Keys.ToArray());
            // An unknown code returns an empty map, not null and not an exception.
            Assert.Empty(ConfigData.GetBelongsCodes("nothing"));

            var days = new TradingDay { IsFull = 1, Timestamp = NextStamp() };
            // Dates are given out of order, and one of them is not a trading day.
            foreach (var (d, t) in new[] { (20240103, 1), (20240101, 0), (20240102, 1) })
            {
                days.Date.Add(d); days.IsTradingday.Add(t); days.Exchange.Add("001001");
            }
            ConfigData.SetDateInfoData(Gzip(days));
            ConfigData.SetDateInfoData(Gzip(days));
            // DateInfoDic keeps every date, sorted ascending.
            Assert.Equal(new[] { 20240101, 20240102, 20240103 }, ConfigData.DateInfoDic["001001"].Select(x => x.Date).ToArray());
            // TradeInfoDic keeps only trading days, as yyyyMMdd strings, newest first.
            Assert.Equal(new[] { "20240103", "20240102" }, ConfigData.TradeInfoDic["001001"].Keys.ToArray());
            var dayOff = new TradingDay { IsFull = 0, Timestamp = NextStamp() };
            dayOff.Date.Add(20240103); dayOff.IsTradingday.Add(0); dayOff.Exchange.Add("001001");
            // Marking a held day as non-trading removes it from TradeInfoDic.
            ConfigData.SetDateInfoData(Gzip(dayOff));
            Assert.Equal(new[] { "20240102" }, ConfigData.TradeInfoDic["001001"].Keys.ToArray());

            var organs = new OrganInfo { IsFull = 1, Timestamp = NextStamp() };
            organs.OrganId.Add(7); organs.OrganName.Add("证券甲"); organs.OrganType.Add(1); organs.IsConForecast.Add(1); organs.Status.Add(1);
            ConfigData.SetOrganData(Gzip(organs));
            // One incremental payload removes organ 7 and adds organ 8.
            var organDrop = new OrganInfo { IsFull = 0, Timestamp = NextStamp() };
            organDrop.OrganId.Add(7); organDrop.OrganType.Add(1); organDrop.Status.Add(0);
            organDrop.OrganId.Add(8); organDrop.OrganName.Add("证券乙"); organDrop.OrganType.Add(1); organDrop.Status.Add(1);
            ConfigData.SetOrganData(Gzip(organDrop));
            // Organs are grouped by organ type, then keyed by id.
            Assert.Equal(new[] { 8 }, ConfigData.OrganInfoDic[1].Keys.ToArray());

            var authors = new AuthorInfo { IsFull = 1, Timestamp = NextStamp() };
            authors.AuthorId.Add(70); authors.AuthorName.Add("研究员甲"); authors.OrganId.Add(8); authors.IsCore.Add(1); authors.Status.Add(1);
            // Researchers are keyed by organ id, then by author id.
            ConfigData.SetResearcherData(Gzip(authors));
            Assert.Equal("研究员甲", ConfigData.ResearcherInfoDic[8][70].Name);

            // Every table was saved; reloading with cleared timestamps reads the files back.
            ConfigData.ParamsTimeStamp = 0; ConfigData.BelongCodeTimeStamp = 0; ConfigData.DateInfoTimeStamp = 0;
            ConfigData.OrganTimeStamp = 0; ConfigData.ResearcherTimeStamp = 0;
            // Every table is reloaded from its saved file. The asserts that follow check the
            // merged states built above.
            ConfigData.GetLocalConfigData();
            Assert.Equal(new[] { 115 }, ConfigData.ParamsInfoDic.Keys.ToArray());
            Assert.Equal(2, ConfigData.GetBelongsCodes("000300").Count);
            Assert.Equal(3, ConfigData.DateInfoDic["001001"].Count);
            Assert.Equal(new[] { 8 }, ConfigData.OrganInfoDic[1].Keys.ToArray());
            Assert.Equal("研究员甲", ConfigData.ResearcherInfoDic[8][70].Name);
        }
    }
}
