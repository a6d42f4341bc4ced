/*
 * A clickable tile for one chapter video of a book: it shows a shortened title, swaps its
 * background on hover and shows the full title in a shared tooltip. A click opens a player.
 * Commodities shelved on or after a fixed cutoff date go to the singleton FrmBDWXNewPlayer. Others
 * pick a player from the chapter's VideoType, using a URL built from a configured base plus the
 * Base64-decoded video path. After playback, the cell hides the play mark and time panel on its
 * sibling cells, shows its own mark and saves a bookmark. The Disposed handler clears the images
 * and references and unhooks events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DorlaTo.Common.Catelog;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Common.Res;
using DorlaTo.Common;
using DorlaTo.Bookshelf.MicroClassroomTeacher;
using DorlaTo.Read.Dao;
using DorlaTo.Model.Database;
using DorlaTo.CustomControl.AudioVideoCtl;
using DorlaTo.Platform.Core.App;
using DorlaTo.Common.CharHelper;
using System.Diagnostics;
using DorlaTo.Common.Global;
using log4net;
using WeifenLuo.WinFormsUI.FlashCtrl;
using DorlaTo.Common.Extension;

namespace DorlaTo.Bookshelf.BDWX
{
    public class UCCellBDWX : UserControl
    {
        /// <summary>
        /// Used by getWoxueUrl to log each built video URL at debug level.
        /// </summary>
        private ILog _logger = LogManager.GetLogger("moduleAppStart");

        /// <summary>
        /// AddPlayMark rewrites this chapter's label to the form "title&amp;time&amp;name", so
        /// later reads of label may contain '&amp;' parts.
        /// </summary>
        private Charpter _cp;

        private CurrentCommidity _bookId;

        private VideoPlayConfig _videplayconfig;

        private DalBookMark dalmark;

        /// <summary>
        /// The wmv player gets this as its start position; AddPlayMark overwrites it after each
        /// playback.
        /// </summary>
        public int currenttimePlay;

        /// <summary>
        /// 封面图片路径
        /// </summary>
        private string imagepath;


        private Bitmap _upvideo;

        private Bitmap _overvideo;

        /// <summary>
        /// 页签
        /// </summary>
        private ToolTip _TitleTip;

        private DorlaTo.Model.Database.commidity m_commidity;

        /// <summary>
        /// Holds the chapter label as it was at construction, before AddPlayMark rewrites it, so
        /// tooltips and saved labels do not nest earlier '&amp;' parts.
        /// </summary>
        private string allname;

        private string[] SheShouOpensVideo = new string[] 
        { 
            "wmv",
            "flv",
            "swf",
        };

        private IContainer components;

        private Panel panel2;

        public PictureBox pboxMark;

        public Panel pnlCurrentTime;

        public Label lblCurrentTime;

        private Panel panel1;

        private Label lblname;

        private Panel pictureBox1;

        /// <summary>
        /// InitializeComponent must run first, because SetTitleText and InitialImage read designer
        /// controls such as lblname and pboxMark.
        /// </summary>
        public UCCellBDWX(Charpter cp, CurrentCommidity bookid, VideoPlayConfig videplayconfig, ToolTip titleTip)
        {
            InitializeComponent();
            _TitleTip = titleTip;
            _cp = cp;
            _videplayconfig = videplayconfig;
            _bookId = bookid;
            // Requires bookid.ExcResourceModel to be a BookModel; any other type throws
            // InvalidCastException here.
            m_commidity = ((BookModel)bookid.ExcResourceModel).commidity;
            //设置资源名称
            allname = cp.label;
            SetTitleText();
            InitialImage();

            dalmark = new DalBookMark();
            this.Disposed += new EventHandler(UCCell_Disposed);
        }

        /// <summary>
        /// 设置资源名称，文本超长处理
        /// </summary>
        private void SetTitleText()
        {
            //文本超长处理
            SizeF sizeF = CreateGraphics().MeasureString(_cp.label, lblname.Font);
            // The label's font is used for measuring, so the width matches what lblname would
            // draw.
            int width = (int)sizeF.Width;
            //文本宽度超过2行时，截取字符串后边追加后缀
            if (width > (lblname.Width * 2) - 12)
            {
                // Assumes every character has the same width. With lblname 157 px wide, the limit
                // is 157*2-12 = 302. A 40-character label measuring 400 px gives 40/400*302 =
                // 30.2, rounded to 30, and the label shows the first 29 characters plus "...".
                int index = Convert.ToInt32(_cp.label.Length * 1f / width * 1f * ((lblname.Width * 2) - 12));
                // A zero or negative estimate returns without setting the text, so the label keeps
                // whatever it already shows.
                if (index <= 0)
                {
                    return;
                }
                lblname.Text = string.Format("{0}...", _cp.label.Substring(0, index - 1));
            }
            else
                lblname.Text = _cp.label;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            pictureBox1.SetImage(s => s.BackgroundImage, new Bitmap(ImageResource.bookshelf_MicroCTeacher_vidomainbg_up));
            // The tooltip must be hidden on the same control it was shown against in the
            // MouseEnter handler, three parents up.
            _TitleTip.Hide(this.Parent.Parent.Parent);
        }

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            pictureBox1.SetImage(s => s.BackgroundImage, new Bitmap(ImageResource.bookshelf_MicroCTeacher_vidomainbg_down));
            SetClickVideo();

            int positionY = this.Parent.Parent.Location.Y;
            // The point is in great-grandparent coordinates. A cell at (10, 20) with height 155
            // inside a grandparent at Y 100 gives (40, 275), just below the cell.
            _TitleTip.Show(allname.ToString(), this.Parent.Parent.Parent, new Point(this.Location.X + 30, this.Location.Y + positionY + this.Height));
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Both values go through Convert.ToDateTime, so a shelf_time string that cannot be
            // parsed throws FormatException.
            if (Convert.ToDateTime(m_commidity.shelf_time) >= Convert.ToDateTime("2015-12-25"))
            {
                // This branch returns early, so newer items never update the play marks or
                // bookmark below.
                FrmBDWXNewPlayer.Instance.LoadUrl(_cp.CID, allname, GlobalVariant.Instance.User.name, GlobalVariant.Instance.User.id,
                    GlobalVariant.Instance.User.org_name, (int)MyApp.NetworkContext.CurrentNetworkState);
                FrmBDWXNewPlayer.Instance.Show();
                FrmBDWXNewPlayer.Instance.RefreshEvent += Instance_RefreshEvent;
                FrmBDWXNewPlayer.Instance.Activate();
                return;
            }
            SetClickVideo();
            var url = "";
            url = getWoxueUrl();

            string video = null;
            // Takes the text before the first '&', undoing the label format written by
            // AddPlayMark. For example, "Lesson1&120&abc" gives "Lesson1".
            if (_cp.label.Contains("&"))
            {
                video = _cp.label.Split('&')[0];
            }
            else
            {
                video = _cp.label;
            }
            string ex = _cp.VideoType;
            // Stays 0 unless the wmv branch changes it, so flv and swf playback save a bookmark
            // time of 0.
            int curenttimePlay = 0;
            // A VideoType other than these three opens no player, but the mark reset and bookmark
            // save below still run.
            switch (ex)
            {
                case "wmv":
                    FrmVidoMediaPlayer frm = new FrmVidoMediaPlayer();
                    // Starts from the field currenttimePlay, the last saved value, not the local
                    // variable declared above.
                    frm.Play(url, _cp.label, currenttimePlay);
                    frm.lblTitle.Visible = true;
                    // ShowDialog blocks until the player closes, so CurrentTimePlay is read after
                    // playback ends.
                    frm.ShowDialog();
                    // When the reported time equals _cp.time, the saved time stays 0.
                    if (_cp.time != frm.CurrentTimePlay)
                    {
                        curenttimePlay = frm.CurrentTimePlay;
                    }
                    break;
                case "flv":
                    // The singleton player is shown modeless, so the mark update below runs right
                    // away while the video may still be playing.
                    FrmBDWXPlayer.Instance.Play(video, url, _cp.VideoType);
                    FrmBDWXPlayer.Instance.Show();
                    FrmBDWXPlayer.Instance.Activate();
                    break;
                case "swf":
                    FrmFlashPlayerEx frm1 = new FrmFlashPlayerEx(url, video);
                    frm1.ShowDialog();
                    break;
            }

            //将所有资源设置为没有播放状态
            foreach (Control item in this.Parent.Parent.Parent.Controls)
            {
                foreach (Control item1 in item.Controls)
                {
                    foreach (Control item2 in item1.Controls)
                    {
                        // The exact type comparison skips subclasses of UCCellBDWX.
                        if (item2.GetType() == typeof(UCCellBDWX))
                        {
                            var ucc = (UCCellBDWX)item2;
                            ucc.pboxMark.Visible = false;
                            ucc.pnlCurrentTime.Visible = false;
                        }
                    }
                }
            }
            // Runs after every sibling mark is hidden, so only this cell ends up showing the play
            // mark.
            AddPlayMark(curenttimePlay);
        }

        void Instance_RefreshEvent(object sender, EventArgs e)
        {
            FrmBDWXNewPlayer.Instance._netstatus = (int)MyApp.NetworkContext.CurrentNetworkState;
        }

        private string getWoxueUrl()
        {
            // A remark of exactly "BSDWX" selects the BDWXUrl setting; a null, empty or other
            // remark selects WXSPUrl. Each setting has a fallback base.
            var url = "";

            if (string.IsNullOrEmpty(m_commidity.remark) || m_commidity.remark != "BSDWX")
            {
                // _cp.Video holds a Base64 path decoded as UTF-8 and appended to the base; invalid
                // Base64 throws FormatException.
                url = ConfigAppSettingsHelper.GetStringValue("WXSPUrl", "http://oss.aliyuncs.com/public-datas") + Encoding.UTF8.GetString(Convert.FromBase64String(_cp.Video));
            }
            else
            {
                url = ConfigAppSettingsHelper.GetStringValue("BDWXUrl", "http://video-partner.example") + Encoding.UTF8.GetString(Convert.FromBase64String(_cp.Video));
            }

            _logger.Debug(string.Format("当前播放的视频:{0}", url));
            return url;
        }

        private void pictureBox2_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// 设置当前点击视频
        /// </summary>
        private void SetClickVideo()
        {
        }

        /// <summary>
        /// 添加播放标记
        /// </summary>
        private void AddPlayMark(int currenttime)
        {
            currenttimePlay = currenttime;
            pboxMark.Visible = true;

            // allname stays fixed, so repeated calls never nest. For example, allname "Lesson1",
            // time 120 and name "abc" give "Lesson1&120&abc".
            _cp.label = allname + "&" + currenttime + "&" + _cp.name;
            List<book_mark> marklist = dalmark.QueryMarks(GlobalVariant.Instance.User.id, ((BookModel)_bookId.ExcResourceModel).commidity.id, 1, 999);
            // Only the first returned mark is updated, keeping one mark per user and commodity,
            // with create_time refreshed in sortable "s" format.
            if (marklist.Count > 0)
            {
                book_mark temp = marklist[0];
                temp.create_time = DateTime.Now.ToString("s");
                temp.label = _cp.label;
                dalmark.UpdateMark(temp);
            }
            else
            {
                book_mark mk = new book_mark()
                {
                    id = Guid.NewGuid().ToString().Replace("-", ""),
                    commdity_id = ((BookModel)_bookId.ExcResourceModel).commidity.id,
                    commdity_platform_id = ((BookModel)_bookId.ExcResourceModel).commidity.platform_id,
                    user_platform_id = GlobalVariant.Instance.User.id,
                    create_time = DateTime.Now.ToString("s"),
                    label = _cp.label,
                    page_index = 1
                };
                dalmark.AddMark(mk);
            }
        }

        private void OpenMode(string localpath)
        {
            Process proc = new Process();
            proc.EnableRaisingEvents = false;
            proc.StartInfo.FileName = "rundll32.exe";
            proc.StartInfo.Arguments = @"shell32,OpenAs_RunDLL " + localpath;
            proc.Start();
            ConfigAppSettingsHelper.IsOpenMode = false;
        }

        #region 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        private void InitialImage()
        {
            pboxMark.SetImage(s => s.Image, new Bitmap(ImageResource.bookshelf_MicroCTeacher_mark));
            pictureBox1.SetImage(s => s.BackgroundImage, new Bitmap(ImageResource.bookshelf_MicroCTeacher_vidomainbg_up));
            // Takes the directory of UserCurrentChapter and appends thumbs\ plus the thumb name.
            // For example, "C:\b\1\c.xml" with thumb "t.jpg" gives "C:\b\1\thumbs\t.jpg". A path
            // with no backslash makes Substring throw ArgumentOutOfRangeException.
            imagepath = ((BookModel)_bookId.ExcResourceModel).UserCurrentChapter.Substring(0, ((BookModel)_bookId.ExcResourceModel).UserCurrentChapter.LastIndexOf(@"\")) + @"\thumbs\" + _cp.thumb;
            _upvideo = ImageResource.bookshelf_MicroCTeacher_vidobg;
        }

        private void DisposeImage()
        {
            // Clears the images from the controls before the fields are dropped.
            pboxMark.SetImage(s => s.Image, null);
            pictureBox1.SetImage(s => s.BackgroundImage, null);
            _overvideo = null;
            _upvideo = null;
        }

        #endregion

        #region 注销事件

        private void UnRegisterEvents()
        {
            pictureBox1.Click -= new EventHandler(pictureBox1_Click);
            pictureBox1.MouseEnter -= new EventHandler(pictureBox1_MouseEnter);
            pictureBox1.MouseLeave -= new EventHandler(pictureBox1_MouseLeave);
            this.Disposed -= new EventHandler(UCCell_Disposed);

        }

        #endregion

        /// <summary>
        /// Clears images first, while the controls still exist, then drops the references to the
        /// chapter, book, config and mark DAL.
        /// </summary>
        private void UCCell_Disposed(object sender, EventArgs e)
        {
            DisposeImage();
            _cp = null;
            _bookId = null;
            _videplayconfig = null;
            dalmark = null;
            UnRegisterEvents();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Lays out a 162x155 cell. The pictureBox1 panel holds the name label, and pboxMark and
        /// pnlCurrentTime start hidden. Hover handlers are also wired on lblname and pboxMark, so
        /// moving onto child controls keeps the hover state.
        /// </summary>
        private void InitializeComponent()
        {
            this.pboxMark = new System.Windows.Forms.PictureBox();
            this.pnlCurrentTime = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblCurrentTime = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblname = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pboxMark)).BeginInit();
            this.pnlCurrentTime.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pictureBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pboxMark
            // 
            this.pboxMark.Location = new System.Drawing.Point(129, 0);
            this.pboxMark.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pboxMark.Name = "pboxMark";
            this.pboxMark.Size = new System.Drawing.Size(20, 29);
            this.pboxMark.TabIndex = 2;
            this.pboxMark.TabStop = false;
            this.pboxMark.Visible = false;
            this.pboxMark.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pboxMark.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // pnlCurrentTime
            // 
            this.pnlCurrentTime.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlCurrentTime.Controls.Add(this.panel2);
            this.pnlCurrentTime.Controls.Add(this.panel1);
            this.pnlCurrentTime.Location = new System.Drawing.Point(59, 3);
            this.pnlCurrentTime.Name = "pnlCurrentTime";
            this.pnlCurrentTime.Size = new System.Drawing.Size(100, 40);
            this.pnlCurrentTime.TabIndex = 2;
            this.pnlCurrentTime.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(50, 166, 218);
            this.panel2.Controls.Add(this.lblCurrentTime);
            this.panel2.Location = new System.Drawing.Point(5, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(90, 30);
            this.panel2.TabIndex = 3;
            // 
            // lblCurrentTime
            // 
            this.lblCurrentTime.AutoSize = true;
            this.lblCurrentTime.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCurrentTime.ForeColor = System.Drawing.Color.White;
            this.lblCurrentTime.Location = new System.Drawing.Point(4, 5);
            this.lblCurrentTime.Name = "lblCurrentTime";
            this.lblCurrentTime.Size = new System.Drawing.Size(63, 20);
            this.lblCurrentTime.TabIndex = 0;
            this.lblCurrentTime.Text = "00:04:28";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(1, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(98, 38);
            this.panel1.TabIndex = 4;
            // 
            // lblname
            // 
            this.lblname.BackColor = System.Drawing.Color.Transparent;
            this.lblname.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblname.ForeColor = System.Drawing.Color.White;
            this.lblname.Location = new System.Drawing.Point(2, 100);
            this.lblname.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblname.Name = "lblname";
            this.lblname.Size = new System.Drawing.Size(157, 40);
            this.lblname.TabIndex = 0;
            this.lblname.Text = "亿以上数的读法亿以亿以上数的读法亿以亿以上数的读法亿以";
            this.lblname.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblname.Click += new System.EventHandler(this.pictureBox1_Click);
            this.lblname.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.lblname.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Controls.Add(this.lblname);
            this.pictureBox1.Location = new System.Drawing.Point(0, 7);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(161, 146);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // UCCellBDWX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pboxMark);
            this.Controls.Add(this.pnlCurrentTime);
            this.Controls.Add(this.pictureBox1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "UCCellBDWX";
            this.Size = new System.Drawing.Size(162, 155);
            ((System.ComponentModel.ISupportInitialize)(this.pboxMark)).EndInit();
            this.pnlCurrentTime.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pictureBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
