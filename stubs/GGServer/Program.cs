using System;
using System.IO;
using System.Threading;

namespace GGServer
{
    /// <summary>
    /// GGServer.exe PORT [DATAFILE]: serves on 127.0.0.1:PORT until stopped (Ctrl+C).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8093;
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.txt");
            var server = new Server(data);
            server.Start(port);
            Console.WriteLine("GGServer: HTTP {0}, push ws://127.0.0.1:{1}/ws", server.BaseUrl, port);
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
        }
    }
}
