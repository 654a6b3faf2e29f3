/*
 * A TextBox that draws PlaceHolderStr in grey after the native paint whenever the box is empty,
 * unfocused and has a non-empty placeholder.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GGUserForm
{
    /// <summary>
    /// A TextBox that shows PlaceHolderStr in grey while it is empty and has no focus.
    /// </summary>
    public class GGTextBox : TextBox
    {
        public string PlaceHolderStr { get; set; } = "";

        private const int WM_PAINT = 0x000F;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The native control paints first, so the placeholder is drawn over the empty box and
            // the native paint cannot erase it.
            if (m.Msg == WM_PAINT && Text.Length == 0 && !Focused && PlaceHolderStr != "")
            {
                using (var g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, PlaceHolderStr, Font, ClientRectangle, SystemColors.GrayText, TextFormatFlags.Left);
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Repainting on each change and on focus loss makes the placeholder disappear when
            // text arrives and reappear once the box is empty and left.
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
