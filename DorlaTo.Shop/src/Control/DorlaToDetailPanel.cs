/*
 * Detail page for one shop item. On Load it fetches the item from ShopService, fills in the cover,
 * name, publisher line, price and description, and groups related items under tab buttons that
 * switch the list below. A failed fetch informs an owning FrmTeachShopbookDetail of a network
 * error and leaves the page empty; a successful one records the visit as an HTML list item in the
 * user's browsing history. Download, back and related-item clicks are passed outward as events
 * with this panel as sender.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.Controls.CustomButton;
using DorlaTo.Common.Global;
using DorlaTo.Common.Res;
using DorlaTo.Model.NetworkModel;
using DorlaTo.Shop.Service;
using DorlaTo.Shop.View;

namespace DorlaTo.Shop.Control
{
    /// <summary>
    /// 书城的书籍详情页：封面、书名、出版信息、下载按钮和简介，下面按类型分页签列出相关书籍。
    /// 显示时向服务器取详情（取不到时通知所在的详情窗体网络异常），并记入用户的浏览记录
    /// </summary>
    public class DorlaToDetailPanel : UserControl
    {
        private readonly string _comId;
        private readonly Form _form;
        /// <summary>
        /// Shop server base address from app settings; paths are appended directly, so it has to
        /// end with a slash.
        /// </summary>
        private readonly string _host = ConfigAppSettingsHelper.GetStringValue("host", "http://v3.bookstore.example/");
        private readonly ClientShopHelper _clientShopHelper = new ClientShopHelper();
        /// <summary>
        /// Tab buttons in creation order; ShowRelations marks exactly one of them as selected.
        /// </summary>
        private readonly List<PictureButton> _typeButtons = new List<PictureButton>();
        private ShopService _service = new ShopService();
        /// <summary>
        /// Stays null until Load succeeds; the download button does nothing while it is null.
        /// </summary>
        private ShopCommidityDetailAllModel _detail;

        private LinkLabel lnkBack;
        private PictureBox pboxCover;
        private Label lblName;
        private Label lblInfo;
        private Label lblPrice;
        private PictureButton btnDown;
        private Label lblRemark;
        private FlowLayoutPanel pnlTypes;
        private FlowLayoutPanel pnlRelations;

        /// <summary>
        /// 点击下载（本书或相关书籍）
        /// </summary>
        public event EventHandler<DownloadArg> DownloadClick;

        /// <summary>
        /// 返回书城首页
        /// </summary>
        public event EventHandler NavToIndexEvent;

        /// <summary>
        /// 打开另一本书（相关书籍）的详情
        /// </summary>
        public event EventHandler<NavBookPageEventArg> NavToBookEvent;

        public DorlaToDetailPanel(string comID, Form form)
        {
            _comId = comID;
            _form = form;
            InitializeComponent();
            // The fetch waits for Load, when the panel is first shown, rather than running in the
            // constructor.
            Load += DorlaToDetailPanel_Load;
        }

        private void DorlaToDetailPanel_Load(object sender, EventArgs e)
        {
            _detail = _service.GetCommidityDetail(_comId);
            if (_detail == null)
            {
                var detailView = _form as FrmTeachShopbookDetail;
                if (detailView != null)
                {
                    detailView.OnNetworkError();
                }
                return;
            }
            FillUi(_detail.commidity);
            LoadRelations(_detail.relationCommiditys ?? new List<ShopCommidityDetailModel>());
            string userId = GlobalVariant.Instance.User.id;
            // The id and name are HTML-encoded before they are placed in the link markup, so
            // quotes or angle brackets in a name stay text.
            new CommityData(userId).RecordCommity(_comId, string.Format("<li><a href=\"shop/toCommidityDetail.do?id={0}\">{1}</a></li>",
                WebUtility.HtmlEncode(_comId), WebUtility.HtmlEncode(_detail.commidity.COM_NAME)), userId);
        }

        private void FillUi(ShopCommidityDetailModel model)
        {
            lblName.Text = model.COM_NAME;
            // Empty fields are dropped before joining, so a missing grade gives "publisher
            // subject  type" with no doubled gap.
            lblInfo.Text = string.Join("  ", new[] { model.PUBLISHER, model.GRADE_LEVEL, model.SUBJECT, model.COM_TYPE_NAME }.Where(s => !string.IsNullOrEmpty(s)));
            // A price of 0 shows 免费; otherwise it uses two decimals, so 12.5 shows ￥12.50.
            lblPrice.Text = model.PRICE == 0 ? "免费" : string.Format("￥{0:0.00}", model.PRICE);
            lblRemark.Text = model.REMARK;
            string cache = _clientShopHelper.CachePath + model.COM_ID + ".png";
            // A cached cover loads from disk; otherwise the PictureBox downloads it from the
            // server and shows ErrorImage if that fails.
            if (File.Exists(cache))
            {
                pboxCover.Image = ImageResource.FromFile(cache);
            }
            else
            {
                pboxCover.ImageLocation = string.Format("{0}shop/picget.anys?id={1}", _host, model.COM_ID);
            }
        }

        /// <summary>
        /// 相关书籍按类型名分组，每组一个页签，先显示第一组
        /// </summary>
        private void LoadRelations(List<ShopCommidityDetailModel> relations)
        {
            // Items without a type name go under 相关书籍. GroupBy keeps groups in first-seen order,
            // so the first tab is the type of the first related item.
            foreach (var group in relations.GroupBy(r => string.IsNullOrEmpty(r.COM_TYPE_NAME) ? "相关书籍" : r.COM_TYPE_NAME))
            {
                var tab = new PictureButton
                {
                    Mode = true,
                    Size = new Size(100, 30),
                    Text = group.Key,
                    Tag = group.ToList(),
                    NormalImage = ImageResource.shop_shopbotton_up,
                    SelectedImage = ImageResource.shop_shopbotton_select,
                    Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel),
                    Cursor = Cursors.Hand
                };
                tab.Click += (s, e) => ShowRelations(tab);
                _typeButtons.Add(tab);
                pnlTypes.Controls.Add(tab);
            }
            // With no related items there are no tabs and the list stays empty.
            if (_typeButtons.Count > 0)
            {
                ShowRelations(_typeButtons[0]);
            }
        }

        private void ShowRelations(PictureButton tab)
        {
            foreach (var button in _typeButtons)
            {
                button.Selected = button == tab;
            }
            // The controls are copied to a list first because disposing a child removes it from
            // the Controls collection being walked.
            foreach (System.Windows.Forms.Control item in pnlRelations.Controls.Cast<System.Windows.Forms.Control>().ToList())
            {
                item.Dispose();
            }
            pnlRelations.Controls.Clear();
            foreach (var model in (List<ShopCommidityDetailModel>)tab.Tag)
            {
                var item = new BookGuanLianItem(model, _host, tab, _service);
                // Events from related items are re-raised with this panel as sender.
                item.DownloadClick += (s, e) => OnDownloadClick(e);
                item.NavToBookEvent += (s, e) => OnNavToBookEvent(e);
                pnlRelations.Controls.Add(item);
            }
        }

        private void OnDownloadClick(DownloadArg e)
        {
            if (DownloadClick != null)
            {
                DownloadClick(this, e);
            }
        }

        private void OnNavToBookEvent(NavBookPageEventArg e)
        {
            if (NavToBookEvent != null)
            {
                NavToBookEvent(this, e);
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            if (_detail != null)
            {
                OnDownloadClick(new DownloadArg(_detail.commidity.COM_ID));
            }
        }

        private void lnkBack_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (NavToIndexEvent != null)
            {
                NavToIndexEvent(this, EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooking Load means a panel disposed before it is shown never fetches details.
                Load -= DorlaToDetailPanel_Load;
                _service = null;
                _typeButtons.Clear();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lnkBack = new LinkLabel();
            this.pboxCover = new PictureBox();
            this.lblName = new Label();
            this.lblInfo = new Label();
            this.lblPrice = new Label();
            this.btnDown = new PictureButton();
            this.lblRemark = new Label();
            this.pnlTypes = new FlowLayoutPanel();
            this.pnlRelations = new FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pboxCover)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDown)).BeginInit();
            this.SuspendLayout();
            // 
            // lnkBack
            // 
            this.lnkBack.AutoSize = true;
            this.lnkBack.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lnkBack.Location = new Point(30, 10);
            this.lnkBack.Name = "lnkBack";
            this.lnkBack.Text = "< 返回书城";
            this.lnkBack.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkBack_LinkClicked);
            // 
            // pboxCover
            // 
            this.pboxCover.ErrorImage = ImageResource.shop_Ebook;
            this.pboxCover.Location = new Point(30, 40);
            this.pboxCover.Name = "pboxCover";
            this.pboxCover.Size = new Size(99, 140);
            this.pboxCover.SizeMode = PictureBoxSizeMode.StretchImage;
            // 
            // lblName
            // 
            this.lblName.AutoEllipsis = true;
            this.lblName.Font = new Font("微软雅黑", 18F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblName.ForeColor = Color.FromArgb(0, 153, 204);
            this.lblName.Location = new Point(150, 40);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(500, 28);
            // 
            // lblInfo
            // 
            this.lblInfo.AutoEllipsis = true;
            this.lblInfo.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblInfo.ForeColor = Color.FromArgb(119, 119, 119);
            this.lblInfo.Location = new Point(150, 78);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(500, 22);
            // 
            // lblPrice
            // 
            this.lblPrice.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblPrice.ForeColor = Color.FromArgb(255, 136, 0);
            this.lblPrice.Location = new Point(150, 106);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new Size(200, 24);
            // 
            // btnDown
            // 
            this.btnDown.Cursor = Cursors.Hand;
            this.btnDown.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnDown.ForeColor = Color.White;
            this.btnDown.Location = new Point(150, 140);
            this.btnDown.Mode = true;
            this.btnDown.Name = "btnDown";
            this.btnDown.NormalImage = ImageResource.shop_download_up;
            this.btnDown.DownImage = ImageResource.shop_download_down;
            this.btnDown.Size = new Size(101, 38);
            this.btnDown.Text = "立即下载";
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            // 
            // lblRemark
            // 
            this.lblRemark.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblRemark.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblRemark.Location = new Point(30, 190);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Size = new Size(750, 56);
            // 
            // pnlTypes
            // 
            this.pnlTypes.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlTypes.Location = new Point(30, 250);
            this.pnlTypes.Name = "pnlTypes";
            this.pnlTypes.Size = new Size(750, 34);
            // 
            // pnlRelations
            // 
            this.pnlRelations.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlRelations.AutoScroll = true;
            this.pnlRelations.Location = new Point(30, 288);
            this.pnlRelations.Name = "pnlRelations";
            this.pnlRelations.Size = new Size(750, 180);
            // 
            // DorlaToDetailPanel
            // 
            this.BackColor = Color.White;
            this.Controls.Add(this.lnkBack);
            this.Controls.Add(this.pboxCover);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblPrice);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.lblRemark);
            this.Controls.Add(this.pnlTypes);
            this.Controls.Add(this.pnlRelations);
            this.Name = "DorlaToDetailPanel";
            this.Size = new Size(811, 482);
            ((System.ComponentModel.ISupportInitialize)(this.pboxCover)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
