/*
 * Holds process-wide caches of reference data, each decoded from a compressed protobuf payload:
 * the index category tree, index definitions, securities, constituents, trading days, parameters,
 * organisations and researchers. Each streamed dataset has its own ReaderWriterLockSlim and
 * timestamp. Its public Set method takes the write lock and passes the stream to its Analysis
 * method, which applies an update when the payload timestamp is nonzero and differs from the
 * stored one. An update applied through a Set method is then saved to a .data file under
 * Common.GetDataDirPath(). GetLocalConfigData reloads those files at startup while the timestamps
 * are still zero, and the search helpers read the caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Threading;

using Com.Dallerel.Plugin.Proto;
using Newtonsoft.Json;
using Google.Protobuf;
namespace PriroTra.protoSrc
{
    public static class ConfigData
    {
        /// <summary>
        /// Loads each cached file in turn. Each loader takes its own write lock, so the datasets
        /// are read one after another, and a loader whose timestamp is already nonzero skips its
        /// file. Permission data and the private stock groups are not loaded here.
        /// </summary>
        public static void GetLocalConfigData()
        {
            ConfigData.GetLocalIndexLevelData();
            ConfigData.GetLocalIndexInfoData();
            ConfigData.GetLocalStockInfoData();
            ConfigData.GetLocalBelongCodeData();
            ConfigData.GetLocalDateInfoData();
            ConfigData.GetLocalParamsInfoData();
            ConfigData.GetLocalResearcherInfoData();
            ConfigData.GetLocalOrganInfoData();
        }

        /// <summary>
        /// Guards indexLevelDic and indexLevelOrderDic. The loaders hold it for writing across the
        /// whole decode, merge, timestamp update and file save.
        /// </summary>
        private static ReaderWriterLockSlim indexLevelLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Nested as security type, then parent category id, then order, giving the children of
        /// each category node; SearchIndexName starts from parent id 0 under each type.
        /// </summary>
        private static Dictionary<int, Dictionary<long, Dictionary<double, IndexLevel>>> indexLevelOrderDic = new Dictionary<int, Dictionary<long, Dictionary<double, IndexLevel>>>();//key =secuCategory,
        /// <summary>
        /// Every valid category by id, edited in place by the loader rather than through the copy
        /// used for the tree.
        /// </summary>
        private static Dictionary<long, IndexLevel> indexLevelDic = new Dictionary<long, IndexLevel>();
        public static Dictionary<long, IndexLevel> IndexLevelDic
        {
            // The read lock covers only fetching the reference. The caller then uses the live
            // dictionary with no lock held, and it is the same object that the loaders clear and
            // refill; the other getters in this class work the same way.
            get
            {
                indexLevelLock.EnterReadLock();
                try
                {
                    return indexLevelDic;
                }
                finally
                {
                    indexLevelLock.ExitReadLock();
                }
            }
            // Swaps the whole reference under the write lock. It must not be called while that
            // lock is already held, because a ReaderWriterLockSlim created with the default policy
            // throws on recursive entry; the loader writes the field directly instead.
            set
            {
                indexLevelLock.EnterWriteLock();
                try
                {
                    indexLevelDic = value;
                }
                finally
                {
                    indexLevelLock.ExitWriteLock();
                }
            }
        }
        public static Dictionary<int, Dictionary<long, Dictionary<double, IndexLevel>>> IndexLevelOrderDic
        {
            get
            {
                indexLevelLock.EnterReadLock();
                try
                {
                    return indexLevelOrderDic;
                }
                finally
                {
                    indexLevelLock.ExitReadLock();
                }
            }
            // Takes no lock of its own. AnalysisIndexLevelData calls it while holding the write
            // lock, so a caller anywhere else would change the tree with no lock held.
            set
            {
                // Clear runs before the loop, so value must be a different outer dictionary from
                // the live one, or the loop would find it empty. The loader passes its copy, so
                // the refill works.
                indexLevelOrderDic.Clear();
                foreach (var gradeKey in value.Keys)
                {
                    Dictionary<long, Dictionary<double, IndexLevel>> of = new Dictionary<long, Dictionary<double, IndexLevel>>();
                    foreach (var t in value[gradeKey])
                    {
                        // Each order dictionary is rebuilt by inserting its entries in ascending
                        // key order; for example, orders 3, 1, 2 are inserted as 1, 2, 3.
                        var order = t.Value.OrderBy(p => p.Key).ToDictionary(p => p.Key, o => o.Value);
                        of.Add(t.Key, order);
                    }
                    indexLevelOrderDic.Add(gradeKey, of);
                }
            }
        }

       /// <summary>
       /// Zero means nothing has been loaded yet. GetLocalIndexLevelData reads the file only in
       /// that state, and a payload carrying timestamp zero is never applied.
       /// </summary>
       public static long IndexLevelTimestamp { get; set; } = 0;


        /// <summary>
        /// Writes the cache file after an update. A full payload is copied byte for byte, so the
        /// stream must be seekable and still hold the compressed bytes. An incremental payload is
        /// already merged, so every entry of indexLevelDic is written as a full snapshot with the
        /// current timestamp, and the file therefore always loads as a full update.
        /// </summary>
        private static void SaveLocalIndexLevelData(int isFull ,Stream stream)
        {
            if (isFull == 1)
            {
                using (var fileStream = new FileStream(Common.GetDataDirPath() + "\\IndexLevel.data", FileMode.Create, FileAccess.ReadWrite))
                {
                    // Rewinds so the copy starts at the first byte, whatever position the decode
                    // left the stream in.
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.CopyTo(fileStream);
                    fileStream.Flush();
                }
            }
            else
            {
                try
                {
                    // Each entry adds one element to every parallel list, keeping index i aligned
                    // across the lists as the loader reads them.
                    var indexLevelPb = new Category();
                    indexLevelPb.IsFull = 1;
                    indexLevelPb.Timestamp = ConfigData.IndexLevelTimestamp;
                    foreach (var ei in ConfigData.indexLevelDic)
                    {
                        indexLevelPb.Id.Add(ei.Value.Id);
                        indexLevelPb.Name.Add(ei.Value.Name);
                        indexLevelPb.ParentId.Add(ei.Value.ParentId);
                        indexLevelPb.SecurityType.Add(ei.Value.SecurityType);
                        indexLevelPb.FunctionType.Add(ei.Value.FunctionType);
                        indexLevelPb.Order.Add(ei.Value.Order);
                        indexLevelPb.Level.Add(ei.Value.Level);
                        indexLevelPb.IsValid.Add(ei.Value.IsValid);
                    }


                    using (var ms = new MemoryStream())
                    {
                        indexLevelPb.WriteTo(ms);
                        var dataFile = Common.GetDataDirPath() + "\\IndexLevel.data";
                        Common.CompressSerializeToFile(ms, dataFile);
                    }
                }
                catch (Exception ex)
                {
                    // A new StackTrace's frame 0 is this method, so the log line begins with its
                    // name.
                    var frame = new StackTrace();
                    string methodName = frame.GetFrame(0).ToString();
                    GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
                }
            }
        }

        /// <summary>
        /// Holds the write lock across the decode, merge, timestamp update and file save; passing
        /// false makes the loader write the file afterwards.
        /// </summary>
        public static void SetIndexLevelData(Stream stream)
        {

            indexLevelLock.EnterWriteLock();
            try
            {
                AnalysisIndexLevelData(stream, false);
            }
            finally
            {
                indexLevelLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Startup load. The file is read only while the timestamp is zero, so a payload set before
        /// this call is kept and the file is ignored. Passing true stops the loader from saving the
        /// file it has just read.
        /// </summary>
        private static void GetLocalIndexLevelData()
        {
            indexLevelLock.EnterWriteLock();
            try
            {
                if (ConfigData.IndexLevelTimestamp == 0)
                {
                    var dataFile = Common.GetDataDirPath() + "\\IndexLevel.data";
                    if (File.Exists(dataFile))
                    {
                        using (var fileStream = new FileStream(dataFile, FileMode.Open, FileAccess.ReadWrite))
                        {
                            AnalysisIndexLevelData(fileStream, true);
                        }
                    }
                }
            }
            finally
            {
                indexLevelLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Decodes the payload, then updates the id map and the tree. Row fields are parallel lists
        /// indexed by i, and a missing element takes a default of -1 or an empty string. A full
        /// payload keeps only rows with isValid 1, while an incremental one also applies the other
        /// rows as deletions. Any exception is logged and swallowed, leaving whatever changes were
        /// already made.
        /// </summary>
        private static void AnalysisIndexLevelData(Stream stream, bool isFromLocal)
        {
            try
            {
                var uncompressData = Common.DecompressParseFromStream(stream);
                Category indexLevel = Category.Parser.ParseFrom(uncompressData);
                var count = indexLevel.Id.Count;

                // A full payload with a new timestamp clears both maps first, so any category
                // absent from it disappears.
                if (indexLevel.IsFull == 1 && ConfigData.IndexLevelTimestamp != indexLevel.Timestamp && indexLevel.Timestamp != 0)
                {
                    indexLevelOrderDic.Clear();
                    indexLevelDic.Clear();
                }

                // The copy constructor copies only the outer entries. The parent and order
                // dictionaries below are still the live ones, so the edits in the loop change them
                // directly until the setter rebuilds them.
                var tmpLevelDic = new Dictionary<int, Dictionary<long, Dictionary<double, IndexLevel>>>(indexLevelOrderDic);
                if (ConfigData.IndexLevelTimestamp != indexLevel.Timestamp && indexLevel.Timestamp != 0)
                {
                    var isFull = indexLevel.IsFull;
                    for (int i = 0; i < count; i++)
                    {
                        // A missing isValid falls back to -1, which counts as invalid: such a row
                        // is skipped in a full payload and removed in an incremental one.
                        var isValid = indexLevel.IsValid.Count > i ? indexLevel.IsValid[i] : -1;
                        if (isValid != 1 && isFull == 1)
                            continue;
                        var id = indexLevel.Id[i];
                        var name = indexLevel.Name.Count > i ? indexLevel.Name[i] : "";
                        var parentId = indexLevel.ParentId.Count > i ? indexLevel.ParentId[i] : -1;
                        var securityType = indexLevel.SecurityType.Count > i ? indexLevel.SecurityType[i] : -1;
                        var functionType = indexLevel.FunctionType.Count > i ? indexLevel.FunctionType[i] : "";
                        var order = indexLevel.Order.Count > i ? indexLevel.Order[i] : -1;
                        var level = indexLevel.Level.Count > i ? indexLevel.Level[i] : -1;
                        IndexLevel il = new IndexLevel(id, name, parentId, securityType, functionType, order, level, isValid);
                        // Example: an incremental row with id 7, security type 1, parent 0, order
                        // 2 and isValid 0 removes id 7 here and removes slot 2 under
                        // tmpLevelDic[1][0] below.
                        if (isValid == 1)
                        {
                            ConfigData.indexLevelDic[id] = il;
                        }
                        else
                        {
                            ConfigData.indexLevelDic.Remove(id);
                        }

                        // Missing type and parent levels are created only for valid rows, so a
                        // deletion aimed at an unknown type or parent does nothing.
                        if (tmpLevelDic.ContainsKey(securityType))
                        {
                            if (tmpLevelDic[securityType].ContainsKey(parentId))
                            {
                                if (isValid == 1)
                                {
                                    tmpLevelDic[securityType][parentId][order] = il;
                                }
                                else
                                {
                                    tmpLevelDic[securityType][parentId].Remove(order);
                                }
                            }
                            else
                            {
                                if (isValid == 1)
                                {
                                    var newLevelDic = new Dictionary<double, IndexLevel>() { { order, il } };
                                    tmpLevelDic[securityType].Add(parentId, newLevelDic);
                                }
                            }
                        }
                        else
                        {
                            if(isValid == 1)
                            {
                                var newLevelDic = new Dictionary<long, Dictionary<double, IndexLevel>>();
                                var newLevelDic2 = new Dictionary<double, IndexLevel>() { { order, il } };

                                newLevelDic.Add(parentId, newLevelDic2);
                                tmpLevelDic.Add(securityType, newLevelDic);

                            }

                        }
                    }
                    // Assigning through the setter rebuilds the tree in order. This must happen
                    // after the loop and while the write lock is still held.
                    ConfigData.IndexLevelOrderDic = tmpLevelDic;
                    // Stored after the merge, so the same payload sent again fails the timestamp
                    // check and is ignored.
                    ConfigData.IndexLevelTimestamp = indexLevel.Timestamp;
                    if (isFromLocal == false)
                    {
                        // isFull decides whether the raw payload is copied or the merged state
                        // is re-serialized.
                        SaveLocalIndexLevelData(isFull,stream);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                var frame = new StackTrace();
                string methodName = frame.GetFrame(0).ToString();
                GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// The values double as the security type keys of indexLevelOrderDic: SearchIndexName casts
        /// one to int to pick a subtree, and allIndex makes it walk every type instead. The later
        /// members are aliases that share the earlier values.
        /// </summary>
        public enum IndexClassify
        {
            allIndex = 0, //全部指标
            stockIndex = 1, //股票指标
            privateProduct = 2, //私募产品
            indexIndex = 3, //指数指标
            industryIndex = 11, //行业板块指标
            privateTg = 21, //私募通用
            privateIndex = 31, //私募指标
            indexIndustry = 32,//指数行业
            // The names FunctionSelectForm lists as its roots.
            行情 = stockIndex,
            行情_综合 = privateProduct,
            基本面 = indexIndex,
            基本面_盈利 = industryIndex,
            财务报表 = privateTg,
            财务报表_摘要 = privateIndex,
            预期 = indexIndustry

        };
        /// <summary>
        /// How a parameter is entered: ParamsInfo.Format 1 date, 2 text, 3 list; the search box
        /// is the input of local code parameters.
        /// </summary>
        public enum ParamsFormat
        {
            Date = 1,
            Text = 2,
            Combo = 3,
            SearchTextBox = 4
        }
        /// <summary>
        /// ParamsInfo.DefaultType of a parameter without a default.
        /// </summary>
        public enum ParamsDefaultType
        {
            Normal = 0
        }
        /// <summary>
        /// Filter used by GetLevelName: zsd keeps only functions listed in Common.TimeFnc, zss
        /// keeps only those in Common.SectionFnc, and all keeps every name match.
        /// </summary>
        public enum FunType
        {
            all = 1,
            zss = 2, //指数属性
            zsd = 3//指数动态
        }


        /// <summary>
        /// Guards the three index-definition maps. GetLevelName also takes it for reading while
        /// indexLevelLock is held.
        /// </summary>
        private static ReaderWriterLockSlim indexInfoLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Both key levels compare case-insensitively, and the loader writes to this map directly
        /// rather than through a copy.
        /// </summary>
        private static Dictionary<string, Dictionary<string, IndexInfo>> indexNameSearchDic = new Dictionary<string, Dictionary<string, IndexInfo>>(StringComparer.OrdinalIgnoreCase);//key=fcuntionName,key2indexName
        private static Dictionary<long, IndexInfo> indexInfoDic = new Dictionary<long, IndexInfo>();
        /// <summary>
        /// Index definitions grouped by parent category id, then by order. GetLevelName reads the
        /// definitions of a leaf category from here.
        /// </summary>
        private static Dictionary<long, Dictionary<double, IndexInfo>> indexInfoLevelDic = new Dictionary<long, Dictionary<double, IndexInfo>>();

        public static Dictionary<string, Dictionary<string, IndexInfo>> IndexNameSearchDic
        {
            get
            {
                indexInfoLock.EnterReadLock();
                try
                {
                    return indexNameSearchDic;
                }
                finally
                {
                    indexInfoLock.ExitReadLock();
                }
            }
        }


        public static Dictionary<long, IndexInfo> IndexInfoDic
        {
            get
            {
                indexInfoLock.EnterReadLock();
                try
                {
                    return indexInfoDic;
                }
                finally
                {
                    indexInfoLock.ExitReadLock();
                }
            }
        }


        /// <summary>
        /// key-parid,值 -ordI
        /// </summary>
        public static Dictionary<long, Dictionary<double, IndexInfo>> IndexInfoLevelDic
        {
            get
            {
                indexInfoLock.EnterReadLock();
                try
                {
                    return indexInfoLevelDic;
                }
                finally
                {
                    indexInfoLock.ExitReadLock();
                }
            }
            // Follows the same rules as the IndexLevelOrderDic setter: it takes no lock of its
            // own, is called under the write lock, and value must not be the live dictionary,
            // because Clear runs first.
            set
            {
                indexInfoLevelDic.Clear();
                foreach (var t in value)
                {
                    var order = t.Value.OrderBy(p => p.Key).ToDictionary(p => p.Key, o => o.Value);
                    indexInfoLevelDic.Add(t.Key, order);
                }

            }
        }
        public static long IndexInfoTimestamp { get; set; } = 0;

        /// <summary>
        /// Parameter ids that the loader appends to every definition whose function is in
        /// Common.TimeFnc. The list is public and mutable, so a change to it affects later loads.
        /// </summary>
        public static List<int> LocalParamIdList = new List<int>() { 301, 302, 303, 304, 305, 306, 307 };//本地指标

        /// <summary>
        /// Follows the same two paths as the other savers: a full payload is copied raw, and an
        /// incremental one is written as a full snapshot of indexInfoDic with every IsValid set to
        /// 1.
        /// </summary>
        private static void SaveLocalIndexInfoData(int isFull, Stream stream)
        {
            if (isFull == 1)
            {
                using (var fileStream = new FileStream(Common.GetDataDirPath() + "\\IndexInfo.data", FileMode.Create, FileAccess.ReadWrite))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.CopyTo(fileStream);
                    fileStream.Flush();
                }
            }
            else
            {
                try
                {
                    var indexInfoPb = new Index();
                    indexInfoPb.IsFull = 1;
                    indexInfoPb.Timestamp = ConfigData.IndexInfoTimestamp;
                    foreach (var ei in ConfigData.indexInfoDic)
                    {
                        var indexInfo = ei.Value;
                        var id = indexInfo.Id;
                        indexInfoPb.Id.Add(indexInfo.Id);
                        indexInfoPb.ParentId.Add(indexInfo.ParentId);
                        indexInfoPb.Unit.Add(indexInfo.Unit);
                        indexInfoPb.Order.Add(indexInfo.Order);
                        indexInfoPb.PbType.Add(indexInfo.PbType);
                        indexInfoPb.Decimal.Add(indexInfo.Decimal);
                        indexInfoPb.Name.Add(indexInfo.Name);
                        indexInfoPb.Ename.Add(indexInfo.Ename);
                        var paramslist = indexInfo.ParamList;
                        string param = "";
                        // Joins the parameters with commas. For example, 301 and 302 give
                        // "301,302,", and the trailing comma is then dropped to leave "301,302".
                        foreach (var p in paramslist)
                        {
                            param = param + p + ",";
                        }
                        // Any non-empty list passes this test, since even one id such as "5," is
                        // two characters long; an empty list leaves the empty string.
                        if (param.Length > 1)
                        {
                            param = param.Remove(param.Length - 1, 1);
                        }

                        indexInfoPb.Params.Add(param);
                        indexInfoPb.Description.Add(indexInfo.Description);
                        indexInfoPb.FunctionName.Add(indexInfo.FunctionName);
                        string range = "";
                        // An empty RangeDic is written as an empty string, which the loader treats
                        // as having no range.
                        if (indexInfo.RangeDic.Count > 0)
                        {
                            range = JsonConvert.SerializeObject(indexInfo.RangeDic);
                        }
                        indexInfoPb.Range.Add(range);
                        indexInfoPb.IsValid.Add(1);
                    }


                    using (var ms = new MemoryStream())
                    {
                        indexInfoPb.WriteTo(ms);
                        var dataFile = Common.GetDataDirPath() + "\\IndexInfo.data";
                        Common.CompressSerializeToFile(ms, dataFile);
                    }
                }
                catch (Exception ex)
                {
                    var frame = new StackTrace();
                    string methodName = frame.GetFrame(0).ToString();
                    GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
                }
            }

        }
        /// <summary>
        /// Holds the write lock across the decode, the merge of all three maps and the file save.
        /// </summary>
        public static void SetIndexInfoData(Stream stream)
        {

            indexInfoLock.EnterWriteLock();
            try
            {


                AnalysisIndexInfoData(stream, false);


            }
            finally
            {
                indexInfoLock.ExitWriteLock();
            }
        }
        /// <summary>
        /// Startup load, done only while IndexInfoTimestamp is zero; passing true skips the
        /// re-save.
        /// </summary>
        private static void GetLocalIndexInfoData()
        {
            indexInfoLock.EnterWriteLock();
            try
            {
                if (ConfigData.IndexInfoTimestamp == 0)
                {
                    var dataFile = Common.GetDataDirPath() + "\\IndexInfo.data";
                    if (File.Exists(dataFile))
                    {
                        using (var fileStream = new FileStream(dataFile, FileMode.Open, FileAccess.ReadWrite))
                        {
                            AnalysisIndexInfoData(fileStream, true);
                        }
                    }
                }
            }
            finally
            {
                indexInfoLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Uses the same decode and merge pattern as the category loader, but keeps three maps in
        /// step: by id, by function name and Ename for name search, and by parent and order for the
        /// tree. Here a missing isValid defaults to 0 and a missing Decimal to 1.
        /// </summary>
        private static void AnalysisIndexInfoData(Stream stream, bool isFromLocal)
        {
            try
            {
                var uncompressData = Common.DecompressParseFromStream(stream);
                Index indexInfo = Index.Parser.ParseFrom(uncompressData);
                // As in the other loaders, a full payload clears the cache only when it passes this
                // timestamp check. An ignored payload therefore leaves the cache untouched.
                if (ConfigData.IndexInfoTimestamp != indexInfo.Timestamp && indexInfo.Timestamp != 0)
                {

                    if (indexInfo.IsFull == 1)
                    {
                        indexNameSearchDic.Clear();
                        indexInfoDic.Clear();
                        indexInfoLevelDic.Clear();
                    }
                    // Copies only the outer level, as in the category loader. Tree edits go to
                    // tmpLevelDic and are sorted when it is assigned, while the id and name maps
                    // are edited in place.
                    var tmpLevelDic = new Dictionary<long, Dictionary<double, IndexInfo>>(indexInfoLevelDic);
                    var count = indexInfo.Id.Count;
                    var updateType = indexInfo.IsFull;
                    for (int i = 0; i < count; i++)
                    {
                        var id = indexInfo.Id[i];
                        var isValid = indexInfo.IsValid.Count > i ? indexInfo.IsValid[i] : 0;
                        if (isValid != 1 && updateType == 1)
                            continue;
                        var name = indexInfo.Name.Count > i ? indexInfo.Name[i] : "";
                        var enumerate = indexInfo.Ename.Count > i ? indexInfo.Ename[i] : "";
                        var param = indexInfo.Params.Count > i ? indexInfo.Params[i] : "";
                        var unit = indexInfo.Unit.Count > i ? indexInfo.Unit[i] : "";
                        var parentId = indexInfo.ParentId.Count > i ? indexInfo.ParentId[i] : -1;
                        var order = indexInfo.Order.Count > i ? indexInfo.Order[i] : -1;
                        var pbType = indexInfo.PbType.Count > i ? indexInfo.PbType[i] : "";
                        var Decimal = indexInfo.Decimal.Count > i ? indexInfo.Decimal[i] : 1;
                        var description = indexInfo.Description.Count > i ? indexInfo.Description[i] : "";
                        var functionName = indexInfo.FunctionName.Count > i ? indexInfo.FunctionName[i] : "";

                        // The check is a substring test on the whole params string. Example: a
                        // time function with params "1,301" ends as
                        // "1,301,302,303,304,305,306,307". With empty params the result starts
                        // with a comma, and the split filter below drops the resulting blank
                        // piece.
                        if (Common.TimeFnc.Contains(functionName))
                        {
                            foreach (var timeParamId in ConfigData.LocalParamIdList)
                            {
                                var ttpid = timeParamId.ToString();
                                if (!param.Contains(ttpid))
                                {
                                    param = param + "," + ttpid;
                                }
                            }
                        }

                        // Blank pieces are dropped, so empty params give an empty list.
                        var paramList = new List<string>();
                        foreach (var p in param.Split(',').ToList())
                        {
                            if (!string.IsNullOrWhiteSpace(p))
                            {
                                paramList.Add(p);
                            }
                        }


                        var range = indexInfo.Range.Count > i ? indexInfo.Range[i] : "";
                        IndexInfo standarInxinfo = new IndexInfo(id, name, enumerate, paramList, unit, parentId, order, isValid, pbType, Decimal, description, functionName);
                        if (!string.IsNullOrWhiteSpace(range))
                        {
                            // A malformed range drops only this row's value names.
                            try
                            {
                                standarInxinfo.RangeDic = JsonConvert.DeserializeObject<Dictionary<String, Object>>(range);
                            }
                            catch (JsonException ex)
                            {
                                GGLogger.AddMsg("AnalysisIndexInfoData range of " + id + ": " + ex.Message, "Error");
                            }
                        }
                        // -1001 is a sentinel meaning the id is new or its parent and order are
                        // unchanged. Any other value is the order the id previously had, so its old
                        // slot under its old parent can be removed. For example, if the order moves
                        // from 3 to 5, key 3 is dropped and key 5 is set.
                        double oldOrder = -1001;
                        long oldParentId = parentId;
                        // Only an existing id whose order or parent has changed records its old
                        // slot. This must be read before indexInfoDic is overwritten below.
                        if (indexInfoDic.ContainsKey(id))
                        {
                            if (indexInfoDic[id].Order != order || indexInfoDic[id].ParentId != parentId)
                            {
                                oldOrder = indexInfoDic[id].Order;
                                oldParentId = indexInfoDic[id].ParentId;
                            }

                        }

                        if (isValid != 1)
                        {
                            indexInfoDic.Remove(id);
                        }
                        else
                        {
                            indexInfoDic[id] = standarInxinfo;
                        }
                        // In a full payload every row that reaches this point is valid, so the
                        // else branch stores it. In an incremental payload an invalid row is
                        // removed from its function group by Ename.
                        if (indexNameSearchDic.ContainsKey(functionName))
                        {
                            if (isValid != 1 && updateType == 0)
                            {
                                indexNameSearchDic[functionName].Remove(enumerate);
                            }
                            else
                            {
                                indexNameSearchDic[functionName][enumerate] = standarInxinfo;
                            }

                        }
                        else
                        {
                            // A missing function group is created only for a valid row.
                            if (isValid == 1)
                            {
                                Dictionary<string, IndexInfo> nsdic = new Dictionary<string, IndexInfo>(StringComparer.OrdinalIgnoreCase) { { enumerate, standarInxinfo } };
                                indexNameSearchDic.Add(functionName, nsdic);
                            }
                        }

                        // The stale slot is looked up under the old parent id, and dropped only while
                        // it still holds this id. The children of each parent are re-sorted when the
                        // tree is assigned below.
                        if (oldOrder != -1001 && tmpLevelDic.ContainsKey(oldParentId)
                            && tmpLevelDic[oldParentId].TryGetValue(oldOrder, out IndexInfo stale) && stale.Id == id)
                        {
                            tmpLevelDic[oldParentId].Remove(oldOrder);
                        }
                        // Example: an incremental row with parent 40, order 3 and isValid 0
                        // removes slot 3 under parent 40, while a valid row replaces whatever held
                        // that slot.
                        if (tmpLevelDic.ContainsKey(parentId))
                        {
                            if (isValid != 1 && updateType == 0)
                                tmpLevelDic[parentId].Remove(order);
                            else
                            {
                                tmpLevelDic[parentId][order] = standarInxinfo;
                            }
                        }
                        else
                        {
                            if (isValid == 1)
                            {
                                Dictionary<double, IndexInfo> dic = new Dictionary<double, IndexInfo>() { { order, standarInxinfo } };
                                tmpLevelDic.Add(parentId, dic);
                            }
                        }

                    }

                    // Rebuilds the live tree from the copy, inserting each parent's definitions in
                    // ascending order.
                    ConfigData.IndexInfoLevelDic = tmpLevelDic;
                    ConfigData.IndexInfoTimestamp = indexInfo.Timestamp;
                    if (isFromLocal == false)
                    {
                        GGLogger.AddMsg("AnalysisIndexInfoData:" + stream.Length.ToString()+" "+ConfigData.IndexInfoTimestamp+" "+updateType, "info");
                        SaveLocalIndexInfoData(updateType, stream);
                    }

                }
                return;
            }
            catch (Exception ex)
            {
                var frame = new StackTrace();
                string methodName = frame.GetFrame(0).ToString();
                GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
            }
        }


        /// <summary>
        /// Guards stockInfoDic; SearchKeySpirit and GetStockInfo hold the read lock for their whole
        /// scan.
        /// </summary>
        private static ReaderWriterLockSlim stockInfoLock = new ReaderWriterLockSlim();
        /// <summary>
        /// int-类型
        /// string-代码
        /// StockCodeInfo-对象
        /// </summary>
        private static Dictionary<int, Dictionary<string, StockCodeInfo>> stockInfoDic = new Dictionary<int, Dictionary<string, StockCodeInfo>>();
        public static Dictionary<int, Dictionary<string, StockCodeInfo>> StockInfoDic
        {
            get
            {
                stockInfoLock.EnterReadLock();
                try
                {
                    return stockInfoDic;
                }
                finally
                {
                    stockInfoLock.ExitReadLock();
                }
            }
            // Takes no lock of its own and clears first, so it is called under the write lock with
            // a separate dictionary. It refills each type's group sorted by code.
            set
            {
                stockInfoDic.Clear();
                foreach (var t in value)
                {
                    var order = t.Value.OrderBy(p => p.Key).ToDictionary(p => p.Key, o => o.Value);
                    stockInfoDic.Add(t.Key, order);
                }

            }
        }
        public static long StockInfoTimestamp { get; set; } = 0;
        /// <summary>
        /// The values are the secType keys of stockInfoDic. The loader treats StockCode specially,
        /// and callers pass a list of these to choose which groups SearchKeySpirit scans.
        /// </summary>
        public enum KeySpiritType
        {
            StockCode = 101,
            StockIndex = 102,
            IndustrySw1 = 202,
            IndextrySw2 = 203,
            Gics1 = 205,
            Gics2 = 206,
            FundCode = 301,
        }
        /// <summary>
        /// 股票代码搜索，需要股票代码信息全
        /// </summary>
        public static List<StockCodeInfo> SearchKeySpirit(string str, List<KeySpiritType> typeList, int num = 20)
        {
            // Returns exact matches first, then partial ones, comparing lowercased code, name and
            // spelling. num counts down as matches are added and the method returns when it
            // reaches zero, so a num of zero or less never reaches zero and every match comes
            // back.
            List<StockCodeInfo> resReturn = new List<StockCodeInfo>();
            List<StockCodeInfo> resCode = new List<StockCodeInfo>();
            if (string.IsNullOrWhiteSpace(str))//null，直接退出
            {
                return resReturn;
            }
            str = str.ToLower();
            stockInfoLock.EnterReadLock();
            try
            {
                // Groups are scanned in the order of typeList, so earlier types fill the limit
                // first.
                foreach (var ttype in typeList)
                {
                    if (stockInfoDic.ContainsKey((int)ttype))
                    {

                        foreach (var code in stockInfoDic[(int)ttype])
                        {
                            var tCode = code.Value.Code.ToLower();
                            var tName = code.Value.Name.ToLower();
                            var tEname = code.Value.Spell.ToLower();
                            // The spelling field can hold several comma-separated spellings, and
                            // an exact match on any one of them counts.
                            if (tCode == str || tName == str || tEname.Split(',').Contains(str))//精确匹配
                            {
                                resReturn.Add(code.Value);
                                num--;
                                if (num == 0)
                                {
                                    resReturn.AddRange(resCode);
                                    return resReturn;
                                }
                            }
                        }
                    }
                }

                // The partial pass scans the same groups again and skips objects already found.
                // Each List.Contains check is linear in the number of results so far.
                foreach (var ttype in typeList)
                {
                    if (stockInfoDic.ContainsKey((int)ttype))
                    {

                        foreach (var code in stockInfoDic[(int)ttype])
                        {
                            var tCode = code.Value.Code.ToLower();
                            var tName = code.Value.Name.ToLower();
                            var tEname = code.Value.Spell.ToLower();
                            // && binds tighter than ||, so the comma test limits only the spelling
                            // match; the code and name substring tests apply to any input.
                            if (tCode.Contains(str) || tName.Contains(str) || tEname.Contains(str) && !str.Contains(','))//不支持多代码查询
                            {
                                if (!resCode.Contains(code.Value) && !resReturn.Contains(code.Value))
                                {
                                    num--;
                                    resCode.Add(code.Value);
                                    if (num == 0)
                                    {
                                        resReturn.AddRange(resCode);
                                        return resReturn;
                                    }
                                }
                            }

                        }
                    }
                }
                resReturn.AddRange(resCode);
            }
            finally
            {
                stockInfoLock.ExitReadLock();
            }


            return resReturn;
        }


        /// <summary>
        /// Looks only in the StockCode group and matches the code exactly, case included. Returns
        /// null when the group or the code is absent.
        /// </summary>
        public static StockCodeInfo GetStockInfo(string code)
        {
            StockCodeInfo res = null;
            Dictionary<string,StockCodeInfo> dic =null;
            stockInfoLock.EnterReadLock();
            try
            {
                stockInfoDic.TryGetValue((int)KeySpiritType.StockCode, out dic);
                if(dic!=null)
                {
                    dic.TryGetValue(code, out res);
                }
            }
            finally
            {
                stockInfoLock.ExitReadLock();
            }

            return res;
        }

        /// <summary>
        /// The snapshot path writes every stored security with Status 1 and its own SecStatus, so
        /// stock rows still pass the loader's status filter when the file is reloaded.
        /// </summary>
        private static void SaveStockInfoData(int isFull, Stream stream)
        {
            if (isFull == 1)
            {
                using (var fileStream = new FileStream(Common.GetDataDirPath() + "\\StockInfo.data", FileMode.Create, FileAccess.ReadWrite))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.CopyTo(fileStream);
                    fileStream.Flush();
                }
            }
            else
            {
                try
                {
                    var securityCodePb = new SecurityInfo();
                    securityCodePb.IsFull = 1;
                    securityCodePb.Timestamp = StockInfoTimestamp;
                    foreach (var ei in ConfigData.stockInfoDic)
                    {
                        foreach (var ej in ei.Value)
                        {
                            securityCodePb.SecCode.Add(ej.Value.Code);
                            securityCodePb.SecType.Add(ej.Value.Type);
                            securityCodePb.SecStatus.Add(ej.Value.Status);
                            securityCodePb.Name.Add(ej.Value.Name);
                            securityCodePb.Spell.Add(ej.Value.Spell);
                            securityCodePb.Status.Add(1);

                        }

                    }

                    using (var ms = new MemoryStream())
                    {
                        securityCodePb.WriteTo(ms);
                        var dataFile = Common.GetDataDirPath() + "\\StockInfo.data";
                        Common.CompressSerializeToFile(ms, dataFile);
                    }
                }
                catch (Exception ex)
                {
                    var frame = new StackTrace();
                    string methodName = frame.GetFrame(0).ToString();
                    GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
                }
            }
        }

        /// <summary>
        /// Startup load, done only while StockInfoTimestamp is zero.
        /// </summary>
        private static void GetLocalStockInfoData()
        {
            stockInfoLock.EnterWriteLock();
            try
            {
                if (ConfigData.StockInfoTimestamp == 0)
                {
                    var dataFile = Common.GetDataDirPath() + "\\StockInfo.data";
                    if (File.Exists(dataFile))
                    {
                        using (var fileStream = new FileStream(dataFile, FileMode.Open, FileAccess.ReadWrite))
                        {
                            AnalysisStockInfoData(fileStream, true);

                        }
                    }
                }
            }
            finally
            {
                stockInfoLock.ExitWriteLock();
            }
        }
        /// <summary>
        /// Holds the write lock across the decode, merge and save; passing false makes the loader
        /// write the file.
        /// </summary>
        public static void SetStockInfoData(Stream stream)
        {
            stockInfoLock.EnterWriteLock();
            try
            {
                AnalysisStockInfoData(stream, false);
            }
            finally
            {
                stockInfoLock.ExitWriteLock();
            }
        }
        /// <summary>
        /// Keys securities by secType, then code. A row is shown when its Status is 1, and a
        /// StockCode row also needs SecStatus 1001 or 1003. Example: a StockCode row with Status 1
        /// and SecStatus 1001 is stored, while the same row with any other SecStatus is skipped in
        /// a full payload and removed in an incremental one.
        /// </summary>
        private static void AnalysisStockInfoData(Stream stream, bool isFromLocal)
        {
            try
            {
                var uncompressData = Common.DecompressParseFromStream(stream);
                SecurityInfo securityInfo = SecurityInfo.Parser.ParseFrom(uncompressData);
                var count = securityInfo.SecCode.Count;
                var updateType = securityInfo.IsFull;
                if (updateType == 1 && StockInfoTimestamp != securityInfo.Timestamp && securityInfo.Timestamp != 0)
                {
                    stockInfoDic.Clear();
                }
                // Copies only the outer level, so the per-type code dictionaries edited below are
                // the live ones until the setter rebuilds them.
                var tmpDic = new Dictionary<int, Dictionary<string, StockCodeInfo>>(ConfigData.stockInfoDic);
                if (StockInfoTimestamp != securityInfo.Timestamp && securityInfo.Timestamp != 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        var state = securityInfo.Status.Count > i ? securityInfo.Status[i] : -1;//状态
                        var secState = securityInfo.SecStatus.Count > i ? securityInfo.SecStatus[i] : -1;//退市，上市，暂停
                        var secType = securityInfo.SecType.Count > i ? securityInfo.SecType[i] : -1;
                        bool isShow = false;
                        if (secType == (int)KeySpiritType.StockCode)
                        {
                            isShow = state == 1 && (secState == 1001 || secState == 1003);//退市后不要显示，股票，挂牌或者暂停的
                        }
                        else
                        {
                            isShow = state == 1;
                        }
                        if (isShow == false && updateType == 1)
                            continue;
                        var code = securityInfo.SecCode[i];
                        var name = securityInfo.Name.Count > i ? securityInfo.Name[i] : "";
                        var spell = securityInfo.Spell.Count > i ? securityInfo.Spell[i] : "";

                        StockCodeInfo secInfo = new StockCodeInfo(code, secType, secState, name, spell);
                        if (tmpDic.ContainsKey(secType))
                        {
                            if (isShow)
                            {
                                tmpDic[secType][code] = secInfo;

                            }
                            else
                            {
                                tmpDic[secType].Remove(code);
                            }
                        }
                        else
                        {
                            if (isShow)
                            {
                                Dictionary<string, StockCodeInfo> tDic = new Dictionary<string, StockCodeInfo>() { { code, secInfo } };
                                tmpDic.Add(secType, tDic);
                            }
                        }
                    }
                    ConfigData.StockInfoTimestamp = securityInfo.Timestamp;
                    // The setter sorts each group's codes. It runs under the write lock held by
                    // the caller of this method.
                    ConfigData.StockInfoDic = tmpDic;
                    if (isFromLocal == false)
                    {
                        SaveStockInfoData(updateType, stream);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                var frame = new StackTrace();
                string methodName = frame.GetFrame(0).ToString();
                GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
            }
        }




        /// <summary>
        /// Guards belongCodeDic for the loader and for GetBelongsCodes.
        /// </summary>
        private static ReaderWriterLockSlim belongCodeLock = new ReaderWriterLockSlim();
        /// <summary>
        /// key1-指数代码,key-2个股代代码
        /// </summary>
        private static Dictionary<string, Dictionary<string, CodeInfo>> belongCodeDic = new Dictionary<string, Dictionary<string, CodeInfo>>();
        public static Dictionary<string, Dictionary<string, CodeInfo>> BelongCodeDic
        {
            get
            {
                belongCodeLock.EnterReadLock();
                try
                {
                    return belongCodeDic;
                }
                finally
                {
                    belongCodeLock.ExitReadLock();
                }
            }
            // Takes no lock and clears first; each group is refilled sorted by stock code from a
            // separate dictionary.
            set
            {
                belongCodeDic.Clear();
                foreach (var t in value)
                {
                    var order = t.Value.OrderBy(p => p.Key).ToDictionary(p => p.Key, o => o.Value);
                    belongCodeDic.Add(t.Key, order);
                }

            }
        }
        public static long BelongCodeTimeStamp { get; set; } = 0;
        /// <summary>
        /// Returns the live inner dictionary for a constituent code, keyed by stock code, or a new
        /// empty dictionary when the code is unknown. The caller reads the live one after the lock
        /// has been released.
        /// </summary>
        public static Dictionary<string, CodeInfo> GetBelongsCodes(string secCode)
        {
            belongCodeLock.EnterReadLock();
            try
            {
                if (belongCodeDic.ContainsKey(secCode))
                {
                    return belongCodeDic[secCode];
                }

            }
            finally
            {
                belongCodeLock.ExitReadLock();

            }

            return new Dictionary<string, CodeInfo>();
        }

        /// <summary>
        /// The snapshot path writes each entry's own Status, and the loader's rules leave only
        /// status 1 entries in the map.
        /// </summary>
        private static void SaveBelongCodeData(int isFull, Stream stream)
        {
            if (isFull == 1)
            {
                using (var fileStream = new FileStream(Common.GetDataDirPath() + "\\BelongCode.data", FileMode.Create, FileAccess.ReadWrite))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.CopyTo(fileStream);
                    fileStream.Flush();
                }
            }
            else
            {
                try
                {
                    var belongCodePb = new Constituent();
                    belongCodePb.IsFull = 1;
                    belongCodePb.Timestamp = BelongCodeTimeStamp;
                    foreach (var ei in ConfigData.belongCodeDic)
                    {
                        foreach (var ej in ei.Value)
                        {
                            belongCodePb.SecCode.Add(ej.Value.BkCode);
                            belongCodePb.SecType.Add(ej.Value.Type);
                            belongCodePb.Status.Add(ej.Value.Status);
                            belongCodePb.EndDate.Add(ej.Value.EndDate);
                            belongCodePb.StartDate.Add(ej.Value.StartDate);
                            belongCodePb.StockCode.Add(ej.Value.Code);
                        }

                    }

                    using (var ms = new MemoryStream())
                    {
                        belongCodePb.WriteTo(ms);
                        var dataFile = Common.GetDataDirPath() + "\\BelongCode.data";
                        Common.CompressSerializeToFile(ms, dataFile);
                    }
                }
                catch (Exception ex)
                {
                    var frame = new StackTrace();
                    string methodName = frame.GetFrame(0).ToString();
                    GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
                }
            }
        }

        private static void GetLocalBelongCodeData()
        {
            belongCodeLock.EnterWriteLock();
            try
            {
                if (ConfigData.BelongCodeTimeStamp == 0)
                {
                    var dataFile = Common.GetDataDirPath() + "\\BelongCode.data";
                    if (File.Exists(dataFile))
                    {
                        using (var fileStream = new FileStream(dataFile, FileMode.Open, FileAccess.ReadWrite))
                        {
                            AnalysisBelongCodeData(fileStream, true);

                        }
                    }
                }
            }
            finally
            {
                belongCodeLock.ExitWriteLock();
            }

        }
        public static void SetBelongCodeData(Stream stream)
        {
            belongCodeLock.EnterWriteLock();
            try
            {
                AnalysisBelongCodeData(stream, false);
            }
            finally
            {
                belongCodeLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Keys rows by SecCode, which is stored as BkCode, then by StockCode. Status defaults to 1
        /// here, so a row with no status counts as active. A full payload keeps only status 1 rows,
        /// while in an incremental one a pair whose status is not 1 is removed and every other row
        /// is stored.
        /// </summary>
        private static void AnalysisBelongCodeData(Stream stream, bool isFromLocal)
        {
            try
            {
                var uncompressData = Common.DecompressParseFromStream(stream);
                Constituent belongCode = Constituent.Parser.ParseFrom(uncompressData);
                var count = belongCode.SecCode.Count;
                var isFull = belongCode.IsFull;
                if (isFull == 1 && BelongCodeTimeStamp != belongCode.Timestamp && belongCode.Timestamp != 0)
                {
                    belongCodeDic.Clear();
                }
                var tmpDic = new Dictionary<string, Dictionary<string, CodeInfo>>(ConfigData.belongCodeDic);
                if (BelongCodeTimeStamp != belongCode.Timestamp && belongCode.Timestamp != 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        var status = belongCode.Status.Count > i ? belongCode.Status[i] : 1;//状态
                        if (status != 1 && isFull == 1)
                            continue;
                        var code = belongCode.SecCode[i];
                        var type = belongCode.SecType.Count > i ? belongCode.SecType[i] : -1;
                        var stockCode = belongCode.StockCode.Count > i ? belongCode.StockCode[i] : "";
                        var startDate = belongCode.StartDate.Count > i ? belongCode.StartDate[i] : -1;
                        var endDate = belongCode.EndDate.Count > i ? belongCode.EndDate[i] : -1;
                        CodeInfo codeInfo = new CodeInfo(stockCode, type, code, startDate, endDate, status);
                        // Example: an incremental row with SecCode "A", StockCode "B" and status 0
                        // removes B from A's group; with status 1 it stores or replaces B.
                        if (tmpDic.ContainsKey(code))
                        {
                            if (status != 1 && isFull == 0)
                            {
                                tmpDic[code].Remove(stockCode);
                            }
                            else
                            {
                                tmpDic[code][stockCode] = codeInfo;
                            }
                        }
                        else
                        {
                            // A new code group is created only for an active row, so a removal
                            // aimed at an unknown code does nothing.
                            if (status == 1)
                            {
                                Dictionary<string, CodeInfo> tDic = new Dictionary<string, CodeInfo>() { { stockCode, codeInfo } };
                                tmpDic.Add(code, tDic);
                            }
                        }
                    }
                    ConfigData.BelongCodeTimeStamp = belongCode.Timestamp;
                    ConfigData.BelongCodeDic = tmpDic;
                    if (isFromLocal == false)
                        SaveBelongCodeData(belongCode.IsFull, stream);
                }
                return;
            }
            catch (Exception ex)
            {
                var frame = new StackTrace();
                string methodName = frame.GetFrame(0).ToString();
                GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
            }
        }


        /// <summary>
        /// Every date row per exchange, trading or not, sorted by date when assigned through
        /// DateInfoDic.
        /// </summary>
        private static Dictionary<string, List<DateInfo>> dateInfoDic = new Dictionary<string, List<DateInfo>>();
        /// <summary>
        /// 交易所，myDate-交易日
        /// </summary>
        private static Dictionary<string, Dictionary<string, DateInfo>> tradeInfoDic = new Dictionary<string, Dictionary<string, DateInfo>>();
        /// <summary>
        /// Guards both date maps for the loader and the getters.
        /// </summary>
        private static ReaderWriterLockSlim dateInfoLock = new ReaderWriterLockSlim();

        public static Dictionary<string, Dictionary<string, DateInfo>> TradeInfoDic
        {
            get
            {
                dateInfoLock.EnterReadLock();
                try
                {
                    return tradeInfoDic;
                }
                finally
                {
                    dateInfoLock.ExitReadLock();
                }
            }

        }
        public static Dictionary<string, List<DateInfo>> DateInfoDic
        {
            get
            {
                dateInfoLock.EnterReadLock();
                try
                {
                    return dateInfoDic;

                }
                finally
                {
                    dateInfoLock.ExitReadLock();
                }
            }
            // Takes no lock and clears first, so value must be a separate dictionary. Each
            // exchange gets a new list sorted by Date.
            set
            {
                dateInfoDic.Clear();
                foreach (var vi in value)
                {
                    var pi = vi.Value.OrderBy(t => t.Date).ToList();
                    dateInfoDic.Add(vi.Key, pi);
                }


            }
        }
        public static long DateInfoTimeStamp { get; set; } = 0;
        public static void SetDateInfoData(Stream stream)
        {
            dateInfoLock.EnterWriteLock();
            try
            {
                AnalysisDateInfoData(stream, false);
            }
            finally
            {
                dateInfoLock.ExitWriteLock();
            }
        }
        /// <summary>
        /// Startup load, done only while DateInfoTimeStamp is zero.
        /// </summary>
        private static void GetLocalDateInfoData()
        {
            dateInfoLock.EnterWriteLock();
            try
            {
                if (DateInfoTimeStamp == 0)
                {
                    var dataFile = Common.GetDataDirPath() + "\\DateInfo.data";
                    if (File.Exists(dataFile))
                    {
                        using (var fileStream = new FileStream(dataFile, FileMode.Open, FileAccess.ReadWrite))
                        {
                            AnalysisDateInfoData(fileStream, true);
                        }
                    }
                }
            }
            finally
            {
                dateInfoLock.ExitWriteLock();
            }
        }
        private static void SaveDateInfoData(int isFull, Stream stream)
        {
            if (isFull == 1)
            {
                using (var fileStream = new FileStream(Common.GetDataDirPath() + "\\DateInfo.data", FileMode.Create, FileAccess.ReadWrite))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.CopyTo(fileStream);
                    fileStream.Flush();
                }
            }
            else
            {
                try
                {
                    var TradingDayPb = new TradingDay();
                    TradingDayPb.IsFull = 1;
                    TradingDayPb.Timestamp = ConfigData.DateInfoTimeStamp;
                    foreach (var ei in ConfigData.dateInfoDic)
                    {
                        foreach (var ej in ei.Value)
                        {
                            TradingDayPb.Date.Add(ej.Date);
                            TradingDayPb.Exchange.Add(ej.Exchange);
                            TradingDayPb.IsTradingday.Add(ej.IsTradingDay);
                        }

                    }

                    using (var ms = new MemoryStream())
                    {
                        TradingDayPb.WriteTo(ms);
                        var dataFile = Common.GetDataDirPath() + "\\DateInfo.data";
                        Common.CompressSerializeToFile(ms, dataFile);
                    }
                }
                catch (Exception ex)
                {
                    var frame = new StackTrace();
                    string methodName = frame.GetFrame(0).ToString();
                    GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
                }
            }


        }
        /// <summary>
        /// Keeps two views. tradeInfoDic is edited in place and holds only trading days, keyed by
        /// each date's string form. dateInfoDic holds every row per exchange and is updated through
        /// a copy. A row with IsTradingday 1 is added to tradeInfoDic, and any other value,
        /// including the -1 default, removes that date.
        /// </summary>
        private static void AnalysisDateInfoData(Stream stream, bool isFromLocal)
        {
            try
            {
                var uncompressData = Common.DecompressParseFromStream(stream);
                TradingDay tradingDay = TradingDay.Parser.ParseFrom(uncompressData);

                if (tradingDay.IsFull == 1 && DateInfoTimeStamp != tradingDay.Timestamp && tradingDay.Timestamp != 0)
                {
                    dateInfoDic.Clear();
                    tradeInfoDic.Clear();
                }

                var tmpDic = new Dictionary<string, List<DateInfo>>(dateInfoDic);
                var count = tradingDay.Date.Count;
                if (DateInfoTimeStamp != tradingDay.Timestamp && tradingDay.Timestamp != 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        var date = tradingDay.Date[i];
                        var isTrade = tradingDay.IsTradingday.Count > i ? tradingDay.IsTradingday[i] : -1;
                        var exchange = tradingDay.Exchange.Count > i ? tradingDay.Exchange[i] : "";
                        var qitem = new DateInfo(date, isTrade, exchange);
                        //最近交易日
                        if (isTrade == 1)
                        {
                            if (tradeInfoDic.TryGetValue(exchange, out Dictionary<string, DateInfo> vinf))
                            {
                                vinf[date.ToString()] = qitem;
                            }
                            else
                            {
                                Dictionary<string, DateInfo> dicn = new Dictionary<string, DateInfo>() { { date.ToString(), qitem } };
                                tradeInfoDic.Add(exchange, dicn);
                            }
                        }
                        else if (tradeInfoDic.TryGetValue(exchange, out Dictionary<string, DateInfo> tinf))
                        {
                            tinf.Remove(date.ToString());
                        }

                        // Contains and Remove use DateInfo's own equality, so an earlier row is
                        // replaced only where that equality matches the new one.
                        if (tmpDic.ContainsKey(exchange))
                        {
                            if (tmpDic[exchange].Contains(qitem))
                            {
                                tmpDic[exchange].Remove(qitem);
                            }
                            tmpDic[exchange].Add(qitem);

                        }
                        else
                        {
                            var tmp2 = new List<DateInfo>() { qitem };

                            tmpDic.Add(exchange, tmp2);
                        }
                    }
                    // Nothing is committed when no exchange results. The timestamp and the file
                    // then stay as they were, and the clear above has already run by that point.
                    if (tmpDic.Count > 0)
                    {
                        ConfigData.DateInfoDic = tmpDic;
                        ConfigData.DateInfoTimeStamp = tradingDay.Timestamp;
                        if (isFromLocal == false)
                        {
                            SaveDateInfoData(tradingDay.IsFull,stream);
                        }
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                var frame = new StackTrace();
                string methodName = frame.GetFrame(0).ToString();
                GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
            }
        }


        /// <summary>
        /// This field is public as well as exposed through the locked property, so code can reach
        /// it without the lock. It is keyed by parameter id, and paramsNameDic holds the same
        /// objects keyed case-insensitively by Ename.
        /// </summary>
        public static Dictionary<int, ParamsInfo> paramsInfoDic = new Dictionary<int, ParamsInfo>();
        public static Dictionary<string, ParamsInfo> paramsNameDic = new Dictionary<string, ParamsInfo>(StringComparer.OrdinalIgnoreCase);
        private static ReaderWriterLockSlim paramsInfoLock = new ReaderWriterLockSlim();
        public static Dictionary<int, ParamsInfo> ParamsInfoDic
        {
            get
            {
                paramsInfoLock.EnterReadLock();
                try
                {
                    return paramsInfoDic;
                }
                finally
                {
                    paramsInfoLock.ExitReadLock();
                }
            }
            // Stores the reference it is given with no lock and no copy.
            set
            {
                paramsInfoDic = value;
            }
        }
        public static Dictionary<string, ParamsInfo> ParamsNameDic
        {
            get
            {
                paramsInfoLock.EnterReadLock();
                try
                {
                    return paramsNameDic;
                }
                finally
                {
                    paramsInfoLock.ExitReadLock();
                }
            }
            set
            {
                paramsNameDic = value;
            }
        }

        public static long ParamsTimeStamp { get; set; } = 0;
        /// <summary>
        /// Holds the write lock while the loader edits both parameter maps.
        /// </summary>
        public static void SetParamsInfoData(Stream stream)
        {
            paramsInfoLock.EnterWriteLock();
            try
            {
                AnalysisParamsInfoData(stream, false);
            }
            finally
            {
                paramsInfoLock.ExitWriteLock();
            }
        }
        private static void SaveParamsInfoData(int isFull, Stream stream)
        {
            if (isFull == 1)
            {
                using (var fileStream = new FileStream(Common.GetDataDirPath() + "\\ParamsInfo.data", FileMode.Create, FileAccess.ReadWrite))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.CopyTo(fileStream);
                    fileStream.Flush();
                }
            }
            else
            {
                try
                {
                    var paramsPb = new Params();
                    paramsPb.IsFull = 1;
                    paramsPb.Timestamp = ConfigData.ParamsTimeStamp;
                    foreach (var ei in ConfigData.paramsInfoDic)
                    {
                        paramsPb.Id.Add(ei.Value.Id);
                        paramsPb.Name.Add(ei.Value.Name);
                        paramsPb.Ename.Add(ei.Value.Ename);
                        paramsPb.Type.Add(ei.Value.Type);
                        paramsPb.Format.Add(ei.Value.Format);
                        paramsPb.Range.Add(ei.Value.Range);
                        paramsPb.DefaultType.Add(ei.Value.DefaultType);
                        paramsPb.DefaultValue.Add(ei.Value.DefaultValue);
                        paramsPb.IsHide.Add(ei.Value.IsHide);
                        paramsPb.Description.Add(ei.Value.Description);
                        paramsPb.Status.Add(ei.Value.Status);
                    }

                    using (var ms = new MemoryStream())
                    {
                        paramsPb.WriteTo(ms);
                        var dataFile = Common.GetDataDirPath() + "\\ParamsInfo.data";
                        Common.CompressSerializeToFile(ms, dataFile);
                    }
                }
                catch (Exception ex)
                {
                    var frame = new StackTrace();
                    string methodName = frame.GetFrame(0).ToString();
                    GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
                }
            }
        }
        /// <summary>
        /// Startup load, done only while ParamsTimeStamp is zero.
        /// </summary>
        private static void GetLocalParamsInfoData()
        {
            paramsInfoLock.EnterWriteLock();
            try
            {
                if (ConfigData.ParamsTimeStamp == 0)
                {
                    var dataFile = Common.GetDataDirPath() + "\\ParamsInfo.data";
                    if (File.Exists(dataFile))
                    {
                        using (var fileStream = new FileStream(dataFile, FileMode.Open, FileAccess.ReadWrite))
                        {
                            AnalysisParamsInfoData(fileStream, true);

                        }
                    }
                }
            }
            finally
            {
                paramsInfoLock.ExitWriteLock();
            }
        }
        /// <summary>
        /// Unlike most loaders, this one edits both maps in place with no copy. Status defaults to
        /// -1. A full payload keeps only status 1 rows, while in an incremental payload a row with
        /// any other status removes both its id and its Ename.
        /// </summary>
        private static void AnalysisParamsInfoData(Stream stream, bool isFromLocal)
        {
            try
            {
                var uncompressData = Common.DecompressParseFromStream(stream);
                Params para = Params.Parser.ParseFrom(uncompressData);
                var count = para.Id.Count;
                if (para.IsFull == 1 && ConfigData.ParamsTimeStamp != para.Timestamp && para.Timestamp != 0)
                {
                    paramsInfoDic.Clear();
                    paramsNameDic.Clear();
                }
                if (ConfigData.ParamsTimeStamp != para.Timestamp && para.Timestamp != 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        var id = para.Id[i];
                        var name = para.Name.Count > i ? para.Name[i] : "";
                        var enmuName = para.Ename.Count > i ? para.Ename[i] : "";
                        var type = para.Type.Count > i ? para.Type[i] : -1;
                        var format = para.Format.Count > i ? para.Format[i] : -1;
                        var range = para.Range.Count > i ? para.Range[i] : "";
                        var defaultType = para.DefaultType.Count > i ? para.DefaultType[i] : -1;
                        var defaultValue = para.DefaultValue.Count > i ? para.DefaultValue[i] : "";
                        var isHide = para.IsHide.Count > i ? para.IsHide[i] : -1;
                        var description = para.Description.Count > i ? para.Description[i] : "";
                        var status = para.Status.Count > i ? para.Status[i] : -1;
                        if (status == 1 || para.IsFull != 1)
                        {
                            if (status != 1)
                            {
                                if (paramsInfoDic.ContainsKey(id))
                                {
                                    paramsInfoDic.Remove(id);
                                }
                                if (paramsNameDic.ContainsKey(enmuName))
                                {
                                    paramsNameDic.Remove(enmuName);
                                }
                            }
                            else
                            {
                                ParamsInfo paInfo = new ParamsInfo(id, name, enmuName, type, format, range, defaultType, defaultValue, isHide, description, status);
                                // These three ids are also in LocalParamIdList; they are the only
                                // ones given IsLocal false here.
                                if (id == 305 || id == 306 || id == 307)
                                {
                                    paInfo.IsLocal = false;
                                }

                                paramsInfoDic[id] = paInfo;
                                paramsNameDic[enmuName] = paInfo;
                            }
                        }
                    }
                    // The setters receive the same two dictionaries that were just edited.
                    ConfigData.ParamsInfoDic = paramsInfoDic;
                    ConfigData.ParamsNameDic = paramsNameDic;
                    ConfigData.ParamsTimeStamp = para.Timestamp;
                    if (isFromLocal == false)
                        SaveParamsInfoData(para.IsFull, stream);
                }
                return;
            }
            catch (Exception ex)
            {
                var frame = new StackTrace();
                string methodName = frame.GetFrame(0).ToString();
                GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// A single shared object whose fields SetPermissionData overwrites. The getter hands out
        /// this same instance.
        /// </summary>
        private static PermissionInfo permissionInfo = new PermissionInfo();
        private static ReaderWriterLockSlim permissionInfoLock = new ReaderWriterLockSlim();
        public static PermissionInfo PermissionInfo
        {
            get
            {
                permissionInfoLock.EnterReadLock();
                try
                {
                    return permissionInfo;
                }
                finally
                {
                    permissionInfoLock.ExitReadLock();
                }


            }
        }
        /// <summary>
        /// No file or timestamp is involved. A reader that already holds the object sees the new
        /// limits.
        /// </summary>
        public static void SetPermissionData(int codeCount,int indexCount, int MaxCount)
        {
            permissionInfoLock.EnterWriteLock();
            try
            {
                ConfigData.permissionInfo.MaxSingleData = MaxCount;
                ConfigData.permissionInfo.MaxSingleCodes = codeCount;
                ConfigData.permissionInfo.MaxSingleIndexs = indexCount;
            }
            finally
            {
                permissionInfoLock.ExitWriteLock();
            }
        }



        /// <summary>
        /// Organisations by type, then id, edited in place by AnalysisOrganData.
        /// </summary>
        private static Dictionary<int, Dictionary<int, OrganData>> organInfoDic = new Dictionary<int, Dictionary<int, OrganData>>();
        private static ReaderWriterLockSlim organInfoLock = new ReaderWriterLockSlim();
        public static long OrganTimeStamp { get; set; } = 0;
        public static Dictionary<int, Dictionary<int, OrganData>> OrganInfoDic
        {
            get
            {
                organInfoLock.EnterReadLock();
                try
                {
                    return organInfoDic;
                }
                finally
                {
                    organInfoLock.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Holds the write lock while the loader edits organInfoDic in place.
        /// </summary>
        public static void SetOrganData(Stream stream)
        {
            organInfoLock.EnterWriteLock();
            try
            {
                AnalysisOrganData(stream, false);
            }
            finally
            {
                organInfoLock.ExitWriteLock();
            }
        }
        private static void SaveOrganInfoData(int isFull, Stream stream)
        {
            if (isFull == 1)
            {
                using (var fileStream = new FileStream(Common.GetDataDirPath() + "\\OrganInfo.data", FileMode.Create, FileAccess.ReadWrite))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.CopyTo(fileStream);
                    fileStream.Flush();
                }
            }
            else
            {
                try
                {
                    var organInfoPb = new OrganInfo();
                    organInfoPb.IsFull = 1;
                    organInfoPb.Timestamp = ConfigData.OrganTimeStamp;
                    foreach (var ei in ConfigData.organInfoDic)
                    {
                        foreach (var ej in ei.Value)
                        {
                            organInfoPb.OrganId.Add(ej.Value.Id);
                            organInfoPb.OrganName.Add(ej.Value.Name);
                            organInfoPb.OrganType.Add(ej.Value.Type);
                            organInfoPb.IsConForecast.Add(ej.Value.IsConForecast);
                            organInfoPb.Status.Add(1);

                        }

                    }

                    using (var ms = new MemoryStream())
                    {
                        organInfoPb.WriteTo(ms);
                        var dataFile = Common.GetDataDirPath() + "\\OrganInfo.data";
                        Common.CompressSerializeToFile(ms, dataFile);
                    }
                }
                catch (Exception ex)
                {
                    var frame = new StackTrace();
                    string methodName = frame.GetFrame(0).ToString();
                    GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
                }
            }
        }
        /// <summary>
        /// Startup load, done only while OrganTimeStamp is zero.
        /// </summary>
        private static void GetLocalOrganInfoData()
        {
            organInfoLock.EnterWriteLock();
            try
            {
                if (ConfigData.OrganTimeStamp == 0)
                {
                    var dataFile = Common.GetDataDirPath() + "\\OrganInfo.data";
                    if (File.Exists(dataFile))
                    {
                        using (var fileStream = new FileStream(dataFile, FileMode.Open, FileAccess.ReadWrite))
                        {
                            AnalysisOrganData(fileStream, true);

                        }
                    }
                }
            }
            finally
            {
                organInfoLock.ExitWriteLock();
            }
        }
        /// <summary>
        /// Status defaults to 0, and a full payload skips status 0 rows. A full payload sends any
        /// other status that is not 1 to the removal branch, and an incremental one does the same
        /// with every status other than 1.
        /// </summary>
        private static void AnalysisOrganData(Stream stream, bool isFromLocal)
        {
            try
            {
                var uncompressData = Common.DecompressParseFromStream(stream);
                OrganInfo organData = OrganInfo.Parser.ParseFrom(uncompressData);
                var count = organData.OrganId.Count;
                // Any full payload with a nonzero timestamp clears the map and resets the
                // timestamp to 0, so the check below passes even when the same timestamp was
                // already stored. Example: with 500 stored, a full payload stamped 500 is cleared,
                // reset to 0 and applied again.
                if (organData.IsFull == 1 && organData.Timestamp != 0) //相当于全量更新
                {
                    organInfoDic.Clear();
                    ConfigData.OrganTimeStamp = 0;
                }

                if (ConfigData.OrganTimeStamp != organData.Timestamp && organData.Timestamp != 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        var status = organData.Status.Count > i ? organData.Status[i] : 0;
                        if (status == 0 && organData.IsFull == 1)
                            continue;

                        var id = organData.OrganId[i];
                        var name = organData.OrganName.Count > i ? organData.OrganName[i] : "";
                        var type = organData.OrganType.Count > i ? organData.OrganType[i] : -1;
                        var isConForecast = organData.IsConForecast.Count > i ? organData.IsConForecast[i] : -1;

                        OrganData odata = new OrganData(id, name, type, isConForecast);
                        
                        if(ConfigData.organInfoDic.ContainsKey(type))
                        {

                            if(status==1)
                              ConfigData.organInfoDic[type][id] = odata;
                            else
                            {
                                ConfigData.organInfoDic[type].Remove(id);
                            }
                        }
                        else
                        {
                            if(status == 1)
                            {
                                var di = new Dictionary<int, OrganData>() { { id, odata } };
                                ConfigData.organInfoDic.Add(type, di);
                            }
                        }
                        

                    }
                    // Stored after the loop. If an exception comes first after a full clear, the
                    // timestamp stays 0, and a resend of the same payload is applied.
                    ConfigData.OrganTimeStamp = organData.Timestamp;

                    
                    if(isFromLocal==false)
                    {
                        SaveOrganInfoData(organData.IsFull,stream);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                var frame = new StackTrace();
                string methodName = frame.GetFrame(0).ToString();
                GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
            }
        }


        /// <summary>
        /// Researchers by organisation id, then researcher id. A row missing its organisation id is
        /// grouped under -1.
        /// </summary>
        private static Dictionary<int, Dictionary<int, ResearcherInfo>> researcherInfoDic = new Dictionary<int, Dictionary<int, ResearcherInfo>>();
        private static ReaderWriterLockSlim researcherLock = new ReaderWriterLockSlim();
        public static long ResearcherTimeStamp { get; set; } = 0;
        public static Dictionary<int, Dictionary<int, ResearcherInfo>> ResearcherInfoDic
        {
            get
            {
                researcherLock.EnterReadLock();
                try
                {
                    return researcherInfoDic;
                }
                finally
                {
                    researcherLock.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Holds the write lock while the loader edits researcherInfoDic in place.
        /// </summary>
        public static void SetResearcherData(Stream stream)
        {
            researcherLock.EnterWriteLock();
            try
            {
                AnalysisResearcherData(stream, false);
            }
            finally
            {
                researcherLock.ExitWriteLock();
            }
        }
        private static void SaveResearcherInfoData(int isFull, Stream stream)
        {
            if (isFull == 1)
            {
                using (var fileStream = new FileStream(Common.GetDataDirPath() + "\\ResearcherInfo.data", FileMode.Create, FileAccess.ReadWrite))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.CopyTo(fileStream);
                    fileStream.Flush();
                }
            }
            else
            {
                try
                {
                    var researcherInfoPb = new AuthorInfo();
                    researcherInfoPb.IsFull = 1;
                    researcherInfoPb.Timestamp = ConfigData.ResearcherTimeStamp;
                    foreach (var ei in ConfigData.researcherInfoDic)
                    {
                        foreach (var ej in ei.Value)
                        {
                            researcherInfoPb.AuthorId.Add(ej.Value.Id);
                            researcherInfoPb.AuthorName.Add(ej.Value.Name);
                            researcherInfoPb.OrganId.Add(ej.Value.OrganId);
                            researcherInfoPb.IsCore.Add(ej.Value.IsCore);
                            researcherInfoPb.Status.Add(1);

                        }

                    }

                    using (var ms = new MemoryStream())
                    {
                        researcherInfoPb.WriteTo(ms);
                        var dataFile = Common.GetDataDirPath() + "\\ResearcherInfo.data";
                        Common.CompressSerializeToFile(ms, dataFile);
                    }
                }
                catch (Exception ex)
                {
                    var frame = new StackTrace();
                    string methodName = frame.GetFrame(0).ToString();
                    GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
                }
            }
        }
        /// <summary>
        /// Startup load, done only while ResearcherTimeStamp is zero.
        /// </summary>
        private static void GetLocalResearcherInfoData()
        {
            researcherLock.EnterWriteLock();
            try
            {
                if (ConfigData.ResearcherTimeStamp == 0)
                {
                    var dataFile = Common.GetDataDirPath() + "\\ResearcherInfo.data";
                    if (File.Exists(dataFile))
                    {
                        using (var fileStream = new FileStream(dataFile, FileMode.Open, FileAccess.ReadWrite))
                        {
                            AnalysisResearcherData(fileStream, true);

                        }
                    }
                }
            }
            finally
            {
                researcherLock.ExitWriteLock();
            }
        }
        /// <summary>
        /// Follows the same pattern as AnalysisOrganData, grouped by OrganId instead of type:
        /// status defaults to 0, and a full payload clears the map and resets the timestamp.
        /// </summary>
        private static void AnalysisResearcherData(Stream stream, bool isFromLocal)
        {
            try
            {
                var uncompressData = Common.DecompressParseFromStream(stream);
                AuthorInfo AuthorInfoData = AuthorInfo.Parser.ParseFrom(uncompressData);
                var count = AuthorInfoData.AuthorId.Count;
                if (AuthorInfoData.IsFull == 1 && AuthorInfoData.Timestamp != 0) //相当于全量更新
                {
                    researcherInfoDic.Clear();
                    ConfigData.ResearcherTimeStamp = 0;
                }

                if (ConfigData.ResearcherTimeStamp != AuthorInfoData.Timestamp && AuthorInfoData.Timestamp != 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        var status = AuthorInfoData.Status.Count > i ? AuthorInfoData.Status[i] : 0;
                        if (status == 0 && AuthorInfoData.IsFull == 1)
                            continue;
                        var id = AuthorInfoData.AuthorId[i];
                        var name = AuthorInfoData.AuthorName.Count > i ? AuthorInfoData.AuthorName[i] : "";
                        var organId = AuthorInfoData.OrganId.Count > i ? AuthorInfoData.OrganId[i] : -1;
                        var isCore = AuthorInfoData.IsCore.Count > i ? AuthorInfoData.IsCore[i] : -1;

                        var rdata = new ResearcherInfo(id, name, organId, isCore);
                        if (researcherInfoDic.ContainsKey(organId))
                        {
                           
                            if(status == 1)
                            {
                                researcherInfoDic[organId][id] = rdata;
                            }
                            else
                            {
                                researcherInfoDic[organId].Remove(id);
                            }
                        }
                        else
                        {
                            if (status == 1)
                            {
                                var di = new Dictionary<int, ResearcherInfo>() { { id, rdata } };
                                researcherInfoDic.Add(organId, di);
                            }
                        }


                    }
                    ConfigData.ResearcherTimeStamp = AuthorInfoData.Timestamp;
                    if (isFromLocal == false)
                    {
                        SaveResearcherInfoData(AuthorInfoData.IsFull, stream);
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                var frame = new StackTrace();
                string methodName = frame.GetFrame(0).ToString();
                GGLogger.AddMsg(methodName + ": " + ex.ToString(), "Error");
            }
        }


        /// <summary>
        /// Finds index definitions whose names contain str. It walks the category tree from the
        /// parent-0 roots of one security type, or of every type for allIndex, down to leaf
        /// categories, whose definitions GetLevelName scans. The indexer throws
        /// KeyNotFoundException when a walked type has no parent-0 entry or the chosen type is
        /// absent, and the exception leaves the method after the lock is released.
        /// </summary>
        public static List<IndexSearchRes> SearchIndexName(string str, IndexClassify indexType, FunType funType, int num)
        {

            // GetLevelName also takes indexInfoLock for reading while it walks IndexInfoLevelDic, so this
            // path holds both read locks at the same time.
            indexLevelLock.EnterReadLock();
            var res = new List<IndexSearchRes>();
            try
            {
                if (indexType == IndexClassify.allIndex)
                {
                    foreach (var ke in ConfigData.indexLevelOrderDic.Keys)
                    {
                        foreach (var ei in ConfigData.indexLevelOrderDic[ke][0])
                        {
                            // The root's name plus "|" survives as the label only when the root
                            // has no child categories; deeper calls replace it.
                            string levelName = ei.Value.Name + "|";
                            GetLevelName(ei.Value.Id, ConfigData.indexLevelOrderDic[ke], ref res, levelName, str, funType, num);
                        }
                    }


                }
                else
                {
                    foreach (var ei in ConfigData.indexLevelOrderDic[(int)indexType][0])
                    {
                        string levelName = ei.Value.Name + "|";
                        GetLevelName(ei.Value.Id, ConfigData.indexLevelOrderDic[(int)indexType], ref res, levelName, str, funType, num);
                    }
                }
            }
            finally
            {
                indexLevelLock.ExitReadLock();
            }

            return res;
        }
        /// <summary>
        /// Recurses while parentId has child categories, descending only into children with IsValid
        /// 1. At a node with no child categories it scans indexInfoLevelDic[parentId]. Each match
        /// is labelled with the name of the category that holds it, followed by " | ". Example:
        /// root A has child B, and B holds definition X, so X comes back labelled "B | ".
        /// </summary>
        public static void GetLevelName(long parentId, Dictionary<long, Dictionary<double, IndexLevel>> dic, ref List<IndexSearchRes> resList, string levelName, string searchText, FunType funType, int num)
        {
            if (dic.ContainsKey(parentId))
            {
                foreach (var item in dic[parentId])
                {
                    levelName = item.Value.Name + " | ";
                    if (item.Value.IsValid == 1)
                        GetLevelName(item.Value.Id, dic, ref resList, levelName, searchText, funType, num);
                }
            }
            else
            {
                // The read lock is held while the children are walked, since an update clears
                // and refills the same dictionaries.
                indexInfoLock.EnterReadLock();
                try
                {
                    if (indexInfoLevelDic.ContainsKey(parentId))
                    {
                        foreach (var item in indexInfoLevelDic[parentId])
                        {
                            // string.Contains is ordinal and case-sensitive, so an empty
                            // searchText matches every name.
                            if (item.Value.Name.Contains(searchText))
                            {
                                if (funType == FunType.zsd) //指数动态
                                {
                                    if (Common.TimeFnc.Contains(item.Value.FunctionName))
                                    {
                                        IndexSearchRes res = new IndexSearchRes(levelName, item.Value);
                                        // Duplicates are judged by IndexSearchRes equality.
                                        if (resList.Contains(res) == false)
                                            resList.Add(res);
                                        // The count check ends only this call. Calls higher up
                                        // carry on with their remaining children, and each further
                                        // leaf call can add a match before it checks again.
                                        if (resList.Count >= num)
                                            return;
                                        else
                                            continue;
                                    }

                                }
                                else if (funType == FunType.zss)//指数属性
                                {
                                    if (Common.SectionFnc.Contains(item.Value.FunctionName))
                                    {
                                        IndexSearchRes res = new IndexSearchRes(levelName, item.Value);
                                        if (resList.Contains(res) == false)
                                            resList.Add(res);
                                        if (resList.Count >= num)
                                            return;
                                        else
                                            continue;
                                    }
                                }
                                else
                                {
                                    IndexSearchRes res = new IndexSearchRes(levelName, item.Value);
                                    if (resList.Contains(res) == false)
                                        resList.Add(res);
                                    if (resList.Count >= num)
                                        return;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    indexInfoLock.ExitReadLock();
                }
            }
        }


        /// <summary>
        /// Settable and read with no lock, unlike the caches above.
        /// </summary>
        public static Dictionary<int, PrivateStockGroupInfo> PrivateStockGroupInfoList { set; get; } = new Dictionary<int, PrivateStockGroupInfo>();

    }
}
