using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WelteRio
{
    /// <summary>
    /// The indicator search popup under IndicatorSelectForm's search box: a row per matching
    /// indicator with its path in the tree. The arrow keys and Enter of the box steer it, and the
    /// chosen row goes out as its '/'-joined path.
    /// </summary>
    public class IndicatorSearchResult : UserControl
    {
        /// <summary>
        /// The id argument is always empty here, and value is the chosen row's Name, which
        /// SetContent sets to its path.
        /// </summary>
        public delegate void E_SearchResultSelected(string id, string value);

        public event E_SearchResultSelected SearchResultSelected;

        private readonly Label labelTips;
        private readonly ListView listViewResult;

        public IndicatorSearchResult()
        {
            labelTips = new Label { AutoSize = true, BackColor = Color.White, Visible = false };
            listViewResult = new ListView
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.FixedSingle,
                FullRowSelect = true,
                HeaderStyle = ColumnHeaderStyle.None,
                MultiSelect = false,
                View = View.Details
            };
            listViewResult.Columns.Add("", 150);
            listViewResult.Columns.Add("", 300);
            // A click sends the clicked row at once, the same way Enter does.
            listViewResult.Click += (s, e) => KeyEnter();
            // Losing focus empties the list, so a later Enter from the search box finds no
            // selection and sends nothing.
            listViewResult.Leave += (s, e) =>
            {
                listViewResult.Items.Clear();
                Hide();
            };
            Controls.Add(labelTips);
            Controls.Add(listViewResult);
            Size = new Size(450, 200);
        }

        public void SetContent(string keyword, List<string> resultList, List<string> pathList)
        {
            listViewResult.Items.Clear();
            // pathList must hold at least as many entries as resultList, or the indexer throws.
            for (int i = 0; i < resultList.Count; i++)
            {
                listViewResult.Items.Add(new ListViewItem(new[] { resultList[i], pathList[i] }) { Name = pathList[i] });
            }
            labelTips.Text = string.Format("未匹配到“{0}”", keyword);
            labelTips.Visible = resultList.Count == 0;
            if (labelTips.Visible)
            {
                // The list fills the whole control, so the tip has to be raised above it.
                labelTips.BringToFront();
            }
        }

        //选中上一个
        public void SelectPrev()
        {
            MoveSelection(-1);
        }

        //选中下一个
        public void SelectNext()
        {
            MoveSelection(1);
        }

        private void MoveSelection(int step)
        {
            if (listViewResult.Items.Count == 0)
            {
                return;
            }
            // With nothing selected, either arrow key starts at the first row.
            int next = listViewResult.SelectedIndices.Count == 0 ? 0 : listViewResult.SelectedIndices[0] + step;
            // At either end the selection stays put rather than wrapping.
            if (next >= 0 && next < listViewResult.Items.Count)
            {
                listViewResult.Items[next].Selected = true;
            }
        }

        public void KeyEnter()
        {
            if (listViewResult.SelectedItems.Count > 0)
            {
                SearchResultSelected?.Invoke("", listViewResult.SelectedItems[0].Name);
                Hide();
            }
        }
    }
}
