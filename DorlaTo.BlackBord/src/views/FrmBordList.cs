/*
 * Shows the saved boards as a scrolling top-down column of list rows above a bottom button for a
 * new board, as a popup placed over the button that opened it. SetItems replaces every row with
 * the caller's list. SetItemstatu clears the highlight on all rows. The new button is raised again
 * as NewPageEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.BlackBord.controls;

namespace DorlaTo.BlackBord.views
{
    /// <summary>
    /// 板书列表：保存的板书，可新建板书
    /// </summary>
    public class FrmBordList : FrmBordPopup
    {
        private readonly FlowLayoutPanel _pnlItems = new FlowLayoutPanel();

        public FrmBordList()
        {
            Size = new Size(260, 320);
            Button btnNew = new Button();
            btnNew.Text = "新建板书";
            btnNew.Dock = DockStyle.Bottom;
            btnNew.Height = 32;
            btnNew.ForeColor = Color.White;
            btnNew.FlatStyle = FlatStyle.Flat;
            btnNew.Click += new EventHandler(btnNew_Click);
            _pnlItems.Dock = DockStyle.Fill;
            _pnlItems.AutoScroll = true;
            _pnlItems.FlowDirection = FlowDirection.TopDown;
            // One row per line: no wrapping, and AutoScroll adds a scroll bar once the rows exceed
            // the height.
            _pnlItems.WrapContents = false;
            Controls.Add(_pnlItems);
            // The list is added before the bottom button, so docking places the button first and
            // the Fill panel takes the rest.
            Controls.Add(btnNew);
        }

        /// <summary>
        /// 新建板书
        /// </summary>
        public event EventHandler<EventArgs> NewPageEvent;

        /// <summary>
        /// 显示板书项
        /// </summary>
        public void SetItems(List<UcbordListItem> items)
        {
            while (_pnlItems.Controls.Count > 0)
            {
                // Disposing a child also removes it from the panel, so Count falls on each pass
                // and the loop ends. Old rows are freed, not reused.
                _pnlItems.Controls[0].Dispose();
            }
            _pnlItems.Controls.AddRange(items.ToArray());
        }

        /// <summary>
        /// 取消全部板书项的选中
        /// </summary>
        public void SetItemstatu()
        {
            // Every child is cast to UcbordListItem, which holds as long as rows are added only
            // through SetItems.
            foreach (UcbordListItem item in _pnlItems.Controls)
            {
                item.IsSelect = false;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Positioned once on load, after base.OnLoad, so adjust works with the final Width and
            // Height.
            adjust();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            if (NewPageEvent != null)
            {
                NewPageEvent(this, EventArgs.Empty);
            }
        }
    }
}
