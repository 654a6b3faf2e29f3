/*
 * Reads and writes "key=value" entries by section in config.ini. Each call reads the whole file,
 * and a write rewrites it. One lock covers both, so calls from threads in this process do not
 * interleave.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PriroTra
{
    /// <summary>
    /// 配置文件: "[section]" and "key=value" lines in config.ini under Common.GetConfigDirPath().
    /// </summary>
    public static class IniConfig
    {
        private static readonly object mIniLock = new object();

        private static string GetIniPath()
        {
            return Common.GetConfigDirPath() + "config.ini";
        }

        public static string ReadIniData(string section, string key)
        {
            lock (mIniLock)
            {
                // A missing file reads as having no lines, so every lookup returns "".
                var lines = File.Exists(GetIniPath()) ? File.ReadAllLines(GetIniPath(), Encoding.UTF8) : new string[0];
                string curSection = "";
                foreach (var line in lines.Select(l => l.Trim()))
                {
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        // Lines are trimmed first, so a header indented with spaces still counts.
                        curSection = line.Substring(1, line.Length - 2);
                    }
                    else if (curSection == section && line.StartsWith(key + "="))
                    {
                        // The first matching line wins, and the key must be followed directly by
                        // "=". For example, "name=abc" gives "abc" for key "name", while "name =
                        // abc" is not found.
                        return line.Substring(key.Length + 1);
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// A null value removes the key.
        /// </summary>
        public static void WriteIniData(string section, string key, string value)
        {
            lock (mIniLock)
            {
                var lines = File.Exists(GetIniPath()) ? File.ReadAllLines(GetIniPath(), Encoding.UTF8).ToList() : new List<string>();
                // The section must match its trimmed header exactly. When it is absent, it is
                // appended at the end of the file.
                int start = lines.FindIndex(l => l.Trim() == "[" + section + "]");
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    start = lines.Count - 1;
                }
                // The section ends at the next line starting with "[", or at the end of the file.
                int end = lines.FindIndex(start + 1, l => l.Trim().StartsWith("["));
                if (end < 0)
                {
                    end = lines.Count;
                }
                int at = lines.FindIndex(start + 1, end - start - 1, l => l.Trim().StartsWith(key + "="));
                if (at >= 0)
                {
                    lines.RemoveAt(at);
                }
                if (value != null)
                {
                    // A replaced key keeps its old position. A new key goes at the end of its
                    // section. Only the first matching line is replaced.
                    lines.Insert(at >= 0 ? at : end, key + "=" + value);
                }
                File.WriteAllLines(GetIniPath(), lines, Encoding.UTF8);
            }
        }
    }
}
