/*
 * Shows one related item as a tile. The constructor stores the model, host prefix, an outside
 * PictureButton and the service. Initialicontrol fills in the name, the free badge, the shadow
 * layout and the cover, and RegisterEvents wires the clicks. The cover is read from a cached PNG
 * named by COM_ID when one exists; otherwise the PictureBox loads it from the host, and
 * LoadCompleted fetches it again for the cache. Cover clicks raise NavToBookEvent and the download
 * button raises DownloadClick, each carrying COM_ID, and disposal drops references, clears images
 * and unhooks handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DorlaTo.Common;
using DorlaTo.Common.Controls.CustomButton;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Res;
using DorlaTo.Model.NetworkModel;
using DorlaTo.Shop.Service;
using System.Net;
using System.IO;
using System.Drawing;
namespace DorlaTo.Shop.Control
{
    public partial class BookGuanLianItem : UserControl
    {
        #region 事件
        public event EventHandler<DownloadArg> DownloadClick;

        /// <summary>
        /// Reads COM_ID at click time, so it depends on the model still being set; the Disposed
        /// handler sets it to null.
        /// </summary>
        private void OnDownloadClick()
        {
            if (this.DownloadClick != null)
            {
                this.DownloadClick(this, new DownloadArg(this._shopCommidityDetailModel.COM_ID));
            }
        }

        /// <summary>
        /// 导航到图书预览
        /// </summary>
        public event EventHandler<NavBookPageEventArg> NavToBookEvent;

        protected virtual void OnNavToBookEvent()
        {
            if (this.NavToBookEvent != null)
            {
                this.NavToBookEvent(this, new NavBookPageEventArg(this._shopCommidityDetailModel.COM_ID));
            }
        }
        #endregion
        #region 字段
        private PictureButton _btntype;
        private ShopCommidityDetailModel _shopCommidityDetailModel;
        private ShopService _service;
        private string _hosthttp = "";
        private ClientShopHelper _clientShopHelper;
        #endregion
        #region 构造
        /// <summary>
        /// Fields are assigned first because Initialicontrol reads them. RegisterEvents can run
        /// last because a PictureBox with WaitOnLoad false loads ImageLocation asynchronously, so
        /// LoadCompleted is raised only after the constructor returns.
        /// </summary>
        public BookGuanLianItem(ShopCommidityDetailModel shopCommidityDetailModel, string hosthttp, PictureButton btntype, ShopService service)
        {
            this.InitializeComponent();
            _service = service;
            this._btntype = btntype;
            _clientShopHelper = new ClientShopHelper();
            _shopCommidityDetailModel = shopCommidityDetailModel;
            _hosthttp = hosthttp;
            this.Initialicontrol();
            this.RegisterEvents();
        }
        #endregion
        #region 方法
        /// <summary>
        /// With a null model nothing is set and the label stays empty. A PRICE of exactly 0 shows
        /// the free badge; any other value hides it.
        /// </summary>
        public void Initialicontrol()
        {
            if (this._shopCommidityDetailModel != null)
            {
                this.lblbookname.Text = this._shopCommidityDetailModel.COM_NAME;
                if (this._shopCommidityDetailModel.PRICE == 0)
                {
                    this.pboxFree.Visible = true;
                }
                else
                {
                    this.pboxFree.Visible = false;
                }
                InitialImage();
            }
        }

        /// <summary>
        /// Reached only after Initialicontrol's null check, so it assumes a model. Each branch
        /// picks the panel size, cover and badge placement and a shadow background by type name;
        /// unmatched names keep the designer cover bounds, 99×140 at (3,2), inside a 103×145 panel.
        /// </summary>
        private void InitialImage()
        {
            if (_shopCommidityDetailModel.COM_TYPE_NAME == "电子教辅")
            {
                pnlBoxBG.Size = new Size(106, 147);
                this.pboxbookTitle.Location = new Point(1, 0);
                this.pboxbookTitle.Size = new Size(102, 147);
                this.pboxFree.Location = new System.Drawing.Point(106, 18);
                pnlBoxBG.SetImage(t => t.BackgroundImage, ImageResource.shop_cover_shadow_tass);
            }
            else if (_shopCommidityDetailModel.COM_TYPE_NAME == "视频课堂")
            {
                pnlBoxBG.Size = new Size(107, 149);
                this.pboxbookTitle.Location = new Point(4, 6);
                this.pboxFree.Location = new System.Drawing.Point(105, 19);
                pnlBoxBG.SetImage(t => t.BackgroundImage, ImageResource.shop_cover_shadow_video);
            }
            else
            {
                pnlBoxBG.Size = new Size(103, 145);
                this.pboxFree.Location = new System.Drawing.Point(105, 18);
                pnlBoxBG.SetImage(t => t.BackgroundImage, ImageResource.shop_cover_shadow_book);
            }

            // CachePath is joined without a separator, so it has to end with one; LoadCompleted
            // rechecks this same path.
            if (!System.IO.File.Exists(this._clientShopHelper.CachePath + this._shopCommidityDetailModel.COM_ID + ".png"))
            {
                // The host prefix is joined directly as well, so it has to end with "/" to form a
                // valid request path.
                this.pboxbookTitle.ImageLocation = string.Format("{0}shop/picget.anys?id={1}", this._hosthttp, this._shopCommidityDetailModel.COM_ID);
            }
            else
            {
                // Setting Image directly raises no LoadCompleted, so a cover that is already
                // cached is not downloaded again.
                this.pboxbookTitle.Image = Image.FromFile(this._clientShopHelper.CachePath + this._shopCommidityDetailModel.COM_ID + ".png");
            }
            pboxbtnDown.SetImage(t => t.DownImage, ImageResource.shop_download_down);
            pboxbtnDown.SetImage(t => t.NormalImage, ImageResource.shop_download_up);
            pboxbtnDown.SetImage(t => t.HoverImage, ImageResource.shop_download_up);
            pboxbtnDown.SetImage(t => t.SelectedImage, ImageResource.shop_download_up);
            this.pboxFree.SetImage(t => t.Image, ImageResource.shop_free_up);
        }

        /// <summary>
        /// Clears the shadow and the four button images set in InitialImage; the cover and the
        /// badge image are left as they are.
        /// </summary>
        private void DisposeImage()
        {
            pnlBoxBG.SetImage(t => t.BackgroundImage, null);
            pboxbtnDown.SetImage(t => t.DownImage, null);
            pboxbtnDown.SetImage(t => t.NormalImage, null);
            pboxbtnDown.SetImage(t => t.HoverImage, null);
            pboxbtnDown.SetImage(t => t.SelectedImage, null);
        }
        #endregion

        #region 事件函数
        /// <summary>
        /// Each handler added here has a matching removal in UnRegisterEvents. The removal works
        /// with new delegate instances because delegates with the same target and method compare
        /// equal.
        /// </summary>
        private void RegisterEvents()
        {
            this.pboxbtnDown.Click += new EventHandler(this.pboxbtnDown_Click);
            this.Click += new EventHandler(BookGuanLianItem_Click);
            this.pboxbookTitle.Click += new EventHandler(this.pboxbookTitle_Click);
            this.Disposed += new EventHandler(this.DorlaToDetailPanel_Disposed);

            this.pboxbookTitle.LoadCompleted += new AsyncCompletedEventHandler(pboxbookTitle_LoadCompleted);
        }

        /// <summary>
        /// e.Error and e.Cancelled are not read, so this also runs after a failed or cancelled
        /// load. The file check skips the download if the cover was cached in the meantime.
        /// </summary>
        private void pboxbookTitle_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (!System.IO.File.Exists(this._clientShopHelper.CachePath + this._shopCommidityDetailModel.COM_ID + ".png"))
            {
                this.SaveImageToLocal();
            }
        }

        /// <summary>
        /// Requests the cover a second time instead of reusing the PictureBox image, then passes a
        /// redrawn bitmap to SavelocalCache. Any exception from the request, decoding or saving is
        /// swallowed here.
        /// </summary>
        private void SaveImageToLocal()
        {
            try
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                System.IO.Stream remoteStream = WebRequest.Create(string.Format("{0}shop/picget.anys?id={1}", this._hosthttp, this._shopCommidityDetailModel.COM_ID)).
                    GetResponse().GetResponseStream();
                remoteStream.CopyTo(ms);
                // An unclosed response keeps its connection (Mono allows two per server, then every request waits).
                remoteStream.Close();
                ms.Seek(0, SeekOrigin.Begin);
                var bitmap = FromStream(ms);

                this._clientShopHelper.SavelocalCache(bitmap, this._shopCommidityDetailModel.COM_ID);

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Image.FromStream needs its stream for the whole lifetime of the image. Drawing into a
        /// new Bitmap of the same size gives a copy without that tie, so the decoded image can be
        /// disposed before returning.
        /// </summary>
        public System.Drawing.Bitmap FromStream(Stream stream)
        {

            System.Drawing.Image img = System.Drawing.Image.FromStream(stream);
            Bitmap btm = new Bitmap(img.Width, img.Height);
            Graphics G = Graphics.FromImage(btm);
            Rectangle r = new Rectangle(0, 0, img.Width, img.Height);
            G.DrawImage(img, r, r, GraphicsUnit.Pixel);
            img.Dispose();
            return btm;
        }

        private void pboxbookTitle_Click(object sender, EventArgs e)
        {
            this.OnNavToBookEvent();
        }

        private void BookGuanLianItem_Click(object sender, EventArgs e)
        {
            _btntype.Selected = true;
        }

        /// <summary>
        /// Handlers are unhooked last, including this one. After this runs, both event raisers
        /// would find a null model.
        /// </summary>
        private void DorlaToDetailPanel_Disposed(object sender, EventArgs e)
        {
            this._shopCommidityDetailModel = null;
            this._btntype = null;
            _service = null;
            _clientShopHelper = null;
            this.DisposeImage();
            UnRegisterEvents();
        }

        /// <summary>
        /// Selected is set before DownloadClick is raised, so subscribers already see the outside
        /// button as selected.
        /// </summary>
        private void pboxbtnDown_Click(object sender, EventArgs e)
        {
            _btntype.Selected = true;
            this.OnDownloadClick();
        }

        private void UnRegisterEvents()
        {
            this.pboxbookTitle.Click -= new EventHandler(this.pboxbookTitle_Click);
            this.pboxbtnDown.Click -= new EventHandler(this.pboxbtnDown_Click);
            this.Disposed -= new EventHandler(this.DorlaToDetailPanel_Disposed);
            this.Click -= new EventHandler(this.BookGuanLianItem_Click);

            this.pboxbookTitle.LoadCompleted -= new AsyncCompletedEventHandler(pboxbookTitle_LoadCompleted);
        }
        #endregion
    }

    /// <summary>
    /// Carries the COM_ID of the clicked cover to NavToBookEvent subscribers; the id is fixed at
    /// construction.
    /// </summary>
    public class NavBookPageEventArg : EventArgs
    {
        private string _comId = string.Empty;
        public string CommidityId
        {
            get { return this._comId; }
        }

        public NavBookPageEventArg(string comId)
        {
            this._comId = comId;
        }
    }
}
