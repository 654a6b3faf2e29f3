using System;
using System.Drawing;
using System.Windows.Forms;
using GGUserForm;

namespace VelriRa
{
    /// <summary>
    /// The search box of the selection pages: typing raises TextChange, the arrow keys and Enter
    /// steer the result list beside it, and a result chosen there comes back through
    /// SearchResultSelected and goes out as SelectFinish. The 引用 box asks for the value to go
    /// into the formula bare, as a cell reference, instead of quoted.
    /// </summary>
    public class SearchTextBox : UserControl
    {
        public delegate void E_TextChange(object sender, string text);
        public delegate void E_KeyEvent();

        public event E_TextChange TextChange;
        public event E_TextChange SelectFinish;
        public event E_KeyEvent SelectPrev;
        public event E_KeyEvent SelectNext;
        public event E_KeyEvent KeyEnter;

        private readonly GGTextBox textBox;
        private readonly CheckBox quoteCheck;
        private string mId = "";
        private bool mClearAfterSelected;
        private bool mBlockEvent;

        public SearchTextBox()
        {
            textBox = new GGTextBox { Dock = DockStyle.Fill };
            quoteCheck = new CheckBox { Text = "引用", Dock = DockStyle.Right, Width = 56 };
            Controls.Add(textBox);
            Controls.Add(quoteCheck);
            Size = new Size(200, 24);
            textBox.TextChanged += (s, e) =>
            {
                if (!mBlockEvent)
                {
                    TextChange?.Invoke(this, textBox.Text);
                }
            };
            textBox.KeyDown += OnTextKeyDown;
        }

        private void OnTextKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    SelectPrev?.Invoke();
                    e.Handled = true;
                    break;
                case Keys.Down:
                    SelectNext?.Invoke();
                    e.Handled = true;
                    break;
                case Keys.Enter:
                    KeyEnter?.Invoke();
                    e.Handled = true;
                    break;
            }
        }

        public void SetId(string id)
        {
            mId = id;
        }

        public string GetId()
        {
            return mId;
        }

        public void SetTipsText(string tips)
        {
            textBox.PlaceHolderStr = tips;
        }

        public void SetQuoteVisible(bool visible)
        {
            quoteCheck.Visible = visible;
        }

        public bool IsQuote()
        {
            return quoteCheck.Visible && quoteCheck.Checked;
        }

        public void SetClearAfterSelected(bool clear)
        {
            mClearAfterSelected = clear;
        }

        public string GetText()
        {
            return textBox.Text;
        }

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        /// <summary>
        /// A result chosen in the list: shown in the box without a new search, then handed on.
        /// </summary>
        public void SearchResultSelected(string id, string value)
        {
            mBlockEvent = true;
            textBox.Text = value;
            mBlockEvent = false;
            SelectFinish?.Invoke(this, value);
            if (mClearAfterSelected)
            {
                mBlockEvent = true;
                textBox.Text = "";
                mBlockEvent = false;
            }
        }
    }
}
