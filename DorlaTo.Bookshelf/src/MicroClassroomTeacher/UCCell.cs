/*
 * Shows one video chapter as a thumbnail card with a clipped title and a duration, and plays that
 * chapter when clicked. The constructor loads the thumbnail and builds a darkened hover copy;
 * mouse enter and leave swap between the two images and show or hide a shared tooltip. A click
 * picks a player from the chapter data and the play configuration, then clears the play mark on
 * every sibling card and stores a bookmark for this one. When the control is disposed it drops its
 * images, references and handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.Res;
using System.Net;
using DorlaTo.CustomControl.AudioVideoCtl;
using DorlaTo.Common.Global;
using System.IO;
using System.Diagnostics;
using DorlaTo.Read.Dao;
using System.Drawing;
using System.Linq;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Controls;
using WeifenLuo.WinFormsUI.AudioVideoCtl;

namespace DorlaTo.Bookshelf.MicroClassroomTeacher
{
    public partial class UCCell : UserControl
    {
        log4net.ILog _logger = log4net.LogManager.GetLogger("moduleAppStart");
        private DorlaTo.Common.Catelog.Charpter _cp;
        private DorlaTo.Model.CommidityModel.CurrentCommidity _bookId;
        DorlaTo.Read.Dao.DalBookMark dalmark;
        /// <summary>
        /// Start position passed to the players; AddPlayMark resets it to 0 after each click.
        /// </summary>
        public int currenttimePlay = 0;
        private string imagepath;
        VideoPlayConfig _videplayconfig = null;
        Bitmap _upvideo;
        Bitmap _overvideo;
        /// <summary>
        /// Extensions, with their leading dot and in lower case, that are opened in
        /// FrmVidoMediaPlayer instead of the online or local player paths.
        /// </summary>
        string[] SheShouOpensVideo = { ".avi", ".mkv", ".wmv", ".f4v", ".mpg", ".mpeg", ".asf", ".webm", ".mov", ".rm" };

        private ToolTip _TitleTip;
        public UCCell(DorlaTo.Common.Catelog.Charpter cp, DorlaTo.Model.CommidityModel.CurrentCommidity bookid, VideoPlayConfig videplayconfig, ToolTip titleTip)
        {
            // Must run first, because every step below writes to designer-created labels and
            // picture boxes.
            InitializeComponent();

            _TitleTip = titleTip;

            _cp = cp;
            _videplayconfig = videplayconfig;
            _bookId = bookid;
            lblTime.Text = WeifenLuo.WinFormsUI.AudioVideoCtl.TimeStringHelper.GetTimeString(cp.time);

            // Keeps the unmodified label, because AddPlayMark later rewrites _cp.label with
            // '&'-joined extras and the tooltip and rewrites must start from the plain title.
            allname = cp.label;
            SetTitleText();


            // Needs _cp and _bookId already assigned, since thumbnail paths are built from both.
            InitialImage();

            dalmark = new DorlaTo.Read.Dao.DalBookMark();

            this.Disposed += new EventHandler(UCCell_Disposed);

        }
        /// <summary>
        /// Fits the chapter title into lblname by scaling the character count to the pixel width,
        /// keeping a 12 px margin. Example: a 20-character title measured at 300 px in a 152 px
        /// label leaves 140 px, so nIndex = 20 / 300 * 140 ≈ 9.33, which rounds to 9, and the first
        /// 8 characters plus "..." are shown.
        /// </summary>
        private void SetTitleText()
        {

            SizeF size = CreateGraphics().MeasureString(_cp.label, lblname.Font);
            int nlen = (int)size.Width;

            if (nlen > lblname.Width - 12)
            {
                int nIndex = Convert.ToInt32(_cp.label.Length * 1.0 / nlen * 1.0 * (lblname.Width - 12));
                // A non-positive index leaves the designer's placeholder text in the label.
                if (nIndex <= 0)
                { return; }
                lblname.Text = string.Format("{0}...", _cp.label.Substring(0, nIndex - 1));
            }
            else
            {
                lblname.Text = _cp.label;
            }

        }
        /// <summary>
        /// Undoes SetClickVideo by removing the gray overlay handler and restoring the plain
        /// thumbnail, then hides the tooltip owned by the control three levels up.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            pboxVideo.Paint -= pictureBox2_Paint;
            pboxVideo.Image = _upvideo;

            _TitleTip.Hide(this.Parent.Parent.Parent);

        }

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {

            SetClickVideo();
            // The tooltip is placed relative to the great-grandparent, so the grandparent's
            // vertical offset is added to this card's own position, putting the tip just below the
            // card with a 30 px indent.
            int yloc=this.Parent.Parent.Location.Y;
            _TitleTip.Show(allname.ToString(),this.Parent.Parent.Parent, new Point( this.Location.X + 30, this.Location.Y + yloc+this.Height));

        }
        /// <summary>
        /// Every part of the card (labels, thumbnail, background panel) routes its click here, so
        /// the whole card acts as one button.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            SetClickVideo();
            // A non-empty CID sends the chapter to the single shared FrmVKOplayer window, with the
            // user id prefixed by "uc_"; every other chapter resolves a URL through HttpHelper.
            if (_cp.CID != "" && _cp.CID != null)
            {
                string name = null;
                if (_cp.label.Contains("&"))
                {
                    // The label may already carry the '&'-joined suffix written by AddPlayMark, so
                    // only the part before the first '&' is used as the title.
                    name = _cp.label.Split('&')[0];
                }
                else
                {
                    name = _cp.label;
                }
                FrmVKOplayer.Instance.Play(name, "uc_" + GlobalVariant.Instance.User.id, _cp.UID, _cp.CID);
                FrmVKOplayer.Instance.Show();
                FrmVKOplayer.Instance.Activate();
            }
            else
            {
                // The returned string doubles as a status: an empty string means no resource, and
                // the connection-failure text means the server could not be reached.
                string checkvideoPath = HttpHelper.GetVideoUrl(_cp.pid, ((DorlaTo.Model.CommidityModel.BookModel)_bookId.ExcResourceModel).commidity.ID_ENTITY);
                if (checkvideoPath != "" && checkvideoPath != "服务器连接失败")
                {

                    string name = null;
                    if (_cp.label.Contains("&"))
                    {
                        name = _cp.label.Split('&')[0];
                    }
                    else
                    {
                        name = _cp.label;
                    }
                    // Takes everything from the last dot on, dot included, e.g. ".WMV", which is
                    // lowercased before the lookup; ".swf" below is matched case-sensitively. A
                    // path with no dot makes LastIndexOf return -1 and Substring throw.
                    string strfilefex = checkvideoPath.Substring(checkvideoPath.LastIndexOf("."), checkvideoPath.Length - checkvideoPath.LastIndexOf("."));
                    if (SheShouOpensVideo.Contains(strfilefex.ToLower()))
                    {
                        FrmVidoMediaPlayer frmvlc = new FrmVidoMediaPlayer();
                        frmvlc.Play(checkvideoPath, name, currenttimePlay);
                        frmvlc.lblTitle.Visible = true;
                        frmvlc.ShowDialog();

                    }
                    else if (strfilefex == ".swf")
                    {
                        // Flash content is handed to the shell only when it is an absolute http or
                        // https URL; anything else is reported as missing.
                        if (IsWebUrl(checkvideoPath))
                        {
                            Process.Start(checkvideoPath);
                        }
                        else
                        {
                            using (var dlg = new MessageBoxDlg())
                            {
                                dlg.InitialData("服务器上该资源不存在。", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Exclamation);
                                dlg.ShowDialog();
                            }
                        }
                    }
                    else if (_videplayconfig.IsOnlinePlay)
                    {
                        // Online playback either starts the configured external player with the
                        // URL as its argument or plays it in the in-app VLC form, which also
                        // receives the chapter length and the start position.
                        if (!_videplayconfig.IsUseMyPlay)
                        {
                            try
                            {
                                Process.Start(this._videplayconfig.playerexepath, checkvideoPath);
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex);
                                using (var dlg = new MessageBoxDlg())
                                {
                                    dlg.InitialData("启动本地播放器出错!", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Exclamation);
                                    dlg.ShowDialog();
                                }
                            }
                        }
                        else
                        {
                            FrmVlcVideoPlayer frmvlc = new FrmVlcVideoPlayer();
                            frmvlc.InitialNetData(checkvideoPath, _cp.time, currenttimePlay);
                            frmvlc.StartPosition = FormStartPosition.CenterParent;
                            frmvlc.lblTitle.Visible = true;
                            frmvlc.lblTitle.Text = name;
                            frmvlc.ShowDialog();
                        }


                    }
                    else
                    {
                        if (!_videplayconfig.IsUseMyPlay)
                        {
                            try
                            {
                                if (_videplayconfig.IsOpenMode)
                                {
                                    // Local playback builds the file path from the configured
                                    // folder plus HttpHelper.HttpPah; open mode turns forward
                                    // slashes into backslashes before showing the Windows "Open
                                    // with" dialog.
                                    OpenMode(_videplayconfig.localvidePath + HttpHelper.HttpPah.Replace("/", "\\"));
                                }
                                else
                                {
                                    Process.Start(_videplayconfig.localvidePath + HttpHelper.HttpPah);
                                }

                            }
                            catch (Exception ex)
                            {
                                try
                                {
                                    // If the shell cannot open the file directly, the "Open with"
                                    // dialog is tried with the unconverted path; only when that
                                    // also fails is the first exception logged and the error
                                    // dialog shown.
                                    OpenMode(_videplayconfig.localvidePath + HttpHelper.HttpPah);
                                }
                                catch (Exception)
                                {
                                    _logger.Error(ex);
                                    using (var dlg = new MessageBoxDlg())
                                    {
                                        dlg.InitialData("启动本地播放器出错!", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Exclamation);
                                        dlg.ShowDialog();
                                    }
                                }
                               
                            }


                        }
                        else
                        {

                            FrmVlcVideoPlayer frmvlc = new FrmVlcVideoPlayer();
                            frmvlc.InitialDataForWeiKeTang(_videplayconfig.localvidePath + HttpHelper.HttpPah);
                            frmvlc.StartPosition = FormStartPosition.CenterParent;

                            frmvlc.lblTitle.Visible = true;
                            frmvlc.lblTitle.Text = name;
                            frmvlc.ShowDialog();
                        }

                    }
                }
                else if (checkvideoPath != "服务器连接失败")
                {
                    using (var dlg = new MessageBoxDlg())
                    {
                        dlg.InitialData("服务器上该资源不存在。", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Exclamation);
                        dlg.ShowDialog();
                    }
                }
            }
            // Walks three levels below the great-grandparent to find every sibling UCCell and hide
            // its mark and time panel, so that after AddPlayMark only the clicked card shows a
            // play mark.
            foreach (var item in this.Parent.Parent.Parent.Controls)
            {
                foreach (var item1 in ((Control)item).Controls)
                {
                    foreach (var item2 in ((Control)item1).Controls)
                    {
                        if (item2.GetType() == typeof(UCCell))
                        {
                            UCCell c = (UCCell)item2;
                            c.pboxMark.Visible = false;
                            c.pnlCurrentTime.Visible = false;
                        }
                    }
                }
            }
            AddPlayMark(0);
            // Leaves the card in its non-hovered look after any player dialog has closed.
            pboxVideo.Paint -= pictureBox2_Paint;
            pboxVideo.Image = _upvideo;
        }
        /// <summary>
        /// Overlays the thumbnail with a flat translucent gray, since both gradient colors are the
        /// same (alpha 150, RGB 170), to give the hover effect. The rectangle keeps the clip origin
        /// but takes the full box size.
        /// </summary>
        private void pictureBox2_Paint(object sender, PaintEventArgs e)
        {
            base.OnPaint(e);

            pboxVideo.BackColor = Color.Transparent;
            System.Drawing.Rectangle tmp_Rec = new Rectangle();
            tmp_Rec = e.ClipRectangle;
            tmp_Rec.Width = pboxVideo.Width;
            tmp_Rec.Height = pboxVideo.Height;
            //绘制阴影图形
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;//使绘图质量最高，即消除锯齿
            System.Drawing.Drawing2D.LinearGradientBrush Lginbrush = new System.Drawing.Drawing2D.LinearGradientBrush(tmp_Rec, Color.FromArgb(150, 170, 170, 170), Color.FromArgb(150, 170, 170, 170), 270.0F, false);
            e.Graphics.FillRectangle(Lginbrush, tmp_Rec);
            e.Graphics.Flush();
        }
        /// <summary>
        /// Attached on hover and click, removed on leave and after a click; it pairs the overlay
        /// with the pre-rendered hover bitmap.
        /// </summary>
        private void SetClickVideo()
        {
            pboxVideo.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox2_Paint);
            pboxVideo.Image = _overvideo;
        }
        string allname;
        /// <summary>
        /// Shows this card's mark and saves a bookmark for the current user and book. The label
        /// becomes title&amp;time&amp;name, e.g. title "A", time 0 and name "N" give
        /// "A&amp;0&amp;N", which is why the click handler splits on '&amp;'.
        /// </summary>
        private void AddPlayMark(int currenttime)
        {
            currenttimePlay = currenttime;
            pboxMark.Visible = true;
            _cp.label = allname + "&" + currenttime + "&" + _cp.name;
            // Only the first returned mark is updated, so each user and book keeps a single mark
            // that records the most recently played chapter.
            List<DorlaTo.Model.Database.book_mark> marklist = dalmark.QueryMarks(DorlaTo.Common.Global.GlobalVariant.Instance.User.id, ((DorlaTo.Model.CommidityModel.BookModel)_bookId.ExcResourceModel).commidity.id, 1, 999);
            //判断数据库中是否有当前数据
            if (marklist.Count > 0)
            {
                DorlaTo.Model.Database.book_mark m = marklist[0];
                // The "s" format gives a sortable date-time with no time zone.
                m.create_time = System.DateTime.Now.ToString("s");
                m.label = _cp.label;
                dalmark.UpdateMark(m);
            }
            else
            {
                DorlaTo.Model.Database.book_mark m = new DorlaTo.Model.Database.book_mark();
                // A GUID with its hyphens removed, leaving 32 hex characters.
                m.id = System.Guid.NewGuid().ToString().Replace("-", "");
                m.commdity_id = ((DorlaTo.Model.CommidityModel.BookModel)_bookId.ExcResourceModel).commidity.id;
                m.commdity_platform_id = ((DorlaTo.Model.CommidityModel.BookModel)_bookId.ExcResourceModel).commidity.platform_id;
                m.user_platform_id = GlobalVariant.Instance.User.id;
                m.create_time = System.DateTime.Now.ToString("s");
                m.label = _cp.label;
                m.page_index = 1;
                dalmark.AddMark(m);
            }
        }

        /// <summary>
        /// Accepts only absolute URIs whose scheme is http or https; relative paths and other
        /// schemes return false.
        /// </summary>
        private static bool IsWebUrl(string path)
        {
            Uri uri;
            return Uri.TryCreate(path, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Starts rundll32 with shell32's OpenAs_RunDLL entry point, which shows the Windows "Open
        /// with" dialog for the file, then clears the global open-mode flag in
        /// ConfigAppSettingsHelper.
        /// </summary>
        private void OpenMode(string localpath)
        {
            Process op = new Process();
            op.EnableRaisingEvents = false;
            op.StartInfo.FileName = "rundll32.exe";
            op.StartInfo.Arguments = "shell32,OpenAs_RunDLL " + localpath;//arguments参数
            op.Start();
            ConfigAppSettingsHelper.IsOpenMode = false;
        }
        private void InitialImage()
        {

            this.pboxMark.SetImage(item => item.Image, new Bitmap( DorlaTo.Common.Res.ImageResource.bookshelf_MicroCTeacher_mark));
            this.pictureBox1.SetImage(item => item.BackgroundImage, new Bitmap(DorlaTo.Common.Res.ImageResource.bookshelf_MicroCTeacher_vidomainbg));

            // Thumbnails whose path contains "http:" are downloaded; any failure falls back to a
            // local "thumbs" folder next to the current chapter file, named by the chapter UID
            // plus ".jpg".
            if (_cp.thumb.Contains("http:"))
            {
                try
                {
                    imagepath = _cp.thumb;
                    System.Net.HttpWebRequest webrequest = (HttpWebRequest)HttpWebRequest.Create(imagepath);
                    System.Net.HttpWebResponse webreponse = (HttpWebResponse)webrequest.GetResponse();
                    // The picture is copied so the response (and its pooled connection) can be released at once.
                    using (webreponse) _upvideo = new Bitmap(Bitmap.FromStream(webreponse.GetResponseStream()));
                }

                catch (Exception ex)
                {
                    // Cuts UserCurrentChapter at its last backslash, e.g. "D:\a\b\c.xml" gives
                    // "D:\a\b\thumbs\" followed by the UID and ".jpg"; a path with no backslash
                    // makes Substring throw.
                    imagepath = ((DorlaTo.Model.CommidityModel.BookModel)_bookId.ExcResourceModel).UserCurrentChapter.Substring(0, ((DorlaTo.Model.CommidityModel.BookModel)_bookId.ExcResourceModel).UserCurrentChapter.LastIndexOf("\\")) + "\\thumbs\\" + _cp.UID + ".jpg";
                    _upvideo = new Bitmap(imagepath);
                }
            }
            else
            {
                imagepath = ((DorlaTo.Model.CommidityModel.BookModel)_bookId.ExcResourceModel).UserCurrentChapter.Substring(0, ((DorlaTo.Model.CommidityModel.BookModel)_bookId.ExcResourceModel).UserCurrentChapter.LastIndexOf("\\")) + "\\thumbs\\" + _cp.thumb;
                _upvideo = new Bitmap(imagepath);
            }
            this.pboxVideo.Image = _upvideo;


            // Captures the thumbnail box as it is now drawn into a separate bitmap, which
            // SetClickVideo later shows as the hover image.
            _overvideo = new Bitmap(pboxVideo.Width, pboxVideo.Height);
            pboxVideo.DrawToBitmap(_overvideo, new Rectangle(0, 0, pboxVideo.Width, pboxVideo.Height));

        }

        /// <summary>
        /// Clears the images through the SetImage helper and drops the card's own bitmap references
        /// after disposal.
        /// </summary>
        private void DisposeImage()
        {

            this.pboxMark.SetImage(item => item.Image, null);
            this.pictureBox1.SetImage(item => item.BackgroundImage, null);
            this.pboxVideo.SetImage(t => t.Image, null);
            _overvideo = null;
            _upvideo = null;
        }

        /// <summary>
        /// Removes only the handlers attached to the background panel, plus the dispose and paint
        /// handlers; the label and thumbnail handlers set in the designer stay attached.
        /// </summary>
        private void UnRegisterEvents()
        {
            this.pictureBox1.Click -= this.pictureBox1_Click;
            this.pictureBox1.MouseEnter -= this.pictureBox1_MouseEnter;
            this.pictureBox1.MouseLeave -= this.pictureBox1_MouseLeave;
            this.Disposed -= this.UCCell_Disposed;
            pboxVideo.Paint -= pictureBox2_Paint;
        }
        /// <summary>
        /// Runs once when the control is disposed, releasing images and the chapter, book,
        /// configuration and bookmark references before detaching its handlers.
        /// </summary>
        void UCCell_Disposed(object sender, EventArgs e)
        {
            DisposeImage();
            this._cp = null;
            this._bookId = null;
            this._videplayconfig = null;
            dalmark = null;

            UnRegisterEvents();
        }
    }
}
