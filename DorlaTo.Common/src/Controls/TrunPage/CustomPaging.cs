using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Common.Controls.TrunPage
{
    /// <summary>
    /// 翻页后的通知
    /// </summary>
    public delegate void PageChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// 翻页控件：上一页、"当前页/总页数"、下一页；只有点击翻页才发出PageChanged
    /// </summary>
    public class CustomPaging : UserControl
    {
        private readonly Label _prev = new Label { Text = "<", Dock = DockStyle.Left, Width = 24, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label _next = new Label { Text = ">", Dock = DockStyle.Right, Width = 24, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label _info = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private int _currentPage = 1;
        private int _pageSize = 10;
        private int _recordCount;

        public event PageChangedEventHandler PageChanged;

        public CustomPaging()
        {
            Controls.Add(_info);
            Controls.Add(_prev);
            Controls.Add(_next);
            _prev.Click += (s, e) => GoTo(_currentPage - 1);
            _next.Click += (s, e) => GoTo(_currentPage + 1);
            ShowInfo();
        }

        public int PageSize
        {
            get { return _pageSize; }
            set { _pageSize = Math.Max(1, value); ShowInfo(); }
        }

        public int RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = Math.Max(0, value); ShowInfo(); }
        }

        /// <summary>
        /// 总页数，没有记录时为1
        /// </summary>
        public int PageCount
        {
            get { return Math.Max(1, (_recordCount + _pageSize - 1) / _pageSize); }
        }

        /// <summary>
        /// 当前页（从1起，限制在1..PageCount）；设置它不发出PageChanged
        /// </summary>
        public int CurrentPage
        {
            get { return _currentPage; }
            set { _currentPage = Math.Min(Math.Max(1, value), PageCount); ShowInfo(); }
        }

        /// <summary>
        /// 设置记录数和每页条数
        /// </summary>
        public void InitPageInfo(int recordCount, int pageSize)
        {
            _pageSize = Math.Max(1, pageSize);
            _recordCount = Math.Max(0, recordCount);
            CurrentPage = _currentPage;
        }

        private void GoTo(int page)
        {
            if (page < 1 || page > PageCount || page == _currentPage)
            {
                return;
            }
            CurrentPage = page;
            if (PageChanged != null)
            {
                PageChanged(this, EventArgs.Empty);
            }
        }

        private void ShowInfo()
        {
            _info.Text = string.Format("{0}/{1}", _currentPage, PageCount);
            _prev.Enabled = _currentPage > 1;
            _next.Enabled = _currentPage < PageCount;
        }
    }
}
