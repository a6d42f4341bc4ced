/*
 * Shows one thumbnail per page of the board, in ascending page-number order, built from the page
 * panels it shares with the board, and highlights the selected page. Clicking a thumbnail selects
 * it and raises SelectEvent. The add, delete and close buttons only raise their events;
 * subscribers change the pages and then call Refresh or RefreshImage. Tag always holds the
 * selected page number after construction, because the constructor ends in Refresh, which calls
 * ChangeSelectThumItem.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.BlackBord.views
{
    /// <summary>
    /// 页面缩略图：每页一个缩略图，单击翻到该页；可在选中页后添加一页、删除选中页。
    /// 触发事件时Tag为选中页的页码
    /// </summary>
    public class ThumFrm : FrmBordPopup
    {
        /// <summary>
        /// Held by reference, not copied, so Refresh always reads the current pages; the sorted
        /// keys fix the thumbnail order.
        /// </summary>
        private readonly SortedDictionary<int, TransPanel> _panels;
        private readonly FlowLayoutPanel _pnlItems = new FlowLayoutPanel();

        /// <summary>
        /// 添加页面
        /// </summary>
        public Button btnAdd = new Button();

        /// <summary>
        /// 删除页面
        /// </summary>
        public Button btnDele = new Button();

        /// <param name="panels">各页的画板（与黑板共用）</param>
        /// <param name="index">选中的页</param>
        public ThumFrm(SortedDictionary<int, TransPanel> panels, int index)
        {
            _panels = panels;
            Panel pnlTop = new Panel();
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Height = 28;
            btnAdd.Text = "添加";
            btnDele.Text = "删除";
            Button btnClose = new Button();
            btnClose.Text = "×";
            btnAdd.SetBounds(2, 2, 48, 24);
            btnDele.SetBounds(52, 2, 48, 24);
            btnClose.SetBounds(102, 2, 28, 24);
            // The buttons carry no logic of their own; adding or deleting the page is left to
            // subscribers.
            btnAdd.Click += (s, e) => Raise(AddEvent);
            btnDele.Click += (s, e) => Raise(DeleteEvent);
            btnClose.Click += (s, e) => Raise(CloseEvent);
            pnlTop.Controls.AddRange(new Control[] { btnAdd, btnDele, btnClose });
            _pnlItems.Dock = DockStyle.Fill;
            _pnlItems.AutoScroll = true;
            _pnlItems.FlowDirection = FlowDirection.TopDown;
            _pnlItems.WrapContents = false;
            Controls.Add(_pnlItems);
            // Added before the top bar, so the bar docks first and the thumbnail list fills the
            // space below it.
            Controls.Add(pnlTop);
            Refresh(index);
        }

        public event EventHandler<EventArgs> AddEvent;

        public event EventHandler<EventArgs> DeleteEvent;

        /// <summary>
        /// 单击缩略图选页
        /// </summary>
        public event EventHandler<EventArgs> SelectEvent;

        public event EventHandler<EventArgs> CloseEvent;

        /// <summary>
        /// 添加页面后待黑板翻页结束时更新
        /// </summary>
        public bool IsAdd { get; set; }

        /// <summary>
        /// 删除页面后待黑板翻页结束时更新
        /// </summary>
        public bool IsDelete { get; set; }

        /// <summary>
        /// 选中页变了，翻页结束时更新该页的缩略图
        /// </summary>
        public bool IsFanYe { get; set; }

        /// <summary>
        /// 缩略图是否显示在黑板上
        /// </summary>
        public bool IsShow { get; set; }

        /// <summary>
        /// 按各页的画板重建缩略图，选中index页
        /// </summary>
        public void Refresh(int index)
        {
            while (_pnlItems.Controls.Count > 0)
            {
                // Disposing removes each thumbnail from the panel, so the loop ends when the panel
                // is empty.
                _pnlItems.Controls[0].Dispose();
            }
            foreach (int key in _panels.Keys)
            {
                PictureBox item = new PictureBox();
                item.Size = new Size(110, 80);
                item.Margin = new Padding(6, 4, 6, 4);
                item.SizeMode = PictureBoxSizeMode.Zoom;
                item.BorderStyle = BorderStyle.FixedSingle;
                // The page number in Tag links a thumbnail back to its page for FindItem, for
                // selection and for clicks.
                item.Tag = key;
                // The image is the panel's ThumImage at rebuild time; later drawing shows only
                // after RefreshImage or Refresh.
                item.Image = _panels[key].ThumImage;
                item.Click += new EventHandler(item_Click);
                _pnlItems.Controls.Add(item);
            }
            ChangeSelectThumItem(index);
        }

        /// <summary>
        /// 更新一页的缩略图
        /// </summary>
        public void RefreshImage(int index)
        {
            PictureBox item = FindItem(index);
            if (item == null || !_panels.ContainsKey(index))
            {
                // A missing thumbnail or page means the set of pages changed, so everything is
                // rebuilt and the page in Tag stays selected; index is used only if Tag is null.
                Refresh((int)(Tag ?? index));
                return;
            }
            item.Image = _panels[index].ThumImage;
        }

        /// <summary>
        /// 选中index页的缩略图
        /// </summary>
        public void ChangeSelectThumItem(int index)
        {
            Tag = index;
            // Every selection, including the one made by each Refresh, sets IsFanYe; nothing here
            // clears it.
            IsFanYe = true;
            foreach (PictureBox item in _pnlItems.Controls)
            {
                // Example: selecting page 3 paints its thumbnail gold and every other thumbnail
                // transparent.
                item.BackColor = (int)item.Tag == index ? Color.Gold : Color.Transparent;
            }
            PictureBox selected = FindItem(index);
            if (selected != null)
            {
                // Brings the selected thumbnail into view in the scrolling list; nothing scrolls
                // when the page has no thumbnail.
                _pnlItems.ScrollControlIntoView(selected);
            }
        }

        private PictureBox FindItem(int index)
        {
            foreach (PictureBox item in _pnlItems.Controls)
            {
                if ((int)item.Tag == index)
                {
                    return item;
                }
            }
            return null;
        }

        private void item_Click(object sender, EventArgs e)
        {
            // Selection is updated before SelectEvent, so a handler reading Tag already sees the
            // clicked page.
            int index = (int)((PictureBox)sender).Tag;
            ChangeSelectThumItem(index);
            Raise(SelectEvent);
        }

        private void Raise(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
