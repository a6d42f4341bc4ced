/*
 * Shows a book's detail panel inside a form whose title-bar controls are hidden, and forwards the
 * panel's navigation to its own events. Initialicontrol must run before the form is used, because
 * it creates the panel and subscribes to the panel and ShopService events. A download click opens
 * a modal loading dialog while a thread-pool worker asks ShopService for the commodity data.
 * Service events then close that dialog and start the file download on the UI thread, and a failed
 * request raises NetworkError. Closing the form unsubscribes every handler and releases the panel
 * and the service.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Global;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Shop.Control;
using DorlaTo.Shop.Service;

namespace DorlaTo.Shop.View
{
    public class FrmTeachShopbookDetail : FrmViewBase
    {
        public FrmTeachShopbookDetail()
        {
            this.InitializeComponent();
            this.Text = "书籍信息";
        }

        /// <summary>
        /// Calling this more than once would add a second panel and subscribe every handler again.
        /// </summary>
        public void Initialicontrol(string comID)
        {
            this.btnClose.Visible = false;
            this.btnMax.Visible = false;
            this.btnMin.Visible = false;
            this.pnlTitle.Visible = false;
            this.lblTitle.Visible = false;
            this.BackColor = Color.FromArgb(255, 255, 255);
            this._dorlaToDetailPanel = new DorlaToDetailPanel(comID, this);
            this._dorlaToDetailPanel.Dock = DockStyle.Fill;
            base.Controls.Add(this._dorlaToDetailPanel);
            this.RegisterEvents();
        }

        private void InitialImage()
        {
        }

        private void DisposeImage()
        {
        }

        public event EventHandler<NavBookPageEventArg> NavToBookEvent;

        public event EventHandler NetworkError;

        protected virtual void OnNavToBookEvent(string comID)
        {
            if (this.NavToBookEvent != null)
            {
                this.NavToBookEvent(this, new NavBookPageEventArg(comID));
            }
        }

        public void OnNetworkError()
        {
            if (this.NetworkError != null)
            {
                this.NetworkError(this, new EventArgs());
            }
        }

        private void RegisterEvents()
        {
            this._dorlaToDetailPanel.DownloadClick += this._dorlaToDetailPanel_DownloadClick;
            this._dorlaToDetailPanel.NavToIndexEvent += this._dorlaToDetailPanel_NavToIndexEvent;
            this._dorlaToDetailPanel.NavToBookEvent += this._dorlaToDetailPanel_NavToBookEvent;
            this.FormClosing += this.FrmTeachShopbookDetail_FormClosing;
            // The service events may be raised from the worker thread; DownLoadBook and
            // CloseLoading both marshal to the UI thread themselves.
            this._service.DownLoadingEvent += this._service_DownLoadingEvent;
            this._service.DownloadBookEvent += this._service_DownloadBookEvent;
        }

        private void _service_DownloadBookEvent(object sender, DownloadForShopEventArgs e)
        {
            this.DownLoadBook(e);
        }

        /// <summary>
        /// Closes the loading dialog once the service reports that the download is under way; if
        /// the dialog is already gone, nothing happens.
        /// </summary>
        private void _service_DownLoadingEvent(object sender, EventArgs e)
        {
            if (this._loading != null)
            {
                this.CloseLoading();
            }
        }

        private void _dorlaToDetailPanel_NavToBookEvent(object sender, NavBookPageEventArg e)
        {
            this.OnNavToBookEvent(e.CommidityId);
        }

        /// <summary>
        /// The work is queued before ShowDialog, because ShowDialog blocks this handler until the
        /// worker or a service event closes the dialog through CloseLoading.
        /// </summary>
        private void _dorlaToDetailPanel_DownloadClick(object sender, DownloadArg e)
        {
            this._loading = new OpenBookDlg("正在加载");
            this._loading.StartPosition = FormStartPosition.CenterScreen;
            this._loading.TopMost = true;
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.DownLoadDataing), e);
            this._loading.ShowDialog();
        }

        private void _dorlaToDetailPanel_NavToIndexEvent(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// This handler relies on Initialicontrol having run, since UnRegisterEvents dereferences
        /// both the panel and the service.
        /// </summary>
        private void FrmTeachShopbookDetail_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.UnRegisterEvents();
            if (this._dorlaToDetailPanel != null)
            {
                _dorlaToDetailPanel.Dispose();
                this._dorlaToDetailPanel = null;
            }
            this._service = null;
        }

        private void UnRegisterEvents()
        {
            this._dorlaToDetailPanel.NavToBookEvent -= this._dorlaToDetailPanel_NavToBookEvent;
            this.FormClosing -= this.FrmTeachShopbookDetail_FormClosing;
            this._dorlaToDetailPanel.NavToIndexEvent -= this._dorlaToDetailPanel_NavToIndexEvent;
            this._dorlaToDetailPanel.DownloadClick -= this._dorlaToDetailPanel_DownloadClick;
            this._service.DownLoadingEvent -= this._service_DownLoadingEvent;
            this._service.DownloadBookEvent -= this._service_DownloadBookEvent;
        }

        /// <summary>
        /// Invoke waits for the UI thread to run the call, so the service's DownloadFile always
        /// runs on the UI thread with the id, size and page id from the event.
        /// </summary>
        private void DownLoadBook(DownloadForShopEventArgs e)
        {
            if (base.InvokeRequired)
            {
                DownLoadBookDelegate d = new DownLoadBookDelegate(this.DownLoadBook);
                base.Invoke(d, new object[]
                {
                    e
                });
            }
            else
            {
                this._service.DownloadFile(e.ComID, e.Size, e.PageID);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. On failure the dialog is closed through the UI thread, but
        /// NetworkError handlers run on this worker thread. On success the dialog stays open until
        /// DownLoadingEvent closes it.
        /// </summary>
        private void DownLoadDataing(object obj)
        {
            DownloadArg arg = (DownloadArg)obj;
            if (!this._service.DownloadCommidity(GlobalVariant.Instance.User.id, arg.CommidityId, this))
            {
                this.CloseLoading();
                this.OnNetworkError();
            }
        }

        /// <summary>
        /// Clearing _loading makes any later call a no-op, so the worker failure path and
        /// DownLoadingEvent can both call this without harm.
        /// </summary>
        private void CloseLoading()
        {
            if (base.InvokeRequired)
            {
                CloseLoadingDelegate d = new CloseLoadingDelegate(this.CloseLoading);
                base.Invoke(d, null);
            }
            else
            {
                if (this._loading != null)
                {
                    this._loading.Close();
                }
                this._loading = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            this.pnlButtons.Location = new Point(771, 1);
            this.pnlTitle.Size = new Size(807, 23);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(811, 482);
            this.Name = "FrmTeachShopbookDetail";
            this.Text = "FrmTeachShopbookDetail";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public DorlaToDetailPanel _dorlaToDetailPanel;

        private ShopService _service = new ShopService();

        private OpenBookDlg _loading;

        private IContainer components;

        /// <summary>
        /// Delegate types used only for Control.Invoke when marshalling from a worker thread.
        /// </summary>
        private delegate void CloseLoadingDelegate();

        private delegate void DownLoadBookDelegate(DownloadForShopEventArgs e);
    }
}
