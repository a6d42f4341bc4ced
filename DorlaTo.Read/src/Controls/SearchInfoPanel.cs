/*
 * Bar with a heading on the left and a back link on the right; clicking the link raises Back with
 * no extra data.
 */
using System;
using System.Windows.Forms;

namespace DorlaTo.Read.Controls
{
    /// <summary>
    /// 搜索结果的说明和返回链接
    /// </summary>
    public class SearchInfoPanel : Panel
    {
        private readonly Label _head = new Label { AutoSize = true, Dock = DockStyle.Left };
        private readonly LinkLabel _back = new LinkLabel { Text = "返回", AutoSize = true, Dock = DockStyle.Right };

        public event EventHandler Back;

        public SearchInfoPanel(string head, string count)
        {
            // The click is forwarded only when Back has subscribers; the panel does nothing else
            // on click.
            _back.LinkClicked += (s, e) =>
            {
                if (Back != null)
                {
                    Back(this, EventArgs.Empty);
                }
            };
            Controls.Add(_head);
            Controls.Add(_back);
            SetInfomation(head, count);
        }

        public void SetInfomation(string head, string count)
        {
            _head.Text = head;
        }
    }
}
