/*
 * Event argument classes for a WebSocket: one carries a connection status with a message, the
 * other a list of IndexValueResponse results, each holding a topic, code, indicator, display value
 * and value and date arrays.
 */
using System;
using System.Collections.Generic;

namespace PriroTra
{
    #region =====wsb=======

    ///连接状态
    public class WebsocketConnectEventArgs : EventArgs
    {
        public ConnectStatus Status { get; set; }
        public string Msg = "";

        public WebsocketConnectEventArgs(ConnectStatus status, string msg)
        {
            Status = status;
            Msg = msg;
        }

    }

    //代码和指标的值
    public class IndexValueEventArgs : EventArgs
    {
        public List<IndexValueResponse> Res { get; set; }
        public IndexValueEventArgs(List<IndexValueResponse> res)
        {
            Res = res;
        }

    }

    /// <summary>
    /// 存储代码指标对应数据类型
    /// </summary>

    public class IndexValueResponse
    {
        public int TopicId { get; set; }
        public string Code { get; set; }
        public string Index { get; set; }
        public Object Display { get; set; }
        public Array Res { get; set; }
        public Array DateList { get; set; }
        /// <summary>
        /// New responses start with Status 200 and, through the parameterless constructor, TopicId
        /// -1.
        /// </summary>
        public int Status { get; set; } = 200;

        public IndexValueResponse()
        {
            TopicId = -1;
        }

        /// <summary>
        /// Copies each property's reference, so the copy shares the Res and DateList arrays and the
        /// Display object with the source.
        /// </summary>
        public IndexValueResponse(IndexValueResponse other)
        {
            TopicId = other.TopicId;
            Code = other.Code;
            Index = other.Index;
            Display = other.Display;
            Res = other.Res;
            DateList = other.DateList;
            Status = other.Status;
        }

    }


    #endregion


}
