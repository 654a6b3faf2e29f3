/*
 * Keeps one WebSocketSharp connection to a data server, sends protobuf PushRequest messages over
 * it, and routes binary PushResponse replies back by request id. StartConnect builds a signed URL
 * and connects. On open, the static data files are requested and a keep-alive timer starts; after
 * an unexpected close, a one-shot timer reconnects 10 seconds later until a counter runs out. Each
 * request sent by the Request methods is stored in mRequestCheckSum under its ReqId, and a reply
 * is handled only when its checksum matches the stored one. Static-file replies go to ConfigData
 * setters, index replies become IndexValueResponse lists raised through ResponseIndexValueEvent,
 * and server notices drive re-login, permission, logout and update status events.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Com.Dallerel.Plugin.Proto;
using Google.Protobuf;
using WebSocketSharp;
using Newtonsoft.Json;


namespace PriroTra
{
    public class GGWebSocket
    {
        /// <summary>
        /// Rebuilt by StartConnect when it is null or freshToken is set. CloseConnect sets it to
        /// null only when the socket was still alive.
        /// </summary>
        private WebSocket ws = null;
        /// <summary>
        /// Close code sent on every deliberate close; OnCloseEventHandle compares against it so
        /// that these closes do not start the reconnect timer.
        /// </summary>
        const ushort ManualClose = 4999;
        /// <summary>
        /// Counter appended by NextChecksum. It is reset to 0 at each StartConnect and incremented
        /// under mSocketLock.
        /// </summary>
        private long mReqCount = 0;
        
        /// <summary>
        /// Set true in OnOpenEventHandle and false in OnCloseEventHandle; IsConnect only reads it.
        /// </summary>
        private bool isConnect = false;

		
		public event EventHandler<IndexValueEventArgs> ResponseIndexValueEvent;
        /// <summary>
        /// Wraps the list in IndexValueEventArgs and raises the event synchronously on the calling
        /// thread, which for index replies is a thread-pool task started in OnMessageEventHandle.
        /// </summary>
        public void SendResponseIndexValue(List<IndexValueResponse> resList)
        {
            IndexValueEventArgs evtArgs = new IndexValueEventArgs(resList);
            this.ResponseIndexValueEvent?.Invoke(this, evtArgs);
        }

        public event EventHandler<WebsocketConnectEventArgs> WebsocketStatusEvent;
        /// <summary>
        /// Raises WebsocketStatusEvent synchronously. msg defaults to empty; NoticeHandle uses it
        /// for the login error text or the update version.
        /// </summary>
        public void SendWebSocketStatus(ConnectStatus s, string msg = "")
        {
			WebsocketConnectEventArgs evtArgs = new WebsocketConnectEventArgs(s, msg);
            this.WebsocketStatusEvent?.Invoke(this, evtArgs);
        }

        /// <summary>
        /// SyncSend marshals sends onto this context, so it must be assigned before SyncSend is
        /// called.
        /// </summary>
        public SynchronizationContext mSocketContext{get; set;}
        private Object mSocketLock = new Object();
        private Object mNoticeLock = new Object();


		private GGNetwork net = new GGNetwork();

		/// <summary>
		/// Filled by Common.GetGGServers on every StartConnect; an empty URL makes StartConnect
		/// return without connecting.
		/// </summary>
		private string mSocketUrl = "";
		private string appKey = "";
		private string secretKey = "";
		/// <summary>
		/// Used both as product_id in the signed query and as the prefix of the device id before
		/// hashing.
		/// </summary>
		private readonly string productId = "plugin";

		
		/// <summary>
		/// Each static request pairs one of these MsgCode values with the matching ReqId string
		/// below. Replies are routed by ReqId, not by MsgCode.
		/// </summary>
		private readonly int mIndexLevelMsgCode = 6001; //指标分级数据
		private readonly int mIndexInfoMsgCode = 6002; //指标信息
		private readonly int mParamsMsgCode = 6003; //参数信息
		private readonly int mStockCodeMsgCode = 9001; //标的信息
		private readonly int mBelongCodeMsgCode = 9002; //指标归属
		private readonly int mTradeDateMsgCode = 9003; //交易日信息
        private readonly int mPermissionMsgCode = 9004; //获取用户权限
        private readonly int mReqIndexCode = 8001; // 指标值
        /// <summary>
        /// Message codes used by RequestOrganFile and RequestResearcherFile.
        /// </summary>
        private readonly int mReqOrganCode = 9005;
        private readonly int mReqResearcherCode = 9006;
        private readonly int mReqNoticeCode = 9007;


        /// <summary>
        /// Fixed ReqId strings. ResponseHandle compares reply ids against these to pick the
        /// ConfigData setter, and mNoticeId is matched for notices that have no stored request.
        /// </summary>
        private readonly string mIndexLevelId = "indexLevelReq";
        private readonly string mIndexInfoId = "indexInfoReq";
        private readonly string mParamsId = "paramsReq";
        private readonly string mStockCodeId = "bkcodeReq";
        private readonly string mBelongCodeId = "belongCodeReq";
        private readonly string mTradeDateId = "tradeDateReq";
        private readonly string mPermissionId = "permissionReq";
        private readonly string mOrganId = "organReq";
        private readonly string mResearcherId = "researcherReq";
        private readonly string mNoticeId = "noticeReq";



        /// <summary>
        /// Last request sent for each ReqId. A reply is processed only if its ReqId is found here
        /// and its Checksum equals the stored one, so sending a static request again replaces the
        /// earlier entry and a late reply to the old one is dropped.
        /// </summary>
        private ConcurrentDictionary<string, PushRequest> mRequestCheckSum = new ConcurrentDictionary<string, PushRequest>();
        /// <summary>
        /// For each index ReqId, the number of reply messages handled so far. Entries are removed
        /// once this equals the reply's Append value.
        /// </summary>
        private ConcurrentDictionary<string, int> mIndexValueRequestCount = new ConcurrentDictionary<string, int>();
        /// <summary>
        /// For each index ReqId, the map from security code to the topic ids that receive its
        /// values. ReqId keys compare ignoring case.
        /// </summary>
        private ConcurrentDictionary<string, Dictionary<string, List<int>>> mIndexValueRequest = new ConcurrentDictionary<string, Dictionary<string, List<int>>>(StringComparer.OrdinalIgnoreCase);


        //TimeOut:指定 timerTimeout 事件之间的时间间隔 单位：毫秒
        private System.Timers.Timer pingTimer = new System.Timers.Timer(50000);
        /// <summary>
        /// One-shot 10 second reconnect delay, started only by OnCloseEventHandle.
        /// </summary>
        private System.Timers.Timer reConTimer = new System.Timers.Timer(10000);

        /// <summary>
        /// Remaining reconnect budget: it drops on every close and is reset to 10000 on every
        /// successful open. At zero or below, an unexpected close reports OutMaxConnectCount and
        /// stops retrying.
        /// </summary>
        private int MaxConnectCount = 10000;

        /// <summary>
        /// Wires both timers. The ping timer repeats but stays disabled until a connection opens;
        /// the reconnect timer fires once per Start.
        /// </summary>
        public GGWebSocket()
        {
            pingTimer.Elapsed += new ElapsedEventHandler(OnPing);
            pingTimer.AutoReset = true;
            pingTimer.Enabled = false;

            reConTimer.Elapsed += new ElapsedEventHandler(OnTimeout);
            reConTimer.AutoReset = false;
        }

        public bool IsConnect()
        {
            return isConnect;
        }

		/// <summary>
		/// Reuses the existing socket unless it is null or freshToken is true. In the reuse case it
		/// only closes a live connection and reconnects the same object, which keeps the URL and
		/// token the object was built with; freshToken true builds a new signed URL with the
		/// current Common.mToken.
		/// </summary>
		public void StartConnect(bool freshToken = false)
		{
            mReqCount = 0;
            // Ping stays off until OnOpenEventHandle enables it again.
            pingTimer.Enabled = false;
            // The server URL and key pair are reloaded on every call, but they only take effect
            // when a new WebSocket is built below.
            Common.GetGGServers(ref mSocketUrl, ref appKey, ref secretKey);

            if (string.IsNullOrEmpty(mSocketUrl))
			{
				return;
			}

			if (ws == null || freshToken)
			{
				if (ws != null && ws.IsAlive)
				{
					// Closed with ManualClose so the old socket's close handler does not schedule
					// a reconnect.
					ws.Close(ManualClose);
				}
				// The device id is productId, an underscore and the MAC address, passed through
				// Common.GetStringMd5Code.
				var device = productId + '_' + Common.GetMacAddress();
				device = Common.GetStringMd5Code(device);
				string val = string.Format("client_id={0}&product_id={1}&product_version={2}&token={3}", device, productId, "4.0.13", Common.mToken);
				// Common.MakeSign gets the path, method, query text and key pair; its result
				// becomes the whole query string of the socket URL.
				var sign = Common.MakeSign("/", "GET", val, appKey, secretKey);
				var path = mSocketUrl + "?" + sign;
				ws = new WebSocket(path);

				// Handlers are attached once per WebSocket object, so reconnecting the same object
				// does not add them twice.
				ws.OnOpen += new EventHandler(OnOpenEventHandle);
				ws.OnMessage += new EventHandler<MessageEventArgs>(OnMessageEventHandle);
				ws.OnError += new EventHandler<WebSocketSharp.ErrorEventArgs>(OnErrorEventHandle);
				ws.OnClose += new EventHandler<CloseEventArgs>(OnCloseEventHandle);

				// The proxy is an http URI built from the stored address and port, used with the
				// stored user name and password.
				if (Common.mProxySettings.HasProxy() && Common.mProxySettings.UseProxy == true)
				{
					var uri = new UriBuilder("http", Common.mProxySettings.ProxyAddress, Common.mProxySettings.ProxyPort);
					var urlStr = uri.ToString();
					
					ws.SetProxy(urlStr, Common.mProxySettings.ProxyUserName, Common.mProxySettings.ProxyPasswd);
				}
			}
			else
			{
				// Closing with ManualClose before Connect keeps this close from starting the
				// reconnect timer.
				if(ws.IsAlive)
				{
					ws.Close(ManualClose);
				}
            }

            // WebSocketSharp's Connect blocks until the handshake ends. On success
            // OnOpenEventHandle runs on this path and sends the static requests.
            ws.Connect();
            
        }

        /// <summary>
        /// Setting ws to null makes the next StartConnect build a new signed socket. When the
        /// socket is not alive, it is left in place.
        /// </summary>
        public void CloseConnect()
		{
			if (ws != null && ws.IsAlive)
			{
				ws.Close(ManualClose);
                ws = null;
			}			
		}

        //开启连接
        private void OnOpenEventHandle(object sender, EventArgs e)
        {
            // Ping starts before the static requests go out; each of them is sent directly from
            // this handler's thread.
            pingTimer.Enabled = true;
            //处理静态数据
            SubscribeStaticDataFile();
            // A successful open restores the full reconnect budget.
            MaxConnectCount = 10000;
            isConnect = true;
            GGLogger.AddMsg("数据服务器连接成功....", "info");
        }

        //消息通知
        private void OnMessageEventHandle(object sender, MessageEventArgs e)
        {
            // Text and ping frames are ignored; only binary frames are parsed as PushResponse.
            if (e.IsText)
            {

            }
            else if (e.IsPing)
            {

            }
            else if(e.IsBinary)
            {
                // Parsing runs on the receive thread, while handling moves to a thread-pool task,
                // so several replies can be processed at the same time. This is why the request
                // maps are concurrent dictionaries.
                var response = PushResponse.Parser.ParseFrom(e.RawData);              
                Task.Run(() => { ResponseHandle(response); });
            }
        }

        //收到错误信息
        private void OnErrorEventHandle(object sender, WebSocketSharp.ErrorEventArgs e)
        {
            // Errors are only logged; reconnects are driven by OnCloseEventHandle.
            GGLogger.AddMsg("数据服务器收到错误信息：" + e.Message, "info");
        }

        //连接断开
        private void OnCloseEventHandle(object sender, CloseEventArgs e)
        {
            // The budget drops on every close, manual closes included. Only a close code other
            // than ManualClose reports a failure and starts the reconnect timer.
            isConnect = false;
            MaxConnectCount--;
            pingTimer.Enabled = false;
            if (e.Code != ManualClose)
            {
                // Example: with the budget at 1, this close brings it to 0, so OutMaxConnectCount
                // is raised and no timer starts.
                if(MaxConnectCount <= 0)
				{
                    GGLogger.AddMsg("数据服务器链接 超出最大链接次数", "info");
                    SendWebSocketStatus(ConnectStatus.OutMaxConnectCount, "");
                    return;
                }
                GGLogger.AddMsg("数据服务器断开连接尝试10s重连...." + e.Code + " " + e.Reason, "info");
                SendWebSocketStatus(ConnectStatus.Failed, "");
                reConTimer.Start();
            }
        }

        /// <summary>
        /// Runs on a timer thread 10 seconds after an unexpected close. It passes freshToken false,
        /// so the current socket object and its URL are reused.
        /// </summary>
        public void OnTimeout(object source, ElapsedEventArgs e)
        {
            reConTimer.Enabled = false;
            StartConnect(false);            
        }

        /// <summary>
        /// Every 50 seconds while enabled, sends the text "{}" if the socket is alive.
        /// </summary>
        public void OnPing(object source, ElapsedEventArgs e)
        {
            if (ws != null && ws.IsAlive)
            {
                ws.Send("{}");
            }
        }

        /// <summary>
        /// Serializes the protobuf request and sends it as a binary frame; ws must already have
        /// been created by StartConnect.
        /// </summary>
        public void SendRequest(PushRequest req)
        {
            ws.Send(req.ToByteArray());
        }

        /// <summary>
        /// Matches the callback shape that SynchronizationContext.Send expects and casts the state
        /// back to PushRequest.
        /// </summary>
        public void SendUpdateEvent(object req)
        {
            SendRequest((PushRequest)req);
        }

        public void SyncSend(PushRequest req)
        {
            // SynchronizationContext.Send runs the callback on that context and waits for it to
            // finish.
            mSocketContext.Send(this.SendUpdateEvent, req);
        }

        //请求静态文件
        public void SubscribeStaticDataFile()
        {
            // Requests the eight static files in this order. Replies come back independently and
            // are matched by ReqId, so the order only affects send order. The permission request
            // is not in this list.
            RequestParamsFile();//参数文件
            RequestIndexLevelFile();//指标分级文件
            RequestIndexInfoFile();//指标信息文件
            RequestBkCodeFile(); //标的代码文件
            RequestBelongCodeFile();//归属文件
            RequestTradeDateFile();//交易日信息
            RequestOrganFile();//机构数据
            RequestResearcherFile();//研究员数据
        }

        /// <summary>
        /// Same pattern as every static request: a fixed ReqId, a Checksum made of the ReqId plus
        /// the current time down to ten-thousandths of a second, Type 1, and ConfigData's stored
        /// timestamp for that file.
        /// </summary>
        private void RequestIndexLevelFile()
        {

			PushRequest req = new PushRequest
			{
				ReqId = this.mIndexLevelId,
				MsgCode = mIndexLevelMsgCode,
				Checksum = this.mIndexLevelId + DateTime.Now.ToString("yyyyMMddHHmmssffff"),
				Type = 1,
				Timestamp = PriroTra.protoSrc.ConfigData.IndexLevelTimestamp
			};
			// Storing under the fixed ReqId replaces any earlier request of this kind, so
			// ResponseHandle accepts only the newest checksum.
			mRequestCheckSum.AddOrUpdate(this.mIndexLevelId, req, (k, v) => { return req; });
			// The request is stored before it is sent, so even a very fast reply finds it.
			SendRequest(req);

		}


        //请求指标文件
        private void RequestIndexInfoFile()
        {
			// Type 1 marks a static file request; index value requests use 2 or 3 from GetFunType.
			PushRequest req = new PushRequest
			{
				ReqId = this.mIndexInfoId,
				MsgCode = mIndexInfoMsgCode,
				Checksum = this.mIndexInfoId + DateTime.Now.ToString("yyyyMMddHHmmssffff"),
				Type = 1,
				Timestamp = PriroTra.protoSrc.ConfigData.IndexInfoTimestamp
			};
			mRequestCheckSum.AddOrUpdate(this.mIndexInfoId, req, (k, v) => { return req; });
			SendRequest(req);
		}

        //请求证券代码文件
        private void RequestBkCodeFile()
        {
			// Uses the bkcode ReqId, which ResponseHandle routes to SetStockInfoData.
			PushRequest req = new PushRequest
			{
				ReqId = this.mStockCodeId,
				MsgCode = mStockCodeMsgCode,
				Checksum = this.mStockCodeId + DateTime.Now.ToString("yyyyMMddHHmmssffff"),
				Type = 1,
				Timestamp = PriroTra.protoSrc.ConfigData.StockInfoTimestamp
			};
			mRequestCheckSum.AddOrUpdate(this.mStockCodeId, req, (k, v) => { return req; });
			SendRequest(req);
		}

        //请求归属字段
        private void RequestBelongCodeFile()
        {
			// Reply goes to SetBelongCodeData.
			PushRequest req = new PushRequest
			{
				ReqId = this.mBelongCodeId,
				MsgCode = mBelongCodeMsgCode,
				Checksum = this.mBelongCodeId + DateTime.Now.ToString("yyyyMMddHHmmssffff"),
				Type = 1,
				Timestamp = PriroTra.protoSrc.ConfigData.BelongCodeTimeStamp
			};
			mRequestCheckSum.AddOrUpdate(this.mBelongCodeId, req, (k, v) => { return req; });
			SendRequest(req);
		}

        //交易日文件
        private void RequestTradeDateFile()
        {
			// Reply goes to SetDateInfoData.
			PushRequest req = new PushRequest
			{
				ReqId = mTradeDateId,
				MsgCode = mTradeDateMsgCode,
				Checksum = this.mTradeDateId + DateTime.Now.ToString("yyyyMMddHHmmssffff"),
				Type = 1,
				Timestamp = PriroTra.protoSrc.ConfigData.DateInfoTimeStamp
			};
			mRequestCheckSum.AddOrUpdate(this.mTradeDateId, req, (k, v) => { return req; });
			SendRequest(req);
		}

        //权限数据
        private void RequestPermissionFile()
        {
			// Timestamp is 0 here rather than a stored ConfigData value.
			PushRequest req = new PushRequest
			{
				ReqId = mPermissionId,
				MsgCode = mPermissionMsgCode,
				Checksum = this.mPermissionId + DateTime.Now.ToString("yyyyMMddHHmmssffff"),
				Type = 1,
				Timestamp = 0
			};
			mRequestCheckSum.AddOrUpdate(this.mPermissionId, req, (k, v) => { return req; });
			SendRequest(req);
		}

        //参数表
        private void RequestParamsFile()
        {
			// Sent first by SubscribeStaticDataFile; reply goes to SetParamsInfoData.
			PushRequest req = new PushRequest
			{
				ReqId = this.mParamsId,
				MsgCode = mParamsMsgCode,
				Checksum = this.mParamsId + DateTime.Now.ToString("yyyyMMddHHmmssffff"),
				Type = 1,
				Timestamp = PriroTra.protoSrc.ConfigData.ParamsTimeStamp
			};
			mRequestCheckSum.AddOrUpdate(this.mParamsId, req, (k, v) => { return req; });
			SendRequest(req);
		}

        private void RequestOrganFile()
        {
			// Reply goes to SetOrganData.
			PushRequest req = new PushRequest
			{
				ReqId = this.mOrganId,
				MsgCode = mReqOrganCode,
				Checksum = this.mOrganId + DateTime.Now.ToString("yyyyMMddHHmmssffff"),
				Type = 1,
				Timestamp = PriroTra.protoSrc.ConfigData.OrganTimeStamp
			};
			mRequestCheckSum.AddOrUpdate(this.mOrganId, req, (k, v) => { return req; });
			SendRequest(req);
		}

		private void RequestResearcherFile()
		{
			// Reply goes to SetResearcherData.
			PushRequest req = new PushRequest
			{
				ReqId = this.mResearcherId,
				MsgCode = mReqResearcherCode,
				Checksum = this.mResearcherId + DateTime.Now.ToString("yyyyMMddHHmmssffff"),
				Type = 1,
				Timestamp =  PriroTra.protoSrc.ConfigData.ResearcherTimeStamp
			};
			mRequestCheckSum.AddOrUpdate(this.mResearcherId, req, (k, v) => { return req; });
			SendRequest(req);
		}


		
		/// <summary>
		/// Builds a per-request checksum from the current time text and the counter, under
		/// mSocketLock, so two requests made in the same ten-thousandth of a second still differ.
		/// Example: the third call after StartConnect appends 3 to the time text.
		/// </summary>
		private string NextChecksum()
        {
            string ret = "";
            lock (mSocketLock)
            {
                try
                {
                    mReqCount++;
                }
                catch
                {
                    mReqCount = 0;
                }
                ret = DateTime.Now.ToString("yyyyMMddHHmmssffff") + mReqCount;
            }
            return ret;
        }

        /// <summary>
        /// Names listed in Common.TimeFnc become Type 3, which IndexValueResponse decodes as a
        /// dated series. All other names are Type 2 and give a single value.
        /// </summary>
        private Int32 GetFunType(string funcName)
        {
            if (Common.TimeFnc.Contains(funcName))
            {
                return 3;
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// Looks up the function's security type in Common.SecurityType and returns -1 when the
        /// name is absent.
        /// </summary>
        private Int32 GetSecurityType(string funcName)
        {
            if(Common.SecurityType.ContainsKey(funcName))
            {
                return Common.SecurityType[funcName];
            }
            return -1;
        }

        /// <summary>
        /// Keys of mergeDic are "function@params" strings, and keys without '@' are skipped. For
        /// each inner entry, one request is sent with one index id and all security codes of that
        /// entry's map. Three maps are registered under the generated ReqId so that replies can be
        /// matched, sent on to topic ids and counted.
        /// </summary>
        public void RequestIndexValue(Dictionary<string, Dictionary<Int64,Dictionary<string, List<int>>>> mergeDic)
        {
			
			foreach (var keyValue in mergeDic)
            {
                // Only the first two '@' parts are read here.
                var funcnames = keyValue.Key.Split('@');
                if(funcnames.Count() <= 1)
                {
                    continue;
                }
                var funcName = funcnames[0];
				var funcParams = funcnames[1];
                foreach (var indexValue in keyValue.Value)
                {
                    // A fresh checksum per index gives each request in the loop its own ReqId.
                    var checksum = NextChecksum();

					PushRequest req = new PushRequest
					{
						MsgCode = this.mReqIndexCode,
						Checksum = checksum,
                        Type = GetFunType(funcName),
                        Function = funcName,
                        SecurityType = GetSecurityType(funcName),
						Timestamp = 0,
						Params = funcParams
					};

                    // Example: key "F@P", checksum C and index 17 give ReqId "F@P@C17", which
                    // IndexValueResponse later splits into three parts and reads "P" as options
                    // JSON. Key "F@" with empty params gives "F@C17", which has two parts, so the
                    // defaults apply.
                    if(string.IsNullOrEmpty(funcParams))
					{
						req.ReqId = keyValue.Key + checksum;
                    }
                    else
                    {
						req.ReqId = keyValue.Key + "@" + checksum;
					}
					var key = indexValue.Key;
                    req.ReqId += key.ToString();


                    req.IndexId.Add(key);

					foreach (var code in indexValue.Value)
					{
						req.SecCode.Add(code.Key);
					}

					// The inner map is stored as given, keyed by ReqId. IndexValueResponse uses it
					// to filter returned codes and to fan values out to topic ids.
					this.mIndexValueRequest.AddOrUpdate(req.ReqId, indexValue.Value, (k, v) => { return indexValue.Value; });
					this.mRequestCheckSum.AddOrUpdate(req.ReqId, req, (k, v) => { return req; });
					// The reply counter for this ReqId starts at 0.
					this.mIndexValueRequestCount.AddOrUpdate(req.ReqId, 0, (k, v) => { return 0; });

					SendRequest(req);
                }              
            }
        }

        /// <summary>
        /// Returns the length of the repeated field that matches the pb type name. An unknown name
        /// gives 0, which makes GetIndexVal return the fill text.
        /// </summary>
        private int GetIndexValCount(IndexValue indexValue, string pb)
        {
            if(pb == "string")
            {
                return indexValue.Sa.Count;
            }
            else if(pb == "int32")
            {
                return indexValue.Ia.Count;
            }
            else if(pb == "sint32")
            {
                return indexValue.Sia.Count;
            }
            else if(pb == "int64")
            {
                return indexValue.La.Count;
            }
            else if(pb == "sint64")
            {
                return indexValue.Sla.Count;
            }
            else if(pb == "float")
            {
                return indexValue.Fa.Count;
            }
            else if(pb == "double")
            {
                return indexValue.Da.Count;
            }
            return 0;
        }

        /// <summary>
        /// Returns the value at position index only when index is below count, curFlag is below
        /// flagNum, and the flag at curFlag is 1. Otherwise it returns "" when dateFill is 2 and
        /// "NULL" for any other fill. Numeric values are divided by 10 to the power Decimal: int32
        /// 12345 with Decimal 2 gives 123.45 as a double. The text of the result is then looked up
        /// in RangeDic for a replacement.
        /// </summary>
        private object GetIndexVal(IndexValue indexValue, IndexInfo indexInfo, int index, int count, int curFlag, int flagNum, int dateFill)
        {
            string indexValType = indexInfo.PbType;
            if(count > index && flagNum > curFlag &&  indexValue.Flag[curFlag] == 1)
            {
                // Stays "" for an unknown pb type that passes the checks above.
                object val = "";
                var decDivider = indexInfo.Decimal > 0 ? Math.Pow(10, indexInfo.Decimal) : 1;
                if(indexValType == "string")
                {
                    val = indexValue.Sa[index];
                }
                else if(indexValType == "int32")
                {
                    val = indexValue.Ia[index] / decDivider;
                }
                else if(indexValType == "sint32")
                {
                    val = indexValue.Sia[index] / decDivider;
                }
                else if(indexValType == "int64")
                {
                    val = indexValue.La[index] / decDivider;
                }
                else if(indexValType == "sint64")
                {
                    val = indexValue.Sla[index] / decDivider;
                }
                else if(indexValType == "float")
                {
                    val = (double)indexValue.Fa[index] / decDivider;
                }
                else if(indexValType == "double")
                {
                    val = (double)indexValue.Da[index] / decDivider;
                }

                object obj;
                // RangeDic keys are matched against the value's ToString, so a double 1 matches
                // the key "1".
                if (indexInfo.RangeDic.Count > 0 && indexInfo.RangeDic.TryGetValue(val.ToString(), out obj))
                {
                    val = obj;
                }
                return val;
            }
            else
            {
                if(dateFill == 2)
                {
                    return "";
                }
                else
                {
                    return "NULL";
                }
                
            }
        }

		/// <summary>
		/// Handles one reply message for an index ReqId. It decompresses the body into IndexData,
		/// reads the layout options for Type 3, and builds one IndexValueResponse per returned code
		/// and index that was requested, copied once per topic id. It then counts the message,
		/// drops the request maps once the count reaches Append, and raises
		/// ResponseIndexValueEvent. Replies whose ReqId is no longer in mIndexValueRequest are only
		/// logged.
		/// </summary>
		private void IndexValueResponse(PushResponse response, int type)
		{
			Dictionary<string, List<int>> codeDic;

			if (this.mIndexValueRequest.TryGetValue(response.ReqId, out codeDic))
			{
				try
				{
					// The body is decompressed by Common.DecompressParseFromStream before protobuf
					// parsing.
					var unCompress = Common.DecompressParseFromStream(new MemoryStream(response.Body.ToByteArray()));
					var indexData = IndexData.Parser.ParseFrom(unCompress);
					var append = indexData.Append;
					var status = indexData.Code;
					// Defaults when no options are given: layout 1 (a single column), mRCMark 1
					// (values in the order of indexData.Date) and date fill 1 ("NULL" for gaps).
					int mLayout = 1, mRCMark = 1, mDateFill = 1;

					// Options come from the params JSON inside the ReqId. Keys 307, 305 and 303
					// set mLayout, mRCMark and mDateFill when their values parse as int; a
					// two-part ReqId keeps the defaults.
					if (type == 3)
					{
						var param = response.ReqId.Split('@').ToList();
						if (param.Count > 2)
						{
							// The JSON must be an object with integer keys; otherwise
							// deserialization throws, the outer catch logs it, and this message is
							// not counted.
							var paramDic = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<int, object>>(param[1]);
							object obj;
							int value;
							if (paramDic.TryGetValue(307, out obj) && int.TryParse(obj.ToString(), out value))
							{
								mLayout = value;
							}
							if (paramDic.TryGetValue(305, out obj) && int.TryParse(obj.ToString(), out value))
							{
								mRCMark = value;
							}
							if (paramDic.TryGetValue(303, out obj) && int.TryParse(obj.ToString(), out value))
							{
								mDateFill = value;
							}
						}					
					}


                    List<IndexValueResponse> resList = new List<IndexValueResponse>();

					// Status 0 carries data. Any other status becomes an error text sent to every
					// topic of every requested code.
					if (status == 0)
					{
						// columns is the number of dates over which each Type 3 value series is
						// spread.
						var columns = indexData.Date.Count;
						var codes = indexData.SecCode.ToList();
						var indexs = indexData.IndexId.ToList();
						// Val is ordered code first: for codes A,B and indexes X,Y it holds AX,
						// AY, BX, BY. j advances for every pair, even skipped ones, so positions
						// stay aligned.
						int j = 0;
						foreach (var code in codes)
						{
							foreach (var index in indexs)
							{
								var indexValue = indexData.Val[j];
								j++;
								// Codes the server returns that this request did not ask for are
								// skipped.
								if (codeDic.ContainsKey(code))
								{
									var indexRes = new IndexValueResponse();

									//指标信息
									IndexInfo indexInfo;
									// Index ids missing from ConfigData.IndexInfoDic produce no
									// output for that pair.
									if (PriroTra.protoSrc.ConfigData.IndexInfoDic.TryGetValue(index, out indexInfo))
									{
										indexRes.Code = code;
										indexRes.Index = indexInfo.Ename;
										string indexValType = indexInfo.PbType;
										// An empty Flag list means no data and gives the no-data
										// text with status 1001.
										var indexValCnt = indexValue.Flag.Count;
										if (indexValCnt > 0)
										{
											// SecCount[i - 1] is the number of flag slots the date
											// loop below steps over before reading date i.
											var indexSecCount = indexValue.SecCount.ToList();
											var indexCount = this.GetIndexValCount(indexValue, indexValType);
                                            // Type 2 returns only the first value, read at flag 0
                                            // and value 0.
                                            if (type == 2)
                                            {
                                                indexRes.Display = this.GetIndexVal(indexValue, indexInfo, 0, indexCount, 0, indexValCnt, mDateFill);
                                            }
                                            else if(type == 3)
                                            {
                                                Array dateValArr, dateArr;
                                                // The first date (or the last when reversed) goes
                                                // into Display, so the value array holds one column
                                                // fewer than the date array. With columns = 4 and
                                                // layout 1, values are 3x1 and dates are 4x1.
                                                if (mLayout == 1)
                                                {
                                                    // With columns = 0, the length -1 makes
                                                    // CreateInstance throw, and the outer catch logs it.
                                                    dateValArr = Array.CreateInstance(typeof(object), (columns - 1), 1);
                                                    dateArr = Array.CreateInstance(typeof(object), columns, 1);
                                                }
                                                else
                                                {
                                                    // Other layouts make a single row: values 1 x
                                                    // (columns - 1) and dates 1 x columns.
                                                    dateValArr = Array.CreateInstance(typeof(object), 1, columns - 1);
                                                    dateArr = Array.CreateInstance(typeof(object), 1, columns);
                                                }

                                                // k2 counts flag slots passed and k1 counts stored
                                                // values passed, since the typed arrays hold entries
                                                // only for non-zero flags. Example: flags [1,0,1,1],
                                                // SecCount [1,2]. Date 0 reads flag 0 and value 0.
                                                // Date 1 steps over slot 0 to k2 = 1, k1 = 1, where
                                                // flag 1 is 0 and gives the fill. Date 2 steps over
                                                // slots 1 and 2 to k2 = 3, k1 = 2, and reads value
                                                // 2.
                                                int k1 = 0, k2 = 0;
                                                for (var i = 0; i < columns; i++)
                                                {
                                                    // Stepping happens only while i is below the flag
                                                    // count, and k2 never passes that count.
                                                    if (indexValCnt > i && i > 0)
                                                    {
                                                        var cnt = indexSecCount[i - 1];
                                                        for (var j1 = 0; j1 < cnt; j1++)
                                                        {
                                                            if (indexValCnt > k2)
                                                            {
                                                                if (indexValue.Flag[k2] != 0)
                                                                {
                                                                    k1++;
                                                                }
                                                                k2++;
                                                            }
                                                        }
                                                    }
                                                    // Missing values come back as "" or "NULL" depending
                                                    // on mDateFill, and the returned value is looked up
                                                    // in RangeDic once more here.
                                                    object outVal = this.GetIndexVal(indexValue, indexInfo, k1, indexCount, k2, indexValCnt, mDateFill);
                                                    object obj;
                                                    if (indexInfo.RangeDic.Count > 0 && indexInfo.RangeDic.TryGetValue(outVal.ToString(), out obj))
                                                    {
                                                        outVal = obj;
                                                    }

                                                    // Date entries become text. Plain yyyyMMdd text is
                                                    // rewritten as yyyy-MM-dd, text already holding '/'
                                                    // or '-' is kept, and a parse failure is logged and
                                                    // leaves the original text.
                                                    var timeStamp = indexData.Date[i];
                                                    string outDate = timeStamp.ToString();
                                                    try
                                                    {
                                                        if(!outDate.Contains("/") && !outDate.Contains("-"))
                                                        {
                                                            var date = DateTime.ParseExact(outDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                                                            outDate = date.ToString("yyyy-MM-dd");
                                                        }
                                                    }
                                                    catch(Exception e)
                                                    {
                                                        var st = new System.Diagnostics.StackTrace();
                                                        GGLogger.AddMsg(st.GetFrame(0).ToString() + ": " + e.ToString(), "Error");
                                                    }
                                                    // mRCMark 1 keeps the order of the dates: date 0
                                                    // becomes Display, and date i goes to value slot i -
                                                    // 1 and date slot i.
                                                    if(mRCMark == 1)
                                                    {
                                                        if (mLayout == 1)
                                                        {
                                                            if (i == 0)
                                                            {
                                                                indexRes.Display = outVal;
                                                            }
                                                            else
                                                            {
                                                                dateValArr.SetValue(outVal, i - 1, 0);
                                                            }
                                                            dateArr.SetValue(outDate, i, 0);
                                                        }
                                                        else
                                                        {
                                                            if (i == 0)
                                                            {
                                                                indexRes.Display = outVal;
                                                            }
                                                            else
                                                            {
                                                                dateValArr.SetValue(outVal, 0, i - 1);
                                                            }
                                                            dateArr.SetValue(outDate, 0, i);
                                                        }                                                       
                                                    }
                                                    else
                                                    {
                                                        // In reversed order the last column becomes Display
                                                        // and the rest are mirrored. With columns = 4, i = 0
                                                        // writes value slot 2 and date slot 3.
                                                        if (mLayout == 1)
                                                        {
                                                            if (i == columns - 1)
                                                            {
                                                                indexRes.Display = outVal;
                                                            }
                                                            else
                                                            {
                                                                dateValArr.SetValue(outVal, (columns - 2 - i), 0);
                                                            }
                                                            dateArr.SetValue(outDate, columns - 1 - i, 0);
                                                        }
                                                        else
                                                        {
                                                            // Same mirrored placement along the row for the
                                                            // other layouts.
                                                            if (i == columns - 1)
                                                            {
                                                                indexRes.Display = outVal;
                                                            }
                                                            else
                                                            {
                                                                dateValArr.SetValue(outVal, 0, (columns - 2 - i));
                                                            }
                                                            dateArr.SetValue(outDate, 0, (columns - 1 - i));
                                                        }
                                                    }
                                                }

                                                // Res holds the remaining values; DateList holds all
                                                // dates, including the one whose value is in
                                                // Display.
                                                indexRes.Res = dateValArr;
                                                indexRes.DateList = dateArr;
                                            }
										}
										else
										{
											indexRes.Display = "查询无数据";
											// 1001 is the same status the error switch below uses
											// for no data.
											indexRes.Status = 1001;
										}
                                        
										//根据指标 给多个topicId 分发数据
										foreach (var item in codeDic[code])
										{
											// Each topic id gets its own IndexValueResponse built
											// from indexRes, so setting TopicId does not change
											// the other copies.
											var tmp = new IndexValueResponse(indexRes);
											tmp.TopicId = item;
											resList.Add(tmp);
										}
									}
								}
							}
						}
						
					}
					else
					{
						// Error replies carry no per-code data, so every topic of every requested
						// code gets the status and its text; unknown statuses use the
						// unknown-error text.
						string errStr = "";
						switch (status)
						{
							case 1001:
								errStr = "查询无数据";
								break;
							case 1002:
								errStr = "无权限";
								break;
							case 1003:
								errStr = "数据量超出上限";
								break;
							case 400:
								errStr = "参数错误";
								break;
							case 500:
								errStr = "服务器异常";
								break;
							default:
								errStr = "未知错误";
								break;
						}

						foreach (var item in codeDic)
						{
							foreach (var val in item.Value)
							{
								var indexRes = new IndexValueResponse();
								indexRes.TopicId = val;
								indexRes.Display = errStr;
								indexRes.Status = status;
								resList.Add(indexRes);
							}
						}             
                    }
					// Each handled message adds one to this ReqId's count, starting from the 0
					// stored by RequestIndexValue. Example: a reply with Append 2 removes the
					// entries when it is the second message handled; later messages for that ReqId
					// find no map and are only logged.
					this.mIndexValueRequestCount.AddOrUpdate(response.ReqId, 0, (k, v) => { return v + 1; });
					//渲染数据
					this.mIndexValueRequestCount.TryGetValue(response.ReqId, out int curRequestCount);
                    if (append == curRequestCount)
                    {
                        //删除map对应项
                        this.mIndexValueRequest.TryRemove(response.ReqId, out Dictionary<string, List<int>> codeList);
                        this.mRequestCheckSum.TryRemove(response.ReqId, out PushRequest req);
                        this.mIndexValueRequestCount.TryRemove(response.ReqId, out int cnt);
                    }

                    // The event is raised even for the message that removed the maps, but only
                    // when at least one result was built.
                    if(resList.Count > 0)
                    {
                        this.SendResponseIndexValue(resList);
                    }              
				}
				catch (Exception e)
				{
					// Any failure while decoding or building results is logged with the current
					// stack frame, and no event is raised for this message.
					var st = new System.Diagnostics.StackTrace();
					GGLogger.AddMsg(st.GetFrame(0).ToString() + ": " + e.ToString(), "Error");
				}
			}
			else
			{
				// Reached when the ReqId was never registered or its maps were already removed.
				GGLogger.AddMsg("IndexValueResponse 被剔除：" + response.ReqId, "info");
			}
		}

        private static SemaphoreSlim semaphore = new SemaphoreSlim(6);
        /// <summary>
        /// Runs on a thread-pool task for each binary frame. A reply is used only when its ReqId is
        /// a stored request and its Checksum equals that request's, so replies to replaced requests
        /// are dropped without logging. Fixed static ids pass the body, as a stream from
        /// Common.ConvertByteToStream, to their ConfigData setter; any other matched id is treated
        /// as an index reply using the request's Type.
        /// </summary>
        private void ResponseHandle(PushResponse response)
        {

            if (this.mRequestCheckSum.TryGetValue(response.ReqId, out PushRequest req))
            {
                if (req.Checksum == response.Checksum)
                {
                    if (response.ReqId == this.mIndexLevelId)
                    {
						PriroTra.protoSrc.ConfigData.SetIndexLevelData(Common.ConvertByteToStream(response.Body.ToByteArray()));
					}
                    else if (response.ReqId == this.mIndexInfoId)
                    {
						PriroTra.protoSrc.ConfigData.SetIndexInfoData(Common.ConvertByteToStream(response.Body.ToByteArray()));
					}
                    else if (response.ReqId == this.mStockCodeId)
                    {
						PriroTra.protoSrc.ConfigData.SetStockInfoData(Common.ConvertByteToStream(response.Body.ToByteArray()));
                    }
                    else if (response.ReqId == this.mBelongCodeId)
                    {
						PriroTra.protoSrc.ConfigData.SetBelongCodeData(Common.ConvertByteToStream(response.Body.ToByteArray()));
					}
                    else if (response.ReqId == this.mTradeDateId)
					{
						PriroTra.protoSrc.ConfigData.SetDateInfoData(Common.ConvertByteToStream(response.Body.ToByteArray()));
					}
                    else if (response.ReqId == this.mParamsId)
                    {
						PriroTra.protoSrc.ConfigData.SetParamsInfoData(Common.ConvertByteToStream(response.Body.ToByteArray()));
                    }
                    else if(response.ReqId == this.mOrganId)
                    {

						PriroTra.protoSrc.ConfigData.SetOrganData(Common.ConvertByteToStream(response.Body.ToByteArray()));
					}
					else if (response.ReqId == this.mResearcherId)
					{
						PriroTra.protoSrc.ConfigData.SetResearcherData(Common.ConvertByteToStream(response.Body.ToByteArray()));
					}
                    else
                    {
                        // req.Type here is the 2 or 3 set by GetFunType in RequestIndexValue.
                        IndexValueResponse(response, req.Type);
                    }
                }
            }
            else
            {
                // Notices are sent by the server unasked, so their id is checked only after no
                // stored request matched.
                if(response.ReqId == this.mNoticeId )
                {
                    NoticeHandle(response);
                }
                else
                {
                    GGLogger.AddMsg("ResponseHandle 被剔除：" + response.ReqId, "info");
                }               
            }
        }

        /// <summary>
        /// Decompresses the body into a Notice and acts on its Code. The content is logged after
        /// every code, including unknown ones; any exception instead reports ConnectStatus.Unknow
        /// and is logged.
        /// </summary>
        private void NoticeHandle(PushResponse response)
        {
            try
            {
                var unCompress = Common.DecompressParseFromStream(new MemoryStream(response.Body.ToByteArray()));
                var notice = Notice.Parser.ParseFrom(unCompress);
                var noticeCode = notice.Code;
                switch(noticeCode)
                {
                    case 1001: //刷新token
                        {
                            string msg = "";
                            // The old socket is closed with ManualClose, so no reconnect timer
                            // starts, and StartConnect(true) then builds a new signed URL with the
                            // current Common.mToken. A failed login reports TokenFailed with the
                            // server message.
                            CloseConnect();
                            if(GeneralApi.LoginServer(Common.mLoginInfo.AccountName, Common.mLoginInfo.Password, ref msg))
							{
                                StartConnect(true);
                            }
                            else
							{
                                SendWebSocketStatus(ConnectStatus.TokenFailed, msg);
                            }

                            break;
                        }
                    case 1002:
                        {
                            // Content is a JSON object of int values. A missing or zero permission
                            // closes the connection and reports NoPermisson. With permission set,
                            // the limits are stored only when code_count is present, with
                            // index_count and sheet_count defaulting to 0 if absent, and Success
                            // is reported either way.
                            var dic = JsonConvert.DeserializeObject<Dictionary<string, int>>(notice.Content);
                            int permission;
                            if (dic.TryGetValue("permission", out permission))
                            {
                                if(permission != 0)
                                {
                                    int codeCount;
                                    if (dic.TryGetValue("code_count", out codeCount))
                                    {
                                        int funcCount;
                                        dic.TryGetValue("index_count", out funcCount);
                                        int sheetCount;
                                        dic.TryGetValue("sheet_count", out sheetCount);
                                        PriroTra.protoSrc.ConfigData.SetPermissionData(codeCount, funcCount, sheetCount);
                                    }
                                    SendWebSocketStatus(ConnectStatus.Success);
                                }
                                else
                                {
                                    CloseConnect();
                                    SendWebSocketStatus(ConnectStatus.NoPermisson);
                                }
								
							}
                            else
							{
                                CloseConnect();
                                SendWebSocketStatus(ConnectStatus.NoPermisson);
                            }

                            break;
                        }
                    case 1003: //退出登陆
                        {
                            // Logout closes the socket with ManualClose, so no reconnect follows.
                            CloseConnect();
                            SendWebSocketStatus(ConnectStatus.LoginOut);
                            break;
                        }
                    case 1004:
                        {
                            // The update is accepted only when all four keys exist and addr,
                            // description and md5 are not blank; version may be blank. The values
                            // go to Common.AddInUpdateInfo, and the version is passed as the
                            // status message.
                            var upDic = JsonConvert.DeserializeObject<Dictionary<string, string>>(notice.Content);
							string ver, addr, content, md5;
                            if (upDic.TryGetValue("version", out ver) && upDic.TryGetValue("addr", out addr) && upDic.TryGetValue("description", out content) && upDic.TryGetValue("md5", out md5)
                                && !(string.IsNullOrWhiteSpace(addr) || string.IsNullOrWhiteSpace(content) || string.IsNullOrWhiteSpace(md5)))
                            {

                                Common.AddInUpdateInfo.Address = addr;
                                Common.AddInUpdateInfo.Version = ver;
                                Common.AddInUpdateInfo.Content = content;
                                Common.AddInUpdateInfo.Md5 = md5;
                                SendWebSocketStatus(ConnectStatus.Update, ver);
                            }
                            break;
                        }
                    default:
                        break;
                }
				GGLogger.AddMsg(string.Format("接收到notice信息：{0}", notice.Content), "info");
			}
			catch (Exception e)
			{
				SendWebSocketStatus(ConnectStatus.Unknow);
				var st = new System.Diagnostics.StackTrace();
				GGLogger.AddMsg(st.GetFrame(0).ToString() + ": " + e.ToString(), "Error");
			}
		}
    }
}
