/*
 * Shows one shop commodity as a fixed-size tile with a cover, title, publisher line, "free" badge
 * and download button, and raises events when the cover or the button is clicked. The constructor
 * builds the child controls, gives the buttons images from a static cache shared by every tile,
 * wires handlers, then binds the data. FillUi takes the cover from a PNG in the local cache folder
 * if one exists; otherwise the PictureBox loads it from the server. When that load completes, the
 * image is downloaded again and written to the cache for later tiles. Layout depends on the style
 * and is reapplied on every SizeChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using DorlaTo.Common;
using DorlaTo.Common.Controls.CustomButton;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Res;
using DorlaTo.Model.NetworkModel;
using DorlaTo.Common.CharHelper;
using System.Drawing.Imaging;

namespace DorlaTo.Shop.Control
{
    public class BookItem : UserControl
    {
        /// <summary>
        /// The order matters: InitializeComponent must create the child controls before LoadImage
        /// and Registor touch them, and handlers are wired before _data and _style are assigned, so
        /// any SizeChanged in between lays out with the field defaults.
        /// </summary>
        public BookItem(ShopCommidityItemModel data, BookItemStyle style = BookItemStyle.BOOK)
        {
            InitializeComponent();
            if (!DesignMode)
            {
                // Skipped in design mode, so a designer preview shows the buttons without their
                // images.
                LoadImage();
            }
            _clientShopHelper = new ClientShopHelper();
            Registor();
            _data = data;
            _style = style;
            FillUi();
        }

        /// <summary>
        ///     用户点击立即下载时发生
        /// </summary>
        public event EventHandler<DownloadArg> DownloadClick;

        /// <summary>
        ///     点击设备调用此事件跳转页面
        /// </summary>
        public event EventHandler<NavBookPageEventArg> NavToBookEvent;

        private void Registor()
        {
            SizeChanged += BookItem_SizeChanged;
            coverPic.Click += coverPic_Click;
            downBtn.Click += downBtn_Click;
            coverPic.LoadCompleted += coverPic_LoadCompleted;
        }

        /// <summary>
        /// Mirrors Registor exactly; Dispose calls it so the tile no longer reacts to its
        /// children's events while they are torn down.
        /// </summary>
        private void UnRegistor()
        {
            SizeChanged -= BookItem_SizeChanged;
            coverPic.Click -= coverPic_Click;
            downBtn.Click -= downBtn_Click;
            coverPic.LoadCompleted -= coverPic_LoadCompleted;
        }

        private void LoadImage()
        {
            // The four states of each button get separate clones from GetImage, so no two states
            // share a Bitmap instance.
            downBtn.SetImage(t => t.DownImage, GetImage("shop_download_down", () => ImageResource.shop_download_down));
            downBtn.SetImage(t => t.NormalImage, GetImage("shop_download_up", () => ImageResource.shop_download_up));
            downBtn.SetImage(t => t.HoverImage, GetImage("shop_download_up", () => ImageResource.shop_download_up));
            downBtn.SetImage(t => t.SelectedImage, GetImage("shop_download_up", () => ImageResource.shop_download_up));

            freePic.SetImage(t => t.DownImage, GetImage("shop_free_up", () => ImageResource.shop_free_up));
            freePic.SetImage(t => t.NormalImage, GetImage("shop_free_up", () => ImageResource.shop_free_up));
            freePic.SetImage(t => t.HoverImage, GetImage("shop_free_up", () => ImageResource.shop_free_up));
            freePic.SetImage(t => t.SelectedImage, GetImage("shop_free_up", () => ImageResource.shop_free_up));
        }

        /// <summary>
        /// Keyed by name, the factory runs only on the first request for that name and its bitmap
        /// stays in the static cache for the process. Every caller gets a Clone, so controls never
        /// hold the cached instance. For example, the three "shop_download_up" states create one
        /// cache entry and receive three separate copies.
        /// </summary>
        private static Bitmap GetImage(string name, Func<Bitmap> func)
        {
            if (!_cachesImages.ContainsKey(name))
            {
                _cachesImages.Add(name, func.Invoke());
            }
            return _cachesImages[name].Clone() as Bitmap;
        }

        //解决BOOK，TASS，MBOOK 图片错误时出现的白屏问题
        public static Bitmap KiCopyEx(Image b)
        {
            // Copies the image by encoding it to JPEG bytes and decoding them into a new Bitmap,
            // so the result shares nothing with the resource object. Any exception, including a
            // null argument, yields null.
            try
            {
                var c = new Bitmap(b.Width, b.Height);
                return BytesToBitmap(ImageToBytes(b));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// GDI+ needs the stream behind new Bitmap(stream) to stay open while that bitmap is used,
        /// so the outer new Bitmap(Image) copies the pixels first and the stream can then be closed
        /// in finally. Null bytes and undecodable data both return null.
        /// </summary>
        public static Bitmap BytesToBitmap(Byte[] Bytes)
        {
            MemoryStream stream = null;
            try
            {
                stream = new MemoryStream(Bytes);
                return new Bitmap((Image)new Bitmap((Stream)stream));
            }
            catch (ArgumentNullException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// A null image returns null. Otherwise the image is encoded as JPEG in memory, the stream
        /// is rewound and its full length is read out. A length above int.MaxValue would make
        /// Convert.ToInt32 throw.
        /// </summary>
        public static byte[] ImageToBytes(Image Image)
        {
            if (Image == null)
            {
                return null;
            }
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                Image.Save(ms, ImageFormat.Jpeg);
                ms.Position = 0;
                data = new byte[ms.Length];
                ms.Read(data, 0, Convert.ToInt32(ms.Length));
                ms.Flush();
            }
            return data;
        }

        /// <summary>
        /// Clears every image slot that LoadImage and FillUi fill on the buttons and the cover.
        /// </summary>
        private void UnloadImage()
        {
            UnloadBottonExImage(downBtn);
            UnloadBottonExImage(freePic);
            coverPic.SetImage(t => t.Image, null);
        }

        private void UnloadBottonExImage(ButtonEx botton)
        {
            botton.SetImage(t => t.DownImage, null);
            botton.SetImage(t => t.NormalImage, null);
            botton.SetImage(t => t.HoverImage, null);
            botton.SetImage(t => t.SelectedImage, null);
        }

        /// <summary>
        /// The BOOK and MBOOK cases set identical geometry and differ only in the placeholder
        /// image. For BOOK, the 99x140 cover at (30,18) spans x 30..129 and y 18..158; the 103x145
        /// shadow at (28,16) spans x 28..131 and y 16..161, so it shows 2 px to the left, top and
        /// right and 3 px below. The title starts at y 160, just under the cover, and the publisher
        /// line at y 182.
        /// </summary>
        public void AdjustControls()
        {
            switch (_style)
            {
                    #region BOOK

                case BookItemStyle.BOOK:
                    coverPic.Size = new Size(99, 140);
                    coverPic.Location = new Point(30, 18);
                    freePic.Size = new Size(19, 52);
                    freePic.Location = new Point(128, 34);
                    downBtn.Size = new Size(101, 38);
                    downBtn.Location = new Point(29, 203);
                    titleLbl.Size = new Size(148, 23);
                    titleLbl.Location = new Point(30, 160);
                    publisherLbl.Location = new Point(30, 182);
                    shadowPic.Location = new Point(28, 16);
                    shadowPic.Size = new Size(103, 145);
                    try
                    {
                        var b = ImageResource.shop_Ebook;
                        // KiCopyEx returns null rather than throwing, so ErrorImage may become
                        // null. The empty catch only covers reading the resource itself.
                        coverPic.ErrorImage = KiCopyEx(b);
                    }
                    catch (Exception)
                    {
                    }
                    break;

                    #endregion

                    #region TASS

                // TASS hides the publisher line and moves the title down to y 169, and its shadow
                // sits one pixel further right and down than in BOOK. Nothing here makes the
                // publisher line visible again.
                case BookItemStyle.TASS:
                    coverPic.Size = new Size(99, 140);
                    coverPic.Location = new Point(30, 18);
                    freePic.Size = new Size(19, 52);
                    freePic.Location = new Point(128, 34);
                    downBtn.Size = new Size(101, 38);
                    downBtn.Location = new Point(29, 203);
                    titleLbl.Size = new Size(148, 23);
                    titleLbl.Location = new Point(30, 169);
                    publisherLbl.Visible = false;
                    shadowPic.Location = new Point(29, 17);
                    shadowPic.Size = new Size(103, 145);
                    try
                    {
                        var b = ImageResource.shop_Tass;
                        coverPic.ErrorImage = KiCopyEx(b);
                    }
                    catch (Exception)
                    {
                    }
                    break;

                    #endregion

                    #region MBOOK

                case BookItemStyle.MBOOK:
                    coverPic.Size = new Size(99, 140);
                    coverPic.Location = new Point(30, 18);
                    freePic.Size = new Size(19, 52);
                    freePic.Location = new Point(128, 34);
                    downBtn.Size = new Size(101, 38);
                    downBtn.Location = new Point(29, 203);
                    titleLbl.Size = new Size(148, 23);
                    titleLbl.Location = new Point(30, 160);
                    publisherLbl.Location = new Point(30, 182);
                    shadowPic.Location = new Point(28, 16);
                    shadowPic.Size = new Size(103, 145);
                    try
                    {
                        var b = ImageResource.shop_Mbook;
                        coverPic.ErrorImage = KiCopyEx(b);
                    }
                    catch (Exception)
                    {
                    }
                    break;

                    #endregion

                    #region VIDEO

                case BookItemStyle.VIDEO:
                    // Content type 198 gets the BOOK geometry with a publisher line; any other
                    // value gets the TASS geometry with the publisher line hidden. Every VIDEO
                    // tile gets the video placeholder either way.
                    if (Convert.ToInt32(_data.content_type) == 198)
                    {
                        coverPic.Size = new Size(99, 140);
                        coverPic.Location = new Point(30, 18);
                        freePic.Size = new Size(19, 52);
                        freePic.Location = new Point(128, 34);
                        downBtn.Size = new Size(101, 38);
                        downBtn.Location = new Point(29, 203);
                        titleLbl.Size = new Size(148, 23);
                        titleLbl.Location = new Point(30, 160);
                        publisherLbl.Location = new Point(30, 182);
                        shadowPic.Location = new Point(28, 16);
                        shadowPic.Size = new Size(103, 145);
                    }
                    else
                    {
                        coverPic.Size = new Size(99, 140);
                        coverPic.Location = new Point(30, 18);
                        freePic.Size = new Size(19, 52);
                        freePic.Location = new Point(128, 34);
                        downBtn.Size = new Size(101, 38);
                        downBtn.Location = new Point(29, 203);
                        titleLbl.Size = new Size(148, 23);
                        titleLbl.Location = new Point(30, 169);
                        publisherLbl.Visible = false;
                        shadowPic.Location = new Point(29, 17);
                        shadowPic.Size = new Size(103, 145);
                    }
                    try
                    {
                        var b = ImageResource.shop_Video;
                        coverPic.ErrorImage = KiCopyEx(b);
                    }
                    catch (Exception)
                    {
                    }
                    break;

                    #endregion
            }

        }

        /// <summary>
        ///     1.从本地磁盘搜索是否有缓存图像
        ///     2.如果有不用下载直接绑定显示
        ///     3.如果没有则执行下载操作，下载成功后保存到本地磁盘
        /// </summary>
        private void FillUi()
        {
            // The second argument is used when no "host" setting is configured; the value is
            // expected to end with a slash because it is joined directly before "shop/".
            var host = ConfigAppSettingsHelper.GetStringValue("host", "http://v3.bookstore.example/");

            // The badge stays visible only when sale_type is exactly 1.
            if (_data.sale_type != 1)
            {
                freePic.Visible = false;
            }
            titleLbl.Text = _data.com_name;
            publisherLbl.Text = _data.publisher;

            // The cache file name is CachePath followed directly by com_id and ".png", and the
            // same name is checked again in coverPic_LoadCompleted.
            if (!File.Exists((_clientShopHelper.CachePath + _data.com_id + ".png")))
            {
                coverPic.ImageLocation = string.Format("{0}shop/picget.anys?id={1}", host, _data.com_id);
            }
            else
            {
                // Image.FromFile keeps the cache file open for as long as this image is alive.
                coverPic.Image = System.Drawing.Image.FromFile(_clientShopHelper.CachePath + _data.com_id + ".png");
            }

            switch (_style)
            {
                case BookItemStyle.BOOK:
                    shadowPic.Image = GetImage("shop_cover_shadow_book", () => ImageResource.shop_cover_shadow_book);
                    break;
                case BookItemStyle.TASS:
                    shadowPic.Image = GetImage("shop_cover_shadow_tass", () => ImageResource.shop_cover_shadow_tass);
                    break;
                case BookItemStyle.MBOOK:
                    // MBOOK reuses the book shadow, so both styles share one cache entry.
                    shadowPic.Image = GetImage("shop_cover_shadow_book", () => ImageResource.shop_cover_shadow_book);
                    break;
                case BookItemStyle.VIDEO:
                    shadowPic.Image = GetImage("shop_cover_shadow_video", () => ImageResource.shop_cover_shadow_video);
                    break;
            }
        }

        #region  图片保存本地，保存到本地缓存

        /// <summary>
        /// This handler does not look at e.Error. It only checks whether the cache file already
        /// exists and, if not, tries to save the cover. All exceptions are swallowed, so a failed
        /// save only means the next tile downloads the cover again.
        /// </summary>
        private void coverPic_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                if (!File.Exists((_clientShopHelper.CachePath + _data.com_id + ".png")))
                {
                    SaveImageToLocal();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fetches the cover URL a second time with a blocking request rather than reusing
        /// coverPic.Image. The whole response is buffered in memory, then rewound so FromStream
        /// decodes from the first byte.
        /// </summary>
        private void SaveImageToLocal()
        {
            try
            {
                var host = ConfigAppSettingsHelper.GetStringValue("host", "http://v3.bookstore.example/");
                var ms = new MemoryStream();
                var webReq = System.Net.WebRequest.Create(string.Format("{0}shop/picget.anys?id={1}", host, _data.com_id));
                var webRes = webReq.GetResponse();
                System.IO.Stream resStream = webRes.GetResponseStream();
                resStream.CopyTo(ms);
                // An unclosed response keeps its connection (Mono allows two per server, then every request waits).
                webRes.Close();
                ms.Seek(0, SeekOrigin.Begin);
                var bmp = FromStream(ms);
                if (bmp == null)
                {
                    // An empty response yields no bitmap, so nothing is written to the cache.
                    return;
                }
                _clientShopHelper.SavelocalCache(bmp, _data.com_id);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>     
        /// 将图片转为BITMAP     
        /// </summary>     
        public Bitmap FromStream(Stream stream)
        {
            // A null or zero-length stream returns null. Otherwise the image is decoded and drawn
            // at its full size onto a new Bitmap, so the result no longer depends on the stream,
            // and the decoded image is released.
            if (stream == null || stream.Length == 0)
            {
                return null;
            }
            Image img = Image.FromStream(stream);
            Bitmap bmp = new Bitmap(img.Width, img.Height);
            Graphics draw = Graphics.FromImage(bmp);
            Rectangle rect = new Rectangle(0, 0, img.Width, img.Height);
            draw.DrawImage(img, rect, rect, GraphicsUnit.Pixel);
            img.Dispose();
            return bmp;
        }

        #endregion

        /// <summary>
        /// The argument carries only com_id; with no subscribers the click does nothing.
        /// </summary>
        private void OnDownloadClick()
        {
            if (DownloadClick != null)
            {
                DownloadClick.Invoke(this, new DownloadArg(_data.com_id));
            }
        }

        /// <summary>
        /// Virtual, so a derived tile can replace or extend how navigation to the book is raised.
        /// </summary>
        protected virtual void OnNavToBookEvent()
        {
            if (NavToBookEvent != null)
            {
                NavToBookEvent.Invoke(this, new NavBookPageEventArg(_data.com_id));
            }
        }

        private void BookItem_SizeChanged(object sender, EventArgs e)
        {
            AdjustControls();
        }

        private void coverPic_Click(object sender, EventArgs e)
        {
            OnNavToBookEvent();
        }

        private void downBtn_Click(object sender, EventArgs e)
        {
            // The subscribers run synchronously inside OnDownloadClick, so the span between the
            // two counters covers all of their work.
            DebugHelper.PerformanceCounter("性能测试-点击'立即下载'按钮开始");
            OnDownloadClick();
            DebugHelper.PerformanceCounter("性能测试-点击'立即下载'按钮结束");
        }

        private void BookItem_Load(object sender, EventArgs e)
        {
            // This overrides the black font colours set in InitializeComponent, for every button
            // state.
            downBtn.ForeColor = Color.White;
            downBtn.SelectedFontColor = Color.White;
            downBtn.NormalFontColor = Color.White;
            downBtn.DownFontColor = Color.White;
            downBtn.HoverFontColor = Color.White;
            // Mono stacks a tile shown with an empty (zero-width) publisher line with the cover
            // under its shadow; showing the cover again puts it back on top, as the designer orders it.
            coverPic.Visible = false;
            coverPic.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are detached and images cleared before base.Dispose disposes the child
            // controls; these two calls run whether or not disposing is true.
            UnRegistor();
            UnloadImage();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Controls added earlier sit higher in the z-order, so coverPic, added first, is drawn
        /// above shadowPic, added fifth. The positions set here are replaced by AdjustControls once
        /// the tile is resized.
        /// </summary>
        private void InitializeComponent()
        {
            titleLbl = new System.Windows.Forms.Label();
            publisherLbl = new System.Windows.Forms.Label();
            shadowPic = new System.Windows.Forms.PictureBox();
            coverPic = new System.Windows.Forms.PictureBox();
            downBtn = new DorlaTo.Common.Controls.CustomButton.ButtonEx();
            freePic = new DorlaTo.Common.Controls.CustomButton.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(shadowPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(coverPic)).BeginInit();
            base.SuspendLayout();
            // 
            // titleLbl
            // 
            titleLbl.AutoEllipsis = true;
            titleLbl.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            titleLbl.ForeColor = System.Drawing.Color.FromArgb(0, 153, 204);
            titleLbl.Location = new System.Drawing.Point(29, 160);
            titleLbl.Name = "titleLbl";
            titleLbl.Size = new System.Drawing.Size(148, 22);
            titleLbl.TabIndex = 2;
            // 
            // publisherLbl
            // 
            publisherLbl.AutoSize = true;
            publisherLbl.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            publisherLbl.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            publisherLbl.Location = new System.Drawing.Point(29, 182);
            publisherLbl.Name = "publisherLbl";
            publisherLbl.Size = new System.Drawing.Size(0, 19);
            publisherLbl.TabIndex = 3;
            // 
            // shadowPic
            // 
            shadowPic.Location = new System.Drawing.Point(29, 18);
            shadowPic.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            shadowPic.Name = "shadowPic";
            shadowPic.Size = new System.Drawing.Size(103, 145);
            shadowPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            shadowPic.TabIndex = 7;
            shadowPic.TabStop = false;
            // 
            // coverPic
            // 
            coverPic.BackColor = System.Drawing.Color.Transparent;
            coverPic.ForeColor = System.Drawing.Color.Black;
            coverPic.Location = new System.Drawing.Point(29, 18);
            coverPic.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            coverPic.Name = "coverPic";
            coverPic.Size = new System.Drawing.Size(99, 140);
            coverPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            coverPic.TabIndex = 5;
            coverPic.TabStop = false;
            // 
            // downBtn
            // 
            downBtn.DownBackColor = System.Drawing.Color.White;
            downBtn.DownFontColor = System.Drawing.Color.Black;
            downBtn.DownImage = null;
            downBtn.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            downBtn.FlatAppearance.BorderSize = 0;
            downBtn.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            downBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            downBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            downBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            downBtn.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            downBtn.ForeColor = System.Drawing.Color.Black;
            downBtn.HandleEvent = true;
            downBtn.HoverFontColor = System.Drawing.Color.Black;
            downBtn.HoverImage = null;
            downBtn.IsDefault1 = false;
            downBtn.Location = new System.Drawing.Point(29, 202);
            downBtn.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            downBtn.Mode = false;
            downBtn.Name = "downBtn";
            downBtn.NormalBackColor = System.Drawing.Color.White;
            downBtn.NormalFontColor = System.Drawing.Color.Black;
            downBtn.NormalImage = null;
            downBtn.Selected = false;
            downBtn.SelectedFontColor = System.Drawing.Color.Black;
            downBtn.SelectedImage = null;
            downBtn.Size = new System.Drawing.Size(101, 38);
            downBtn.TabIndex = 1;
            downBtn.Text = "立即下载";
            downBtn.UseVisualStyleBackColor = true;
            // 
            // freePic
            // 
            freePic.BackColor = System.Drawing.Color.Transparent;
            freePic.DownBackColor = System.Drawing.Color.White;
            freePic.DownFontColor = System.Drawing.Color.Black;
            freePic.DownImage = null;
            freePic.FlatAppearance.BorderSize = 0;
            freePic.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            freePic.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            freePic.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            freePic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            freePic.ForeColor = System.Drawing.Color.Black;
            freePic.HandleEvent = true;
            freePic.HoverFontColor = System.Drawing.Color.Black;
            freePic.HoverImage = null;
            freePic.IsDefault1 = false;
            freePic.Location = new System.Drawing.Point(129, 34);
            freePic.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            freePic.Mode = false;
            freePic.Name = "freePic";
            freePic.NormalBackColor = System.Drawing.Color.White;
            freePic.NormalFontColor = System.Drawing.Color.Black;
            freePic.NormalImage = null;
            freePic.Selected = false;
            freePic.SelectedFontColor = System.Drawing.Color.Black;
            freePic.SelectedImage = null;
            freePic.Size = new System.Drawing.Size(19, 52);
            freePic.TabIndex = 6;
            freePic.UseVisualStyleBackColor = false;
            // 
            // BookItem
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Transparent;
            base.Controls.Add(coverPic);
            base.Controls.Add(publisherLbl);
            base.Controls.Add(downBtn);
            base.Controls.Add(freePic);
            base.Controls.Add(shadowPic);
            base.Controls.Add(titleLbl);
            Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            base.Name = "BookItem";
            base.Size = new System.Drawing.Size(179, 259);
            base.Load += BookItem_Load;
            ((System.ComponentModel.ISupportInitialize)(shadowPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(coverPic)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Static and never evicted, shared by every BookItem; it is read and filled only through
        /// GetImage.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> _cachesImages = new Dictionary<string, Bitmap>();
        /// <summary>
        /// Starts as an empty model, so _data is not null before the constructor assigns the real
        /// item.
        /// </summary>
        private ShopCommidityItemModel _data = new ShopCommidityItemModel();
        private BookItemStyle _style;
        private ClientShopHelper _clientShopHelper;
        private static readonly string _tmpFileName = Path.GetTempFileName();
        private IContainer components;
        private ButtonEx downBtn;
        private Label titleLbl;
        private Label publisherLbl;
        private PictureBox coverPic;
        private ButtonEx freePic;
        private PictureBox shadowPic;
        #endregion
    }

    public class DownloadArg : EventArgs
    {
        /// <summary>
        /// Holds the com_id of the tile whose download button was clicked.
        /// </summary>
        public string CommidityId
        {
            get { return _comId; }
        }

        private string _comId = string.Empty;

        /// <summary>
        /// Stores the given id as passed, so a null argument replaces the empty-string default.
        /// </summary>
        public DownloadArg(string comId)
        {
            _comId = comId;
        }
    }
}
