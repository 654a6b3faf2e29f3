/*
 * Draws a check box from either of two images, or a flat system check box when the image for the
 * current state is null, with CheckBoxText beside it. Setting Checked repaints the control. A
 * click flips Checked before GGCheckBoxClick is raised.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GGUserForm
{
    /// <summary>
    /// A check box drawn from two pictures, CheckedImage and NormalImage, followed by
    /// CheckBoxText. A click toggles Checked, then raises GGCheckBoxClick.
    /// </summary>
    public class GGCheckBox : Control
    {
        private bool mChecked;

        public event EventHandler GGCheckBoxClick;

        public string CheckBoxText { get; set; } = "";

        public Image CheckedImage { get; set; }

        public Image NormalImage { get; set; }

        [DefaultValue(false)]
        public bool Checked
        {
            get { return mChecked; }
            set
            {
                mChecked = value;
                Invalidate();
            }
        }

        public GGCheckBox()
        {
            // BackColor can be set to Transparent only once SupportsTransparentBackColor is on;
            // otherwise WinForms throws. UserPaint with AllPaintingInWmPaint and double buffering
            // sends all drawing through OnPaint without flicker.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = Color.Transparent;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The toggle runs before the event, so GGCheckBoxClick handlers already read the new
            // Checked value.
            Checked = !Checked;
            GGCheckBoxClick?.Invoke(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The box is the height less 4, capped at 16, and centred vertically. For example,
            // height 24 gives a 16 box at y 4, and height 12 gives an 8 box at y 2.
            int box = Math.Min(Height - 4, 16);
            var rect = new Rectangle(0, (Height - box) / 2, box, box);
            Image image = Checked ? CheckedImage : NormalImage;
            if (image != null)
            {
                e.Graphics.DrawImage(image, rect);
            }
            else
            {
                ControlPaint.DrawCheckBox(e.Graphics, rect, Checked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
            }
            // The text starts 4 pixels right of the box and is centred on the control's height
            // using the font height.
            TextRenderer.DrawText(e.Graphics, CheckBoxText, Font, new Point(box + 4, (Height - Font.Height) / 2), ForeColor);
        }
    }
}
