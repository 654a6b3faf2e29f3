using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WelteRio.Tests
{
    /// <summary>
    /// One WinForms thread for all tests, as Excel has one: Run executes on it, WaitFor pumps its
    /// messages while the add-in works in the background.
    /// </summary>
    public static class Ui
    {
        private static SynchronizationContext host;

        static Ui()
        {
            var ready = new ManualResetEvent(false);
            SynchronizationContext created = null;
            var thread = new Thread(() =>
            {
                // The thread may not touch Ui's statics before this constructor ends.
                var form = new Form { ShowInTaskbar = false, Opacity = 0 };
                form.Load += (s, e) =>
                {
                    // Mono's Control.Invoke runs on the caller's thread; the context posts to this one.
                    created = SynchronizationContext.Current;
                    ready.Set();
                };
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            host = created;
        }

        public static void Run(Action action)
        {
            Exception error = null;
            host.Send(_ =>
            {
                try
                {
                    PriroTra.Common.mExcelContext = SynchronizationContext.Current;
                    action();
                }
                catch (Exception e)
                {
                    error = e;
                }
            }, null);
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        public static void WaitFor(Func<bool> condition, string what, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition(), what);
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }
    }
}
