/*
 * Tracks Excel cell requests by topic id, sends them in batches over Common.mWebSocket, and
 * collects the answers for a consumer to pick up. AddRequestData and the three Refresh methods
 * feed ReceiveReqData, which queues requests and starts a background loop, DealInsertReqData. That
 * loop drains the queue in chunks of at most MaxQueue and hands each chunk to MergeIndexReq, which
 * groups requests by function and parameters, index id and code before one send. Responses
 * arriving through OnHandleResponseIndexValue pass through a matching loop that stores each value
 * on its ReqData and appends it to mInsertDataList. When the response loop goes idle it raises
 * FreshNewData, and the request loop raises FreshErrorData if requests failed; the consumer then
 * takes the lists with GetFreshData and GetFreshErrorData.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Excel = Microsoft.Office.Interop.Excel;
using PriroTra.protoSrc;

namespace PriroTra
{
    public class RequestData
    {
        private static SemaphoreSlim semaphore = new SemaphoreSlim(50); // 使用 SemaphoreSlim 而不是 Semaphore
        /// <summary>
        /// States shared by both batch loops: Init means no loop is running, Waiting means items
        /// were queued since the loop last looked, and Fetching means the loop is draining or
        /// deciding whether to stop.
        /// </summary>
        private enum ProcessState
        {
            Init,
            Fetching,
            Waiting
        }

        /// <summary>
        /// Every live request by topic id; it is read from background tasks as well as from the
        /// calling thread.
        /// </summary>
        private ConcurrentDictionary<int, ReqData> mAllRequestData;
        private Dictionary<int, ReqData> mFreshData;
        /// <summary>
        /// Maps a cell address to its topic id, one topic per address; a later AddRequestData for
        /// the same address overwrites the entry.
        /// </summary>
        private Dictionary<string, int> mSelReqData;
        /// <summary>
        /// Topic ids per sheet, keyed by the address part before the last '!', such as
        /// [Book1]Sheet1; each list holds a topic at most once.
        /// </summary>
        private Dictionary<string, List<int>> mSheetReqData;
        /// <summary>
        /// State of the response loop, kept as an int so Interlocked can swap it.
        /// </summary>
        private int FreshState = (int)ProcessState.Init;
        /// <summary>
        /// State of the request loop, swapped the same way.
        /// </summary>
        private int ReqState = (int)ProcessState.Init;
        private ReaderWriterLockSlim DataLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Responses waiting for the response loop.
        /// </summary>
        ConcurrentQueue<IndexValueResponse> ResQueue;
        /// <summary>
        /// Requests waiting for the request loop.
        /// </summary>
        ConcurrentQueue<ReqData> ReqDatas;

        /// <summary>
        /// Guards mInsertDataList, which background tasks append to and GetFreshData swaps out.
        /// </summary>
        private readonly object mLock = new object();
        /// <summary>
        /// Guards mInsertDataErrorList in the same way.
        /// </summary>
        private readonly object mErrorLock = new object();
        /// <summary>
        /// Largest batch handed to one MergeIndexReq call; draining 4500 queued requests gives
        /// batches of 2000, 2000 and 500.
        /// </summary>
        private readonly int MaxQueue = 2000;
        /// <summary>
        /// Guards the removal in ReduceRequestData and the lookups the Refresh methods make in
        /// mSheetReqData and mSelReqData.
        /// </summary>
        private object mDataLock = new object();

        /// <summary>
        /// Updated requests and refresh markers waiting for the consumer.
        /// </summary>
        private List<ReqData> mInsertDataList;
        /// <summary>
        /// Requests that could not be sent, with Display set to an error text.
        /// </summary>
        private List<ReqData> mInsertDataErrorList;

        /// <summary>
        /// Raised with FreshSheet or FreshBook before a refresh is resent, with FreshNewData or
        /// FreshErrorData when a loop goes idle, and for every event forwarded from
        /// Common.FreshEventToRequest.
        /// </summary>
        public event EventHandler<FreshEventArgs> mHandleFreshEvent;

        /// <summary>
        /// Subscribes to Common.FreshEventToRequest and to
        /// Common.mWebSocket.ResponseIndexValueEvent, so Common.mWebSocket must already exist when
        /// this is constructed.
        /// </summary>
        public RequestData()
        {
            mAllRequestData = new ConcurrentDictionary<int, ReqData>();
            mFreshData = new Dictionary<int, ReqData>();
            mSelReqData = new Dictionary<string, int>();
            mSheetReqData = new Dictionary<string, List<int>>();
            Common.FreshEventToRequest += OnHandleFreshEvent;

            Common.mWebSocket.ResponseIndexValueEvent += OnHandleResponseIndexValue;
            ResQueue = new ConcurrentQueue<IndexValueResponse>();
            ReqDatas = new ConcurrentQueue<ReqData>();
            mInsertDataList = new List<ReqData>();
            mInsertDataErrorList = new List<ReqData>();
        }

        /// <summary>
        /// excel调用，
        /// </summary>
        /// <param name="topicId"></param>
        /// <param name="data"></param>
        public void AddRequestData(int topicId, ReqData data)
        {
            // A topic id of -1 is ignored entirely.
            if (topicId != -1)
            {
                {
                    // Adding a topic id again replaces its stored ReqData.
                    mAllRequestData[topicId] = data;
                    mSelReqData[data.Address] = topicId;
                    // The sheet part is everything before the last '!': [Book1]Sheet1!$B$2 gives
                    // [Book1]Sheet1. An address without '!' makes k -1, and Substring then throws
                    // ArgumentOutOfRangeException.
                    int k = data.Address.LastIndexOf('!');
                    string sheetName = data.Address.Substring(0, k);
                    if (!mSheetReqData.ContainsKey(sheetName))
                    {
                        mSheetReqData[sheetName] = new List<int>() { topicId };
                    }
                    else
                    {
                        if (!mSheetReqData[sheetName].Contains(topicId))
                            mSheetReqData[sheetName].Add(topicId);
                    }
                    // Without a token the request is only recorded; the Refresh methods, which do
                    // not check the token, can send it later.
                    if (!string.IsNullOrEmpty(Common.mToken))
                    {
                        ReceiveReqData(new List<ReqData> { data });
                    }
                }
            }
        }

        private void ReceiveReqData(List<ReqData> datas)
        {
            // The items are queued before Waiting is set, so a loop that sees Waiting finds them.
            foreach (var item in datas)
            {
                ReqDatas.Enqueue(item);
            }
            var nProcessState = Interlocked.Exchange(ref ReqState, (int)ProcessState.Waiting);
            // Only the caller that finds the state at Init starts the batch loop; every other
            // caller relies on the running loop.
            if (nProcessState == (int)ProcessState.Init)
            {
                DealInsertReqData(null);
            }
        }

        /// <summary>
        /// One round of the request loop. A background task merges and sends reqList, or on the
        /// first round, called with null, only sleeps 500 ms while further callers just add to the
        /// queue. The continuation then decides whether another round is needed.
        /// </summary>
        private void DealInsertReqData(List<ReqData> reqList)
        {
            Task.Run(new Action(() =>
            {
                if (reqList != null)
                {
                    MergeIndexReq(reqList);//异步
                }
                else
                {
                    Thread.Sleep(500);
                }
            })).GetAwaiter().OnCompleted(() =>
            {
                // Swapping in Fetching shows whether anything was queued since the last swap:
                // getting back Waiting means something was.
                var nProcessState = Interlocked.Exchange(ref ReqState, (int)ProcessState.Fetching);
                if (nProcessState == (int)ProcessState.Waiting)//如果线程调用后还有待插入的数据
                {
                    List<ReqData> pendingList = new List<ReqData>();
                    int num = 0;
                    // Each full chunk starts its own round at once, with its own continuation. For
                    // 2500 queued requests, 2000 go out here and the remaining 500 go out in the
                    // call after the loop.
                    while (ReqDatas.TryDequeue(out var item))
                    {
                        num++;
                        pendingList.Add(item);
                        if (num >= MaxQueue)
                        {
                            // A copy is passed because pendingList is cleared and reused for the
                            // next chunk.
                            DealInsertReqData(new List<ReqData>(pendingList));
                            pendingList.Clear();
                            num = 0;
                        }
                    }
                    // An empty round still runs, so the loop goes on until it finds nothing new.
                    DealInsertReqData(pendingList);
                }
                else if (Interlocked.CompareExchange(ref ReqState, (int)ProcessState.Init, (int)ProcessState.Fetching) != (int)ProcessState.Fetching)
                {
                    // Waiting was set after the Fetching exchange: another round takes it.
                    DealInsertReqData(new List<ReqData>());
                }
                else
                {
                    // The state goes back to Init only when nothing new arrived since the last
                    // drain, so the next caller starts a fresh loop.
                    // Errors gathered during the batches are reported once, after the loop has
                    // gone idle.
                    if (mInsertDataErrorList.Count > 0)
                    {
                        mHandleFreshEvent.Invoke(this, new FreshEventArgs(FreshType.FreshErrorData));
                    }
                }
            });
        }

        private void MergeIndexReq1(List<ReqData> reqList)
        {
        }



        /// <summary>
        /// Builds the nested map key, then index id, then code, then topic ids, and sends it with
        /// one RequestIndexValue call. Requests whose function or index is unknown go to the error
        /// list instead, and so does the whole batch when the socket is missing or not connected.
        /// </summary>
        private void MergeIndexReq(List<ReqData> reqList)
        {
            // The send after the loop also happens when every request failed and the map is empty.
            if (Common.mWebSocket != null && Common.mWebSocket.IsConnect())
            {
                // Two cells with the same function, parameters and index but codes A and B end up
                // under one key and one index id holding both codes. Keys and codes compare
                // case-insensitively.
                Dictionary<string, Dictionary<long, Dictionary<string, List<int>>>> reqDic = new Dictionary<string, Dictionary<long, Dictionary<string, List<int>>>>(StringComparer.OrdinalIgnoreCase);

                foreach (ReqData item in reqList)
                {
                    // Parameters keyed by their config id; optionParam stays empty when none of
                    // them apply.
                    Dictionary<int, object> paramsDic = new Dictionary<int, object>();
                    string optionParam = "";
                    if (ConfigData.IndexNameSearchDic.TryGetValue(item.FuncName, out var indexNameDic))
                    {
                        if (indexNameDic.TryGetValue(item.Index, out var indexInfo))
                        {
                            // Only option names found in ConfigData.ParamsNameDic are kept; the
                            // rest are dropped.
                            foreach (KeyValuePair<string, object> p in item.OptionParamDic)
                            {
                                if (ConfigData.ParamsNameDic.TryGetValue(p.Key, out var paramsInfo))
                                {
                                    paramsDic[paramsInfo.Id] = p.Value;
                                }
                            }
                            foreach (string paramId in indexInfo.ParamList)
                            {
                                // Parameter ids in ParamList that are not integers are skipped.
                                if (int.TryParse(paramId, out var pid))
                                {
                                    if (ConfigData.ParamsInfoDic.TryGetValue(pid, out var paramInfo))
                                    {
                                        // Type 5 parameters take their values from DateParamsList
                                        // and overwrite an option value with the same id. end_date
                                        // uses the second entry when there are two or more, and
                                        // any other type 5 parameter uses the first, so [start,
                                        // end] gives end_date = end.
                                        if (paramInfo.Type == 5)
                                        {
                                            if (item.DateParamsList.Count > 0)
                                            {
                                                if (paramInfo.Ename == "end_date")
                                                {
                                                    if (item.DateParamsList.Count > 1)
                                                        paramsDic[paramInfo.Id] = item.DateParamsList[1];
                                                    else
                                                        paramsDic[paramInfo.Id] = item.DateParamsList[0];
                                                }
                                                else
                                                {
                                                    paramsDic[paramInfo.Id] = item.DateParamsList[0];
                                                }
                                            }
                                        }
                                    }

                                }
                            }

                            if (paramsDic.Count > 0)
                            {
                                // Sorting by id makes the JSON text, and so the grouping key, the
                                // same whatever order the parameters were added in.
                                paramsDic = paramsDic.OrderBy(p => p.Key).ToDictionary(p => p.Key, o => o.Value);
                                optionParam = Newtonsoft.Json.JsonConvert.SerializeObject(paramsDic);
                            }

                            // Requests with the same function and parameter JSON share one key; a
                            // function F with no parameters gives the key "F@".
                            string key = item.FuncName + "@" + optionParam;
                            string code = item.Code;
                            long indexId = -1;


                            // For functions listed in Common.IndexIndustryTypeList the industry
                            // code is appended, so code C1 with industry I2 is sent as "C1,I2" and
                            // grouped apart from plain C1.
                            if (!string.IsNullOrEmpty(item.IndustryCode) && Common.IndexIndustryTypeList.Contains(item.FuncName))
                            {
                                code = item.Code + "," + item.IndustryCode;
                            }

                            indexId = indexInfo.Id;

                            // Each level of the map is reused if present, otherwise created with
                            // this request as its first entry.
                            if (reqDic.ContainsKey(key))
                            {
                                if (reqDic[key].ContainsKey(indexId))
                                {
                                    if (reqDic[key][indexId].ContainsKey(code))
                                    {
                                        reqDic[key][indexId][code].Add(item.TopicId);
                                    }
                                    else
                                    {
                                        List<int> topIdList = new List<int>() { item.TopicId };
                                        reqDic[key][indexId].Add(code, topIdList);
                                    }
                                }
                                else
                                {
                                    List<int> topIdList = new List<int>() { item.TopicId };
                                    Dictionary<string, List<int>> autokeyDic = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase) {
                                        { code, topIdList }
                                    };
                                    reqDic[key].Add(indexId, autokeyDic);
                                }
                            }
                            else
                            {
                                List<int> topIdList = new List<int>() { item.TopicId };
                                Dictionary<string, List<int>> autokeyDic = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase) {
                                    { code, topIdList }
                                };

                                Dictionary<long, Dictionary<string, List<int>>> sDic = new Dictionary<long, Dictionary<string, List<int>>>() {
                                    { indexId, autokeyDic }
                                };
                                reqDic.Add(key, sDic);
                            }
                        }
                        else
                        {
                            // The index is not in this function's table: the request gets an error
                            // display text and a null result, and waits for GetFreshErrorData.
                            item.Display = "未知指标";
                            item.Result = null;
                            lock (mErrorLock)
                            {
                                mInsertDataErrorList.Add(item);
                            }
                        }
                    }
                    else
                    {
                        // Same handling when the function name is missing from
                        // ConfigData.IndexNameSearchDic.
                        item.Display = "未知函数";
                        item.Result = null;
                        lock (mErrorLock)
                        {
                            mInsertDataErrorList.Add(item);
                        }
                    }
                }
                //send
                Common.mWebSocket.RequestIndexValue(reqDic);
            }
            else
            {
                // Without a connection, every request in the batch is marked with a connection
                // error text.
                foreach (var item in reqList)
                {
                    item.Display = "服务器未连接";
                    item.Result = null;
                    lock (mErrorLock)
                    {
                        mInsertDataErrorList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Forgets a topic. It drops the topic from mAllRequestData, drops its address from
        /// mSelReqData, and removes its id from every sheet list, not only from its own sheet's
        /// list. An unknown topic id changes nothing.
        /// </summary>
        public void ReduceRequestData(int topicId)
        {
            lock (mDataLock)
            {
                {
                    if (mAllRequestData.TryRemove(topicId, out ReqData reqData))
                    {
                        var address = reqData.Address;

                        if (mSelReqData.ContainsKey(address))
                            mSelReqData.Remove(address);

                        int k = address.LastIndexOf('!');
                        string sheetName = address.Substring(0, k);
                        if (mSheetReqData.ContainsKey(sheetName))
                        {
                            foreach (var sheetDatas in mSheetReqData)
                            {
                                sheetDatas.Value.Remove(topicId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hands over the collected list and starts a new one under mLock, so each item is returned
        /// once and later appends go to the new list.
        /// </summary>
        public List<ReqData> GetFreshData()
        {
            lock (mLock)
            {
                var data = mInsertDataList;
                mInsertDataList = new List<ReqData>();
                return data;
            }
        }

        /// <summary>
        /// Same swap for the error list, under mErrorLock.
        /// </summary>
        public List<ReqData> GetFreshErrorData()
        {
            lock (mErrorLock)
            {
                var data = mInsertDataErrorList;
                mInsertDataErrorList = new List<ReqData>();
                return data;
            }
        }

        //活动excel
        public void RefreshActiveSheet()
        {
            try
            {
                Excel.Worksheet xlSheet = (Excel.Worksheet)Common.mApplication.ActiveSheet;

                Excel.Workbook wb = Common.mApplication.ActiveWorkbook;
                // Sheet keys take the form [Book]Sheet, the same form AddRequestData cuts from a
                // cell address.
                string activeSheetName = string.Format("[{0}]{1}", wb.Name, xlSheet.Name);
                List<ReqData> reqList = new List<ReqData>();
                // Only the lookup and the clearing of results happen under mDataLock; sending
                // happens after the lock is released.
                lock (mDataLock)
                {
                    if (mSheetReqData.ContainsKey(activeSheetName))
                    {
                        var indexIds = mSheetReqData[activeSheetName];
                        foreach (int topId in indexIds)
                        {
                            RefreshData(topId, ref reqList);
                        }
                    }
                }
                if (reqList.Count > 0)
                {
                    // Listeners are told after RefreshData has already put the refresh markers
                    // into mInsertDataList and before the requests are queued.
                    mHandleFreshEvent(this, new FreshEventArgs(FreshType.FreshSheet));

                    ReceiveReqData(reqList);
                }
            }
            catch (Exception ex)
            {
                // Frame 0 of a stack trace taken here names this method, which gives the log entry
                // its source.
                StackTrace st = new StackTrace(0);
                String function = st.GetFrame(0).ToString();
                GGLogger.AddMsg(function + ": " + ex.ToString(), "Error");
            }
        }

        //选中区域
        public void RefreshSelectedCell()
        {
            try
            {
                Excel.Range selection = (Excel.Range)Common.mApplication.Selection;
                List<ReqData> reqList = new List<ReqData>();
                lock (mDataLock)
                {
                    // Every cell of the selection is looked up, and cells without a recorded
                    // request are skipped.
                    foreach (Excel.Range cell in selection)
                    {
                        // The external address, "[Book]Sheet!$A$1", is the key AddRequestData
                        // stored.
                        if (mSelReqData.TryGetValue(cell.Address[true, true, Excel.XlReferenceStyle.xlA1, true], out int topId))
                        {
                            RefreshData(topId, ref reqList);
                        }
                    }
                }
                if (reqList.Count > 0)
                {
                    mHandleFreshEvent(this, new FreshEventArgs(FreshType.FreshSheet));

                    ReceiveReqData(reqList);
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(0);
                String function = st.GetFrame(0).ToString();
                GGLogger.AddMsg(function + ": " + ex.ToString(), "Error");
            }
        }

        //活动book
        public void RefreshActiveBook()
        {
            try
            {
                // Every worksheet of the active workbook is checked, and the lock is taken once
                // per sheet rather than for the whole loop.
                Excel.Workbook wb = Common.mApplication.ActiveWorkbook;
                string name = wb.Name;
                List<ReqData> reqList = new List<ReqData>();

                foreach (Excel.Worksheet xlSheet in wb.Worksheets)
                {
                    string sheetName = string.Format("[{0}]{1}", name, xlSheet.Name);
                    lock (mDataLock)
                    {
                        if (mSheetReqData.ContainsKey(sheetName))
                        {
                            var indexIds = mSheetReqData[sheetName];
                            foreach (int topId in indexIds)
                            {
                                RefreshData(topId, ref reqList);
                            }
                        }
                    }
                }
                if (reqList.Count > 0)
                {
                    mHandleFreshEvent(this, new FreshEventArgs(FreshType.FreshBook));

                    ReceiveReqData(reqList);
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace(0);
                String function = st.GetFrame(0).ToString();
                GGLogger.AddMsg(function + ": " + ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Clears Result and ResponseDate on the stored request and adds it to reqDatas for
        /// resending. It also adds a separate ReqData to mInsertDataList that carries only TopicId
        /// and has NeedRefresh set, for the consumer. An unknown topic id adds nothing.
        /// </summary>
        private void RefreshData(int topicId, ref List<ReqData> reqDatas)
        {
            if (mAllRequestData.TryGetValue(topicId, out ReqData reqdata))
            {
                ReqData data = new ReqData() { TopicId = topicId };
                reqdata.Result = null;
                reqdata.ResponseDate = null;
                reqDatas.Add(reqdata);
                data.NeedRefresh = true;
                lock (mLock)
                {
                    mInsertDataList.Add(data);
                }
            }
        }

        //所有的都结束
        private void OnHandleFreshEvent(object sender, FreshEventArgs e)
        {
            // Passes events from Common.FreshEventToRequest on to this class's subscribers, with
            // this object as the sender.
            mHandleFreshEvent(this, e);
        }

        private void OnHandleResponseIndexValue(object sender, IndexValueEventArgs e)
        {
            //插入处理
            // Responses use the same Init/Waiting/Fetching handshake as requests, but with their
            // own state field FreshState.
            foreach (var item in e.Res)
            {
                ResQueue.Enqueue(item);
            }
            var nProcessState = Interlocked.Exchange(ref FreshState, (int)ProcessState.Waiting);
            if (nProcessState == (int)ProcessState.Init)
            {
                // Null starts the first round, which only pauses in InsertResIndexValue before the
                // first drain.
                StartThreadDealData(null);
            }
        }

        /// <summary>
        /// One round of the response loop: it stores indexValueList, and its continuation either
        /// drains everything queued so far into a new round or, if nothing new arrived, returns the
        /// state to Init.
        /// </summary>
        private void StartThreadDealData(List<IndexValueResponse> indexValueList)
        {
            Task.Run(new Action(() =>
            {
                InsertResIndexValue(indexValueList);
            })).GetAwaiter().OnCompleted(() =>
            {
                //还有数据继续执行
                //再次判断队列数据
                var nProcessState = Interlocked.Exchange(ref FreshState, (int)ProcessState.Fetching);
                if (nProcessState == (int)ProcessState.Waiting)
                {
                    // Only the count seen now is taken; responses added meanwhile stay queued, and
                    // the Waiting their sender sets brings another round. Unlike the request loop,
                    // there is no chunk limit here.
                    int count = ResQueue.Count;
                    List<IndexValueResponse> pendingList = new List<IndexValueResponse>();
                    for (int i = 0; i < count; i++)
                    {
                        ResQueue.TryDequeue(out var item);
                        pendingList.Add(item);
                    }
                    StartThreadDealData(pendingList);
                }
                else if (Interlocked.CompareExchange(ref FreshState, (int)ProcessState.Init, (int)ProcessState.Fetching) != (int)ProcessState.Fetching)
                {
                    // Waiting was set after the Fetching exchange: another round takes it.
                    StartThreadDealData(new List<IndexValueResponse>());
                }
                else
                {
                    // Raised once each time the loop goes idle, after the last responses have been
                    // stored.
                    mHandleFreshEvent(this, new FreshEventArgs(FreshType.FreshNewData));
                }
            });
        }

        /// <summary>
        /// Copies each response onto its stored ReqData through SetResponseData and adds that same
        /// object to mInsertDataList. Responses for topics no longer in mAllRequestData, such as
        /// those removed by ReduceRequestData, are dropped.
        /// </summary>
        private void InsertResIndexValue(List<IndexValueResponse> indexValueList)
        {
            if (indexValueList != null)
            {
                foreach (var item in indexValueList)
                {
                    if (mAllRequestData.TryGetValue(item.TopicId, out ReqData reqData))
                    {
                        reqData.SetResponseData(item);
                        lock (mLock)
                        {
                            mInsertDataList.Add(reqData);
                        }
                    }
                }
            }
            else
            {
                // The null first round only pauses for 10 ms, which gives more responses time to
                // queue before the first drain.
                Thread.Sleep(10);
            }
        }
    }
}
