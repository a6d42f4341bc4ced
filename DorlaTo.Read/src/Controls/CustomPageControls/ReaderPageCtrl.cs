/*
 * Pager that rebuilds a row of link labels whenever the count, current page or window size
 * changes. Count and Index both go through SetPage, which clamps and rebuilds without raising
 * events; only a click goes through ChangePage, which also raises PageChange with the clamped
 * page.
 */
using System;
using System.Windows.Forms;
using DorlaTo.Read.Argment;

namespace DorlaTo.Read.Controls.CustomPageControls
{
    /// <summary>
    /// 分页条：上一页、当前页附近至多MaxDisplayPage个页码、下一页；点击时翻到那页并引发PageChange
    /// </summary>
    public class ReaderPageCtrl : UserControl
    {
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
        private int _count = 1;
        private int _index = 1;
        private int _maxDisplayPage = 3;

        public event EventHandler<PageChangeArgs> PageChange;

        public ReaderPageCtrl()
        {
            Controls.Add(_panel);
            Build();
        }

        public int Count
        {
            get { return _count; }
            set { SetPage(value, _index); }
        }

        public int Index
        {
            get { return _index; }
            set { SetPage(_count, value); }
        }

        public int MaxDisplayPage
        {
            get { return _maxDisplayPage; }
            set
            {
                // Values below 1 become 1, so the page window always holds at least one number.
                _maxDisplayPage = Math.Max(1, value);
                Build();
            }
        }

        /// <summary>
        /// 设置页数和当前页（页数至少为1，当前页限制在1到页数之间），不引发PageChange
        /// </summary>
        public void SetPage(int count, int index)
        {
            if (InvokeRequired)
            {
                // Calls from other threads are marshalled to the UI thread and wait for it to
                // finish.
                Invoke(new Action<int, int>(SetPage), count, index);
                return;
            }
            _count = Math.Max(1, count);
            _index = Math.Max(1, Math.Min(index, _count));
            Build();
        }

        private void Build()
        {
            _panel.SuspendLayout();
            _panel.Controls.Clear();
            // Centers the window on the current page but keeps it inside 1..count: with 3 numbers
            // and 10 pages, index 5 gives 4..6, index 10 gives 8..10, and with 2 pages the window
            // is 1..2.
            int first = Math.Max(1, Math.Min(_index - _maxDisplayPage / 2, _count - _maxDisplayPage + 1));
            int last = Math.Min(_count, first + _maxDisplayPage - 1);
            // Arrows and the current page's own number are disabled rather than hidden, so the row
            // keeps its length.
            AddLink("<", _index - 1, _index > 1);
            for (int i = first; i <= last; i++)
            {
                AddLink(i.ToString(), i, i != _index);
            }
            AddLink(">", _index + 1, _index < _count);
            _panel.ResumeLayout();
        }

        private void AddLink(string text, int page, bool enabled)
        {
            var link = new LinkLabel { Text = text, AutoSize = true, Enabled = enabled, Tag = page };
            link.LinkClicked += (s, e) => ChangePage(page);
            _panel.Controls.Add(link);
        }

        private void ChangePage(int page)
        {
            SetPage(_count, page);
            if (PageChange != null)
            {
                PageChange(this, new PageChangeArgs(_index));
            }
        }
    }
}
