/*
 * Implements a pager: previous and first-page buttons on the left, last and next-page buttons on
 * the right, and a panel between them holding numbered page buttons and "..." labels. Setting
 * Total or DisplayCount rebuilds the number row, while setting CurrentIndex refreshes the four
 * navigation buttons, rebuilds the window of page numbers around the new page and recomputes the
 * control's width. Paint and SizeChanged both run AdjustButtons, which positions every child using
 * the same DisplayCount / 2 + 1 thresholds that CtrlResize and PageIndexChanged use, so the three
 * must change together. Clicks only raise PageChanged with the requested page; the shown page
 * moves only when CurrentIndex is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Controls.CustomButton;
using DorlaTo.Common.Res;
namespace DorlaTo.Shop.Control
{
    /// <summary>
    /// 翻页控件
    /// </summary>
    public partial class TurnPage : UserControl
    {
        /// <summary>
        /// 翻页发生变化
        /// </summary>
        public event EventHandler<PageChangedArg> PageChanged;

        /// <summary>
        /// 总计页数
        /// </summary>
        public int Total
        {
            // Values below 1, or equal to the current total, are ignored, so setting the same
            // total twice does not reset the position.
            set
            {
                if (value < 1) return;
                if (_total == value) return;
                _total = value;
                // A new total always restarts at page 1, so the navigation state, the number row
                // and the width are all rebuilt for page 1.
                _currentIndex = 1;
                this.ResetButtons();
                this.InitalPageBottons();
                this.CtrlResize();
            }
            get
            {
                return _total;
            }
        }
        /// <summary>
        /// 当前位置
        /// </summary>
        public int CurrentIndex
        {
            // Only the setter moves the displayed page; the click handlers never change
            // _currentIndex themselves.
            set
            {
                // Any value outside 1.._total is ignored silently, e.g. with Total 10, setting 0
                // or 11 leaves the page unchanged.
                if (value < 1 || value > _total || _currentIndex > _total) return;
                // The old page's button must be deselected first: when Total <= DisplayCount,
                // PageIndexChanged reuses the existing buttons and only selects the new one, so
                // without this two pages would show as selected.
                this.SelectedButton(this._currentIndex, false);
                _currentIndex = value;
                this.ResetButtons();
                // Order matters: _currentIndex must hold the new page before PageIndexChanged
                // rebuilds the window and CtrlResize picks the width case from it.
                this.PageIndexChanged();
                this.CtrlResize();
            }
            get
            {
                return _currentIndex;
            }
        }
        /// <summary>
        /// 显示标签个数
        /// </summary>
        public int DisplayCount
        {
            // Values below 1 or equal to the current count are ignored; otherwise the number row
            // is rebuilt from page 1 and the width recomputed.
            set
            {
                if (value < 1) return;
                if (_displaycount == value) return;
                _displaycount = value;
                this.InitalPageBottons();
                this.CtrlResize();
            }
            get
            {
                return _displaycount;
            }
        }

        private Image _leftbgImg;
        private Image _centerbgImg;
        private Image _rightbgImg;
        /// <summary>
        /// Defaults describe a single page with a window of five numbered buttons.
        /// </summary>
        private int _total = 1;
        private int _currentIndex = 1;
        private int _displaycount = 5;

        /// <summary>
        /// InitializeComponent must run first because Registor, LoadImage and InitalPageBottons all
        /// touch the designer-created buttons and panel.
        /// </summary>
        public TurnPage()
        {
            InitializeComponent();
            this.Registor();
            // Applies the page-1 look: first and previous disabled, last and next enabled with
            // their click handlers attached.
            this.LoadImage();
            this.InitalPageBottons();
        }

        #region 注册/取消注册
        /// <summary>
        /// Both events end in AdjustButtons, which lays out all children whenever the control
        /// repaints or changes size.
        /// </summary>
        private void Registor()
        {
            this.Paint += TurnPage_Paint;
            this.SizeChanged += TurnPage_SizeChanged;
        }

        /// <summary>
        /// Detaches the two handlers that Registor attaches.
        /// </summary>
        private void UnRegistor()
        {
            this.Paint -= TurnPage_Paint;
            this.SizeChanged -= TurnPage_SizeChanged;
        }
        #endregion

        #region 加载释放资源
        private void LoadImage()
        {
            this.EnabelFirstPageBtn(false);
            this.EnabelPrePageBtn(false);
            this.EnabelLastPageBtn(true);
            this.EnabelNextPageBtn(true);
        }

        /// <summary>
        /// Disposes the background images, clears the images on the four navigation buttons before
        /// disposing them, then disposes every child of the page panel.
        /// </summary>
        private void UnloadImage()
        {
            _leftbgImg?.Dispose();
            _centerbgImg?.Dispose();
            _rightbgImg?.Dispose();

            this.SetButtonExImage(prepageBtn, null);
            this.SetButtonExImage(nextpageBtn, null);
            this.SetButtonExImage(firstpageBtn, null);
            this.SetButtonExImage(lastpageBtn, null);

            this.prepageBtn.Dispose();
            this.nextpageBtn.Dispose();
            this.firstpageBtn.Dispose();
            this.lastpageBtn.Dispose();

            _leftbgImg = null;
            _centerbgImg = null;
            _rightbgImg = null;

            this.DisposePageButtons();

        }
        #endregion
        #region 启用或者禁用按钮
        /// <summary>
        /// Enabled: four state images plus a click handler; disabled: one disabled image for every
        /// state and no click handler, so a disabled button cannot raise PageChanged.
        /// </summary>
        private void EnabelLastPageBtn(bool enabel = true)
        {
            if (enabel)
            {
                this.lastpageBtn.SetImage(t => t.NormalImage, ImageResource.shop_last_over);
                this.lastpageBtn.SetImage(t => t.DownImage, ImageResource.shop_last_down);
                this.lastpageBtn.SetImage(t => t.SelectedImage, ImageResource.shop_last_over);
                this.lastpageBtn.SetImage(t => t.HoverImage, ImageResource.shop_last_over);
                // Removing before adding keeps exactly one handler attached no matter how often
                // ResetButtons enables the button again.
                this.lastpageBtn.Click -= lastpageBtn_Click;
                this.lastpageBtn.Click += lastpageBtn_Click;
            }
            else
            {
                // SetButtonExImage also makes every font color white, so the disabled button's
                // text looks the same in all states.
                this.SetButtonExImage(lastpageBtn, ImageResource.shop_last_disable);
                this.lastpageBtn.Click -= lastpageBtn_Click;

            }
            this.lastpageBtn.SelectedFontColor = Color.FromArgb(255, 255, 255);
            if (enabel)
            {
                // Only an enabled button turns orange on hover; a disabled one keeps white text on
                // hover.
                this.lastpageBtn.HoverFontColor = Color.FromArgb(255, 136, 0);
            }
            else
            {
                this.lastpageBtn.HoverFontColor = Color.FromArgb(255, 255, 255);
            }
            lastpageBtn.DownFontColor = Color.FromArgb(255, 255, 255);
            nextpageBtn.NormalFontColor = Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// Same enable/disable pattern as EnabelLastPageBtn, using the home-page images and
        /// firstpageBtn_Click.
        /// </summary>
        private void EnabelFirstPageBtn(bool enabel = true)
        {
            if (enabel)
            {
                this.firstpageBtn.SetImage(t => t.NormalImage, ImageResource.shop_homepage_up);
                this.firstpageBtn.SetImage(t => t.DownImage, ImageResource.shop_homepage_down);
                this.firstpageBtn.SetImage(t => t.SelectedImage, ImageResource.shop_homepage_up);
                this.firstpageBtn.SetImage(t => t.HoverImage, ImageResource.shop_homepage_up);
                this.firstpageBtn.Click -= firstpageBtn_Click;
                this.firstpageBtn.Click += firstpageBtn_Click;
            }
            else
            {
                this.SetButtonExImage(firstpageBtn, ImageResource.shop_homepage_disable);
                this.firstpageBtn.Click -= firstpageBtn_Click;
            }
            this.firstpageBtn.SelectedFontColor = Color.FromArgb(255, 255, 255);
            if (enabel)
            {
                this.firstpageBtn.HoverFontColor = Color.FromArgb(255, 136, 0);
            }
            else
            {
                this.firstpageBtn.HoverFontColor = Color.FromArgb(255, 255, 255);
            }
            firstpageBtn.DownFontColor = Color.FromArgb(255, 255, 255);
            nextpageBtn.NormalFontColor = Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// Same pattern for the previous-page button; unlike first and last it has a separate hover
        /// image.
        /// </summary>
        private void EnabelPrePageBtn(bool enabel = true)
        {
            if (enabel)
            {
                this.prepageBtn.SetImage(t => t.NormalImage, ImageResource.shop_onepage_up);
                this.prepageBtn.SetImage(t => t.DownImage, ImageResource.shop_onepage_down);
                this.prepageBtn.SetImage(t => t.SelectedImage, ImageResource.shop_onepage_up);
                this.prepageBtn.SetImage(t => t.HoverImage, ImageResource.shop_onepage_over);
                this.prepageBtn.Click -= prepageBtn_Click;
                this.prepageBtn.Click += prepageBtn_Click;
            }
            else
            {
                this.SetButtonExImage(prepageBtn, ImageResource.shop_onepage_disable);
                this.prepageBtn.Click -= prepageBtn_Click;
            }
            this.prepageBtn.SelectedFontColor = Color.FromArgb(255, 255, 255);
            if (enabel)
            {
                this.prepageBtn.HoverFontColor = Color.FromArgb(255, 136, 0);
            }
            else
            {
                this.prepageBtn.HoverFontColor = Color.FromArgb(255, 255, 255);
            }
            prepageBtn.DownFontColor = Color.FromArgb(255, 255, 255);
            nextpageBtn.NormalFontColor = Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// Same pattern for the next-page button with its own up, down and over images.
        /// </summary>
        private void EnabelNextPageBtn(bool enabel = true)
        {
            if (enabel)
            {
                this.nextpageBtn.SetImage(t => t.NormalImage, ImageResource.shop_next_up);
                this.nextpageBtn.SetImage(t => t.DownImage, ImageResource.shop_next_down);
                this.nextpageBtn.SetImage(t => t.SelectedImage, ImageResource.shop_next_up);
                this.nextpageBtn.SetImage(t => t.HoverImage, ImageResource.shop_next_over);
                this.nextpageBtn.Click -= nextpageBtn_Click;
                this.nextpageBtn.Click += nextpageBtn_Click;
            }
            else
            {
                this.SetButtonExImage(nextpageBtn, ImageResource.shop_next_disable);
                this.nextpageBtn.Click -= nextpageBtn_Click;
            }
            this.nextpageBtn.SelectedFontColor = Color.FromArgb(255, 255, 255);
            if (enabel)
            {
                this.nextpageBtn.HoverFontColor = Color.FromArgb(255, 136, 0);
            }
            else
            {
                this.nextpageBtn.HoverFontColor = Color.FromArgb(255, 255, 255);
            }
            nextpageBtn.DownFontColor = Color.FromArgb(255, 255, 255);
            nextpageBtn.NormalFontColor = Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// Gives one image to all four visual states and white text in all four, used for disabled
        /// buttons and, with null, to drop the images.
        /// </summary>
        private void SetButtonExImage(ButtonEx button, Image img)
        {
            button.NormalImage = img;
            button.SelectedImage = img;
            button.HoverImage = img;
            button.DownImage = img;
            button.SelectedFontColor = Color.FromArgb(255, 255, 255);
            button.HoverFontColor = Color.FromArgb(255, 255, 255);
            button.DownFontColor = Color.FromArgb(255, 255, 255);
            button.NormalFontColor = Color.FromArgb(255, 255, 255);
        }
        #endregion

        #region 方法
        /// <summary>
        /// Lets MyRefresh re-invoke itself on the UI thread.
        /// </summary>
        private delegate void MyRefreshDelegate();

        /// <summary>
        /// Picks a width from three layouts: all pages fit, a middle window with "..." on both
        /// sides, or a window at one end with a single "...".
        /// </summary>
        private void CtrlResize()
        {
            if (_total <= _displaycount)
            {
                // Example: Total 3 gives 282 + 84 + 18 = 384, leaving a 104-pixel panel after
                // AdjustButtons, enough for three 28-pixel buttons at x 0, 37 and 74.
                this.Width = 282 + 28 * _total + 9 * (_total - 1);
            }
            else if ((_total > _displaycount) && (_currentIndex > (_displaycount / 2 + 1)) && (_currentIndex <= (_total - (_displaycount / 2 + 1))))
            {
                // Both "..." labels are shown; with DisplayCount 5 the width is 316 + 140 + 54 =
                // 510 and the panel becomes 230 wide, fitting the trailing label at x 211.
                this.Width = 316 + 28 * _displaycount + 54;
            }
            else if ((_total > _displaycount))
            {
                if (_currentIndex <= (_displaycount / 2 + 1) || _currentIndex > (_total - (_displaycount / 2 + 1)))
                {
                    // One "..." label only; with DisplayCount 5 the width is 299 + 140 + 45 = 484,
                    // leaving a 204-pixel panel.
                    this.Width = 299 + 28 * _displaycount + 45;
                }
            }
            // Changing Width already raises SizeChanged; the forced repaint also runs
            // AdjustButtons through Paint once the new page buttons exist.
            MyRefresh();
        }

        /// <summary>
        /// Refresh repaints synchronously, so Paint and therefore AdjustButtons run before this
        /// returns.
        /// </summary>
        private void MyRefresh()
        {
            // When called off the UI thread it re-enters itself through Invoke, blocking until the
            // UI thread has repainted.
            if (this.InvokeRequired)
            {
                MyRefreshDelegate del = new MyRefreshDelegate(MyRefresh);
                this.Invoke(del);
                return;
            }
            this.Refresh();
        }

        /// <summary>
        /// Lays out all children from the current Width: navigation buttons pinned to the edges,
        /// the panel stretched between them, and page buttons and labels placed inside the panel
        /// according to which "..." labels exist.
        /// </summary>
        private void AdjustButtons()
        {
            this.prepageBtn.Size = new Size(62, 30);
            // These sizes override the designer's 42-pixel first and last buttons; the panel
            // position below depends on firstpageBtn being 56 wide.
            this.firstpageBtn.Size = new Size(56, 30);
            this.lastpageBtn.Size = new Size(56, 30);
            this.nextpageBtn.Size = new Size(62, 30);

            this.prepageBtn.Location = new Point(4, 2);
            this.firstpageBtn.Location = new Point(75, 2);
            // Next and last are positioned from the right edge so they follow the width chosen by
            // CtrlResize; e.g. Width 510 puts next at 444 and last at 379.
            this.nextpageBtn.Location = new Point(this.Width - 4 - this.nextpageBtn.Width, 2);
            this.lastpageBtn.Location = new Point(this.Width - 4 - this.nextpageBtn.Width - 9 - this.lastpageBtn.Width, 2);

            // 75 + 56 + 9 = 140: the panel starts 9 pixels after the first-page button.
            this.panel.Location = new Point(this.firstpageBtn.Location.X + this.firstpageBtn.Width + 9, 0);
            // Fills the gap between the two button groups, keeping 9 pixels on each side; e.g.
            // with last at 379: 379 - 9 - 131 - 9 = 230.
            this.panel.Size = new Size(this.lastpageBtn.Location.X - 9 - this.firstpageBtn.Right - 9, 32);

            // temp is a deferred query over panel.Controls, so it is filtered again later to find
            // the labels.
            IEnumerable<System.Windows.Forms.Control> temp = this.panel.Controls.Cast<System.Windows.Forms.Control>();
            List<System.Windows.Forms.Control> pagebuttons = temp.Where(item => item is ButtonEx).ToList();

            // Without labels each button sits at (i - 1) * 37, i.e. 0, 37, 74, ...
            if (_total <= _displaycount)
            {
                for (int i = 1; i <= pagebuttons.Count; i++)
                {
                    System.Windows.Forms.Control button = pagebuttons[i - 1] as ButtonEx;
                    button.Size = new Size(28, 30);
                    button.Location = new Point((i - 1) * 28 + (i - 1) * 9, 2);

                }
            }
            else if ((_total > _displaycount) && (_currentIndex > (_displaycount / 2 + 1)) && (_currentIndex <= (_total - (_displaycount / 2 + 1))))
            {
                for (int i = 1; i <= pagebuttons.Count; i++)
                {
                    System.Windows.Forms.Control button = pagebuttons[i - 1] as ButtonEx;
                    button.Size = new Size(28, 30);
                    // A leading "..." occupies the first 17 pixels, so buttons shift right: i = 1
                    // gives 17 + 0 + 9 = 26, i = 2 gives 63.
                    button.Location = new Point(17 + (i - 1) * 28 + i * 9, 2);
                }

            }
            else if ((_total > _displaycount))
            {
                if (_currentIndex <= (_displaycount / 2 + 1) || _currentIndex > (_total - (_displaycount / 2 + 1)))
                {
                    // A window at the start has its "..." after the buttons, so buttons start at
                    // 0; a window at the end has it before them and uses the shifted positions.
                    if (_currentIndex <= (_total - (_displaycount / 2 + 1)))
                    {
                        for (int i = 1; i <= pagebuttons.Count; i++)
                        {
                            System.Windows.Forms.Control button = pagebuttons[i - 1] as ButtonEx;
                            button.Size = new Size(28, 30);
                            button.Location = new Point((i - 1) * 28 + (i - 1) * 9, 2);

                        }
                    }
                    else if (_currentIndex > (_total - (_displaycount / 2 + 1)))
                    {
                        for (int i = 1; i <= pagebuttons.Count; i++)
                        {
                            System.Windows.Forms.Control button = pagebuttons[i - 1] as ButtonEx;
                            button.Size = new Size(28, 30);
                            button.Location = new Point(17 + (i - 1) * 28 + i * 9, 2);
                        }
                    }
                }
            }

            // Labels are placed by their order in panel.Controls, which PageIndexChanged sets by
            // adding the leading label before and the trailing one after the buttons.
            pagebuttons = temp.Where(item => item is Label).ToList();

            // Middle window: the first label is the leading "..." at x 0 and the second sits after
            // all buttons.
            if ((_total > _displaycount) && (_currentIndex > (_displaycount / 2 + 1)) && (_currentIndex <= (_total - (_displaycount / 2 + 1))))
            {
                for (int i = 1; i <= pagebuttons.Count; i++)
                {
                    if (i == 1)
                    {
                        Label button = pagebuttons[i - 1] as Label;
                        button.Size = new Size(17, 17);
                        button.Location = new Point(0, 9);
                    }
                    else
                    {
                        Label button = pagebuttons[i - 1] as Label;
                        button.Size = new Size(17, 17);
                        // With DisplayCount 5: 17 + 140 + 54 = 211, just past the last button's
                        // right edge at 17 + 4 * 28 + 5 * 9 + 28 = 202.
                        button.Location = new Point(17 + _displaycount * 28 + (_displaycount + 1) * 9, 9);
                    }

                }
            }
            else if ((_total > _displaycount))
            {
                // At either end only one label exists, so only pagebuttons[0] is placed; the Count
                // checks skip this when no label is present.
                if (_currentIndex <= (_displaycount / 2 + 1) || _currentIndex > (_total - (_displaycount / 2 + 1)))
                {
                    if (_currentIndex <= (_total - (_displaycount / 2 + 1)) &&
                        pagebuttons.Count > 0)
                    {
                        Label button = pagebuttons[0] as Label;
                        button.Size = new Size(17, 17);
                        // After the buttons: with DisplayCount 5 this is 5 * 37 = 185.
                        button.Location = new Point(_displaycount * 28 + _displaycount * 9, 9);
                    }
                    else if (_currentIndex > (_total - (_displaycount / 2 + 1)) &&
                        pagebuttons.Count > 0)
                    {
                        Label button = pagebuttons[0] as Label;
                        button.Size = new Size(17, 17);
                        button.Location = new Point(0, 9);
                    }
                }
            }
        }

        /// <summary>
        /// 重置按钮状态
        /// </summary>
        private void ResetButtons()
        {
            // Total 1 disables all four; page 1 disables first and previous; the last page
            // disables next and last; any other page enables all four.
            if (_total == 1)
            {
                this.EnabelFirstPageBtn(false);
                this.EnabelPrePageBtn(false);
                this.EnabelLastPageBtn(false);
                this.EnabelNextPageBtn(false);
            }
            else if (_total != 1 && _currentIndex == 1)
            {
                this.EnabelFirstPageBtn(false);
                this.EnabelPrePageBtn(false);
                this.EnabelLastPageBtn(true);
                this.EnabelNextPageBtn(true);
            }
            else if (_total != 1 && _currentIndex == _total)
            {

                this.EnabelFirstPageBtn(true);
                this.EnabelPrePageBtn(true);
                this.EnabelLastPageBtn(false);
                this.EnabelNextPageBtn(false);
            }
            else if ((_total != 1) && (_currentIndex != _total) && (_currentIndex != 1))
            {
                this.EnabelFirstPageBtn(true);
                this.EnabelPrePageBtn(true);
                this.EnabelLastPageBtn(true);
                this.EnabelNextPageBtn(true);
            }

        }

        /// <summary>
        /// 创建一个标签按钮
        /// </summary>
        private ButtonEx CreatePageButton(int pageindex)
        {
            // Each numbered button shows its page number as Text, which GetButton and
            // pagebutton_MouseClick later parse and compare; AdjustButtons resizes it to 28 x 30.
            ButtonEx pbutton = new ButtonEx()
            {
                Size = new Size(32, 32),
                NormalImage = null,
                BackColor = Color.Transparent,
                SelectedImage = ImageResource.shop_page_select,
                DownImage = ImageResource.shop_page_down,
                HoverImage = ImageResource.shop_page_over,
                Text = pageindex.ToString(),
                Font = new Font("微软雅黑", 10.5f, FontStyle.Regular, GraphicsUnit.Pixel),
                NormalFontColor = Color.FromArgb(119, 119, 119),
                SelectedFontColor = Color.FromArgb(255, 255, 255),
                DownFontColor = Color.FromArgb(255, 255, 255),
                HoverFontColor = Color.FromArgb(119, 119, 119)
            };
            // The page change is raised on mouse press, not on Click; DisposePageButtons detaches
            // this same handler.
            pbutton.MouseDown += new MouseEventHandler(pagebutton_MouseClick);
            return pbutton;
        }

        /// <summary>
        /// 选中一个按钮
        /// </summary>
        /// <param name="pageindex">标签页数</param>
        /// <param name="select">-ture-选中，false-取消选择</param>
        private void SelectedButton(int pageindex, bool select = true)
        {
            // Does nothing when the page is not in the current window, e.g. deselecting a page
            // that has scrolled out.
            ButtonEx pbutton = this.GetButton(pageindex);
            if (pbutton != null)
            {
                pbutton.Selected = select;
            }
        }

        /// <summary>
        /// Finds a page button by matching its Text to the page number; labels are excluded first
        /// so "..." never matches.
        /// </summary>
        private ButtonEx GetButton(int pageindex)
        {
            IEnumerable<System.Windows.Forms.Control> temp = this.panel.Controls.Cast<System.Windows.Forms.Control>();
            List<System.Windows.Forms.Control> pagebuttons = temp.Where(item => item is ButtonEx).ToList();
            if (pagebuttons == null)
            {
                return null;
            }
            if (pagebuttons.Count == 0)
            {
                return null;
            }

            var selectbuttons = from itme in pagebuttons
                                where itme.Text == pageindex.ToString()
                                select itme;

            if (selectbuttons == null)
            {
                return null;
            }

            if (selectbuttons.Count() == 0)
            {
                return null;
            }
            // The first match is returned; numbers in one window are distinct, so at most one
            // button matches.
            System.Windows.Forms.Control selectbutton = selectbuttons.ToList()[0];
            if (selectbutton == null)
            {
                return null;
            }
            var pageselecbutton = selectbutton as ButtonEx;
            return pageselecbutton;
        }

        /// <summary>
        /// 创建一个“...”标签
        /// </summary>
        /// <returns></returns>
        private Label CreateThumbLabel()
        {
            // AutoSize lets the label size to its text; AdjustButtons later forces 17 x 17 and
            // positions it.
            Label thumb = new Label()
            {
                AutoSize = true,
                Font = new Font("微软雅黑", 6.6f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134))),
                Size = new Size(17, 17),
                Text = "...",
                ForeColor = Color.FromArgb(125, 125, 125)
            };
            return thumb;
        }
        /// <summary>
        /// 初始化翻页按钮
        /// </summary>
        private void InitalPageBottons()
        {
            // The old children are removed from the panel without being disposed here.
            this.panel.Controls.Clear();
            if (_total <= _displaycount)
            {
                // All pages fit: one button per page, page 1 selected, and no "..." label.
                for (int i = 1; i <= _total; i++)
                {
                    var pbtn = this.CreatePageButton(i);
                    this.panel.Controls.Add(pbtn);
                    pbtn.Location = new Point((i - 1) * 28 + (i - 1) * 9, 2);
                }
                this.SelectedButton(1, true);
                return;
            }

            // Too many pages: the first DisplayCount pages are shown, page 1 selected.
            for (int i = 1; i <= _displaycount; i++)
            {
                var pbtn = this.CreatePageButton(i);
                this.panel.Controls.Add(pbtn);
                pbtn.Location = new Point((i - 1) * 28 + (i - 1) * 9, 2);
            }
            this.SelectedButton(1, true);
            // Trailing "..." placed right after the buttons, e.g. 5 * 37 = 185 with DisplayCount
            // 5.
            var label = this.CreateThumbLabel();
            this.panel.Controls.Add(label);
            label.Location = new Point(_displaycount * 28 + _displaycount * 9, 9);

        }
        /// <summary>
        /// 页码发生变化
        /// </summary>
        private void PageIndexChanged()
        {
            // When all pages fit, the buttons never change, so only the new page is selected.
            if (_total <= _displaycount)
            {
                this.SelectedButton(this._currentIndex, true);
                return;
            }

            // Old buttons are disposed and their MouseDown handlers detached before the panel is
            // emptied and refilled.
            this.DisposePageButtons();
            this.panel.Controls.Clear();
            // The leading "..." appears once the current page passes the first window. With
            // DisplayCount 5 that means page 4 and up; with DisplayCount 4, page 4 and up.
            if ((_total > _displaycount) && (_currentIndex > (_displaycount / 2 + 1)))
            {
                var label = this.CreateThumbLabel();
                this.panel.Controls.Add(label);
                label.Location = new Point(0, 9);
            }
            // Example, Total 20, DisplayCount 5: page 10 gives 10 - (2 - (i - 1)) = 8..12 with
            // "..." on both sides; page 2 gives 1..5 with a trailing "..." only.
            if (_currentIndex < _total - (_displaycount / 2))
            {
                for (int i = 1; i <= _displaycount; i++)
                {
                    ButtonEx pbtn = null;
                    if (_currentIndex > (_displaycount / 2 + 1))
                    {
                        pbtn = this.CreatePageButton(_currentIndex - ((_displaycount / 2) - (i - 1)));
                    }
                    else
                    {
                        pbtn = this.CreatePageButton(i);
                    }
                    this.panel.Controls.Add(pbtn);
                }
            }
            else
            {
                // Near the end the last DisplayCount pages are shown; e.g. page 19 of 20 gives
                // 16..20.
                for (int i = _total - _displaycount + 1; i <= _total; i++)
                {
                    ButtonEx pbtn = null;
                    pbtn = this.CreatePageButton(i);
                    this.panel.Controls.Add(pbtn);
                }

            }
            // The trailing "..." is added after the buttons so AdjustButtons finds it second; for
            // page 18 of 20 it is omitted because 18 > 17.
            if ((_total > _displaycount) && (_currentIndex <= (_total - (_displaycount / 2 + 1))))
            {
                var label = this.CreateThumbLabel();
                this.panel.Controls.Add(label);
            }

            // Selects the new page in the rebuilt window; Text matching finds it wherever it sits.
            this.SelectedButton(this._currentIndex, true);


        }

        /// <summary>
        /// 获取中间标签，当除去两个省略号按钮后的开始计算索引
        /// </summary>
        /// <returns></returns>
        private int GetCenterIndex()
        {
            // The threshold used inline elsewhere: DisplayCount 5 gives 3, DisplayCount 4 gives 3.
            return (_displaycount / 2) + 1;
        }

        /// <summary>
        /// 释放显示的翻页的按钮
        /// </summary>
        private void DisposePageButtons()
        {
            //释放按钮，解绑鼠标事件
            foreach (System.Windows.Forms.Control button in panel.Controls.Cast<System.Windows.Forms.Control>().ToList())
            {
                // Page buttons also lose the MouseDown handler and their images before disposal;
                // labels are just disposed.
                if (button is DorlaTo.Common.Controls.CustomButton.ButtonEx)
                {
                    (button as DorlaTo.Common.Controls.CustomButton.ButtonEx).MouseDown -= pagebutton_MouseClick;
                    (button as DorlaTo.Common.Controls.CustomButton.ButtonEx).SelectedImage = null;
                    (button as DorlaTo.Common.Controls.CustomButton.ButtonEx).DownImage = null;
                    (button as DorlaTo.Common.Controls.CustomButton.ButtonEx).HoverImage = null;
                    (button as DorlaTo.Common.Controls.CustomButton.ButtonEx).NormalImage = null;
                    (button as DorlaTo.Common.Controls.CustomButton.ButtonEx).Image = null;
                }
                // Disposing removes the control from panel.Controls, which is why the loop
                // iterates a ToList copy instead of the live collection.
                button.Dispose();
            }

        }

        /// <summary>
        /// 页数发生变化
        /// </summary>
        /// <param name="index">变化后页数</param>
        /// <param name="pbtn">翻页按钮</param>
        protected void OnPageChanged(int index, ButtonEx pbtn)
        {
            // The argument carries the requested page and the button that caused it; the
            // subscriber decides whether to apply it through CurrentIndex.
            if (this.PageChanged != null)
            {
                this.PageChanged(this, new PageChangedArg(index, pbtn));
            }
        }
        #endregion

        #region 窗体事件
        /// <summary>
        /// Re-lays out every child on each paint, so layout always matches the current Width and
        /// window.
        /// </summary>
        private void TurnPage_Paint(object sender, PaintEventArgs e)
        {
            this.AdjustButtons();
        }

        private void TurnPage_SizeChanged(object sender, EventArgs e)
        {
            this.AdjustButtons();
        }
        #endregion

        #region 按钮点击事件
        /// <summary>
        /// 页按钮点击事件
        /// </summary>
        private void pagebutton_MouseClick(object sender, MouseEventArgs e)
        {
            // Clears the Selected flag on the four navigation buttons before any page change is
            // raised.
            this.SetBtnStatus();
            // Pressing the page already shown raises nothing.
            if (this._currentIndex.ToString() == (sender as ButtonEx).Text)
            {
                return;
            }
            // The page number comes back from the button's Text, which CreatePageButton set from
            // the page index.
            this.OnPageChanged(System.Convert.ToInt32((sender as ButtonEx).Text), (ButtonEx)sender);
        }

        /// <summary>
        /// 最后一页点击事件
        /// </summary>
        private void lastpageBtn_Click(object sender, EventArgs e)
        {
            this.SetBtnStatus();
            // Requests the last page; the handler is only attached while the button is enabled,
            // i.e. when not already on the last page.
            this.OnPageChanged(this._total, (ButtonEx)sender);
        }
        /// <summary>
        /// 第一页点击事件
        /// </summary>
        private void firstpageBtn_Click(object sender, EventArgs e)
        {
            this.SetBtnStatus();
            this.OnPageChanged(1, (ButtonEx)sender);
        }
        /// <summary>
        /// 上一页点击事件
        /// </summary>
        private void prepageBtn_Click(object sender, EventArgs e)
        {
            this.SetBtnStatus();
            // Only attached while not on page 1, so the requested index is at least 1.
            this.OnPageChanged(this._currentIndex - 1, (ButtonEx)sender);
        }
        /// <summary>
        /// 下一页点击事件
        /// </summary>
        private void nextpageBtn_Click(object sender, EventArgs e)
        {
            this.SetBtnStatus();
            // Only attached while not on the last page, so the requested index never exceeds
            // Total.
            this.OnPageChanged(this._currentIndex + 1, (ButtonEx)sender);
        }

        /// <summary>
        /// Navigation buttons do not keep a selected look after being used.
        /// </summary>
        private void SetBtnStatus()
        {
            this.lastpageBtn.Selected = false;
            this.firstpageBtn.Selected = false;
            this.prepageBtn.Selected = false;
            this.nextpageBtn.Selected = false;
        }
        #endregion
    }
}
