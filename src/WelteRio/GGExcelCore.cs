using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using PriroTra;
using PriroTra.protoSrc;

namespace WelteRio
{
    /// <summary>
    /// The worksheet functions (ZY_*) and the RTD server behind them. Each function hands its
    /// cell's address and arguments to RTD as topics; ConnectData turns the topics into a request
    /// of the one RequestData, and RefreshData gives back what has come in, writing a date series
    /// beside its formula cell.
    /// </summary>
    [ComVisible(true), Guid("3C6E1B52-8F0A-4D7E-9B4C-2A51D7E0F913"), ProgId(GGExcelCore.RtdProgId), ClassInterface(ClassInterfaceType.AutoDual)]
    public class GGExcelCore : RegCom, IRtdServer
    {
        public const string RtdProgId = "WelteRio.GGExcelCore";

        public static RequestData mRequestData = CreateRequestData();
        private static IRTDUpdateEvent mCallback;

        private static RequestData CreateRequestData()
        {
            var data = new RequestData();
            // RequestData raises its event without a null check, so it is subscribed at once.
            data.mHandleFreshEvent += (s, e) =>
            {
                IRTDUpdateEvent callback = mCallback;
                if (callback != null && Common.mExcelContext != null)
                {
                    Common.mExcelContext.Post(_ => callback.UpdateNotify(), null);
                }
            };
            return data;
        }

        #region 工作表函数
        public object ZY_S_SS(object code, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_S_SS", code, index, p1, p2, p3); }
        public object ZY_S_SD(object code, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_S_SD", code, index, p1, p2, p3); }
        public object ZY_H_SS(object code, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_H_SS", code, index, p1, p2, p3); }
        public object ZY_H_SD(object code, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_H_SD", code, index, p1, p2, p3); }
        public object ZY_I_SS(object code, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_I_SS", code, index, p1, p2, p3); }
        public object ZY_I_SD(object code, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_I_SD", code, index, p1, p2, p3); }
        public object ZY_IH_SS(object code, object industry, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_IH_SS", code, industry, index, p1, p2, p3); }
        public object ZY_IH_SD(object code, object industry, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_IH_SD", code, industry, index, p1, p2, p3); }
        public object ZY_PF_SS(object code, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_PF_SS", code, index, p1, p2, p3); }
        public object ZY_PF_SD(object code, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_PF_SD", code, index, p1, p2, p3); }
        public object ZY_PFM_SS(object code, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_PFM_SS", code, index, p1, p2, p3); }
        public object ZY_PFI_SS(object code, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_PFI_SS", code, index, p1, p2, p3); }
        public object ZY_PFI_SD(object code, object index, [Optional] object p1, [Optional] object p2, [Optional] object p3) { return Rtd("ZY_PFI_SD", code, index, p1, p2, p3); }
        #endregion

        /// <summary>
        /// Topics: the calling cell's "[Book]Sheet!$A$1", the function name, then the arguments
        /// given, in their order.
        /// </summary>
        private static object Rtd(string funcName, params object[] args)
        {
            Range caller = (Range)Common.mApplication.Caller;
            var topics = new List<object> { caller.Address[true, true, XlReferenceStyle.xlA1, true], funcName };
            topics.AddRange(args.Where(a => a != null && !(a is System.Reflection.Missing)).Select(a => (object)a.ToString()));
            return Common.mApplication.WorksheetFunction.RTD(RtdProgId, "", topics.ToArray());
        }

        #region IRtdServer
        public int ServerStart(IRTDUpdateEvent CallbackObject)
        {
            mCallback = CallbackObject;
            return 1;
        }

        /// <summary>
        /// Arguments after the local codes and the indicator's ename are date parameters, except
        /// the one "ename=value,..." string.
        /// </summary>
        public object ConnectData(int TopicID, ref Array Strings, ref bool GetNewValues)
        {
            var topics = Strings.Cast<object>().Select(o => o.ToString()).ToList();
            var data = new ReqData { TopicId = TopicID, Address = topics[0], FuncName = topics[1] };
            var args = topics.Skip(2).ToList();
            int codeCount = GGGlobal.GetLocalParamList(data.FuncName).Count - 1;
            data.Code = args.Count > 0 ? args[0] : "";
            if (codeCount > 1 && args.Count > 1)
            {
                data.IndustryCode = args[1];
            }
            data.Index = args.Count > codeCount ? args[codeCount] : "";
            foreach (var arg in args.Skip(codeCount + 1))
            {
                if (arg.Contains("="))
                {
                    foreach (var pair in arg.Split(','))
                    {
                        int k = pair.IndexOf('=');
                        if (k > 0)
                        {
                            data.OptionParamDic[pair.Substring(0, k)] = pair.Substring(k + 1);
                        }
                    }
                }
                else
                {
                    data.DateParamsList.Add(arg);
                }
            }
            mRequestData.AddRequestData(TopicID, data);
            GetNewValues = true;
            return string.IsNullOrEmpty(Common.mToken) ? Common.ADDIN_UNLOGIN : Common.DATA_LOADING;
        }

        /// <summary>
        /// Row 0 the topic ids, row 1 their values: the new results, then the errors, and
        /// Common.DATA_FRESH for a topic that is being asked again.
        /// </summary>
        public Array RefreshData(ref int TopicCount)
        {
            var fresh = mRequestData.GetFreshData();
            fresh.AddRange(mRequestData.GetFreshErrorData());
            object[,] ret = new object[2, fresh.Count];
            for (int i = 0; i < fresh.Count; i++)
            {
                ret[0, i] = fresh[i].TopicId;
                ret[1, i] = fresh[i].NeedRefresh ? Common.DATA_FRESH : fresh[i].Display;
                if (!fresh[i].NeedRefresh && fresh[i].Result != null)
                {
                    WriteSeries(fresh[i]);
                }
            }
            TopicCount = fresh.Count;
            return ret;
        }

        public void DisconnectData(int TopicID)
        {
            mRequestData.ReduceRequestData(TopicID);
        }

        public int Heartbeat()
        {
            return 1;
        }

        public void ServerTerminate()
        {
            mCallback = null;
        }
        #endregion

        /// <summary>
        /// The formula cell shows the first value; the rest go below it (307 = 1) or to its right,
        /// and with 306 = 1 the dates go in the column to its left or the row above it.
        /// </summary>
        private static void WriteSeries(ReqData data)
        {
            Range cell = Common.mApplication.Range[data.Address];
            bool down = Option(data, 307) != "2";
            int rows = data.Result.GetLength(0), columns = data.Result.GetLength(1);
            if (rows * columns > 0)
            {
                cell.Offset[down ? 1 : 0, down ? 0 : 1].Resize[rows, columns].Value2 = data.Result;
            }
            if (Option(data, 306) == "1" && data.ResponseDate != null && (down ? cell.Column > 1 : cell.Row > 1))
            {
                cell.Offset[down ? 0 : -1, down ? -1 : 0].Resize[data.ResponseDate.GetLength(0), data.ResponseDate.GetLength(1)].Value2 = data.ResponseDate;
            }
        }

        /// <summary>
        /// The value the formula gives the parameter with this id, named by its ename.
        /// </summary>
        private static string Option(ReqData data, int paramId)
        {
            foreach (var option in data.OptionParamDic)
            {
                if (ConfigData.ParamsNameDic.TryGetValue(option.Key, out ParamsInfo info) && info.Id == paramId)
                {
                    return Convert.ToString(option.Value);
                }
            }
            return "";
        }
    }
}
