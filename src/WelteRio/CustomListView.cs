/*
 * A ListView that raises a separate event after each horizontal scroll, vertical scroll or mouse
 * wheel message it receives.
 */
using System;
using System.Windows.Forms;

namespace WelteRio
{
    /// <summary>
    /// A ListView that tells when it scrolls, so controls laid over its rows can follow.
    /// </summary>
    public class CustomListView : ListView
    {
        private const int WM_HSCROLL = 0x114;
        private const int WM_VSCROLL = 0x115;
        private const int WM_MOUSEWHEEL = 0x20A;

        public event EventHandler HScrollChange;
        public event EventHandler VScrollChange;
        public event EventHandler MouseWheelChange;

        protected override void WndProc(ref Message m)
        {
            // The base list processes the message first, so handlers see the new scroll position.
            // One dragged scroll can raise many events, one per message.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case WM_HSCROLL:
                    HScrollChange?.Invoke(this, EventArgs.Empty);
                    break;
                case WM_VSCROLL:
                    VScrollChange?.Invoke(this, EventArgs.Empty);
                    break;
                case WM_MOUSEWHEEL:
                    MouseWheelChange?.Invoke(this, EventArgs.Empty);
                    break;
            }
        }
    }
}
