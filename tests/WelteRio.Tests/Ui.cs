using System;
using System.Linq;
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

        public static TreeNode Node(TreeNodeCollection nodes, params string[] path)
        {
            var node = nodes.Cast<TreeNode>().Single(n => n.Text == path[0]);
            return path.Length == 1 ? node : Node(node.Nodes, path.Skip(1).ToArray());
        }

        /// <summary>
        /// Picks a node of a selection page's tree and adds all that it lists.
        /// </summary>
        public static void PickAll(Control page, params string[] path)
        {
            var tree = Get<TreeView>(page, "treeViewToBeElected1");
            tree.SelectedNode = Node(tree.Nodes, path);
            Get<Button>(page, "buttonAddAll").PerformClick();
        }

        /// <summary>
        /// Stands in for the user at the next modal dialog the code opens: handle gets each open
        /// modal form until it returns true. A message box's text comes from MessageText.
        /// </summary>
        public static void Answer(Func<Form, bool> handle)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    if (handle(f))
                    {
                        timer.Dispose();
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// The text of a message box as Mono's WinForms shows it, or null for another form.
        /// </summary>
        public static string MessageText(Form f)
        {
            return f.GetType().Name == "MessageBoxForm" ? Get<string>(f, "msgbox_text") : null;
        }
    }
}
