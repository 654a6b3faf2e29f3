/*
 * Appends timestamped, levelled lines to one log file whose path is fixed by InitLogger or by the
 * first AddMsg. Setting the path and every write share one lock, so lines from several threads do
 * not interleave.
 */
using System;
using System.IO;

namespace PriroTra
{
    /// <summary>
    /// 日志: one file a day under Common.GetLogDirPath(), a line a message.
    /// </summary>
    public static class GGLogger
    {
        private static readonly object mLogLock = new object();
        private static string mLogFile = "";

        public static void InitLogger()
        {
            lock (mLogLock)
            {
                // The date is taken once, so a process that runs past midnight keeps writing to
                // the first day's file.
                mLogFile = Common.GetLogDirPath() + DateTime.Now.ToString("yyyyMMdd") + ".log";
            }
            AddMsg("logger started, version " + Common.ExcelVer, "info");
        }

        public static void AddMsg(string msg, string level)
        {
            try
            {
                lock (mLogLock)
                {
                    if (string.IsNullOrEmpty(mLogFile))
                    {
                        mLogFile = Common.GetLogDirPath() + DateTime.Now.ToString("yyyyMMdd") + ".log";
                    }
                    // Any failure to write is caught and dropped, so logging never throws to its
                    // caller. The message is then lost.
                    File.AppendAllText(mLogFile, string.Format("{0} [{1}] {2}{3}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), level, msg, Environment.NewLine));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
