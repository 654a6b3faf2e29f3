/*
 * Defines connection status codes in which several names share one value, the refresh kinds, and
 * the event args that carry a refresh kind.
 */
using System;

namespace PriroTra
{
    /// <summary>
    /// 连接状态: GGWebSocket sends the first name of each value; the forms read the others.
    /// </summary>
    public enum ConnectStatus
    {
        Success,
        /// <summary>
        /// An alias has the same value as the name before it, so a switch cannot hold cases for
        /// both, and ToString may return either name.
        /// </summary>
        ConnectSuccessful = Success,
        NoPermisson,
        LeagueExpired = NoPermisson,
        TIME_OUT = NoPermisson,
        LoginOut,
        UserKicked = LoginOut,
        KICK_OUT = LoginOut,
        TokenFailed,
        RELIST_FAIL = TokenFailed,
        Update,
        CLIENT_REFLUSH = Update,
        OutMaxConnectCount,
        RETRY_OUT = OutMaxConnectCount,
        Unknow,
        ConnectJsonParsingError = Unknow,
        /// <summary>
        /// Each unassigned name counts on from the one before it, so the values run from Success 0
        /// to Failed 7.
        /// </summary>
        Failed
    }

    public enum FreshType
    {
        FreshNewData,
        FreshErrorData,
        FreshSheet,
        FreshBook
    }

    public class FreshEventArgs : EventArgs
    {
        public FreshType mFreshType { get; set; }

        public FreshEventArgs(FreshType type)
        {
            mFreshType = type;
        }
    }
}
