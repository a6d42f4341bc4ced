/*
 * Drives the blackboard form's animated page turning, edge-drag resizing, event wiring and rounded
 * window outline. A page turn calls SetTimer for the step size, SetPageBord for a 15-pixel divider
 * strip and CreateBordPage to build the incoming TransPanel outside the visible area, registered
 * by page index in _dicbordPageList and _dicbordPanelList. Each timer tick then slides the current
 * panel, the strip and the incoming panel by buchang until SetPageTurningStatu disposes the old
 * panel, promotes the incoming one and syncs the thumbnail window. Resizing runs MouseDown,
 * MouseMove and MouseUp on edge controls through the shared isMouseDownL, isMouseMove and
 * direction fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DorlaTo.Common.Res;
using DorlaTo.Common.Controls;
using DorlaTo.BlackBord.Services;
using System.Drawing.Drawing2D;
using DorlaTo.Common;
using DorlaTo.Common.Extension;

namespace DorlaTo.BlackBord
{
    public partial class FrmBlackbord
    {
        #region 复制页面相关

        /// <summary>
        /// 复制画板
        /// </summary>
        /// <param name="panelTemp">源画板</param>
        /// <returns>返回新的画板</returns>
        private TransPanel CopyTransPanel(TransPanel panelTemp)
        {
            // Builds a detached duplicate of a page panel with the same position, size and Tag,
            // the source's shapes, a fresh pen and a copied thumbnail; the returned panel is not
            // added to any container here.
            TransPanel pnlnew = new TransPanel();
            pnlnew._pboxCurrer = this._pboxCurrer;
            pnlnew.Location = new Point(panelTemp.Location.X, panelTemp.Location.Y);
            // Anchoring on all four sides makes the copy stretch with its container when the form
            // is resized.
            pnlnew.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pnlnew.Size = new Size(panelTemp.Width, panelTemp.Height);
            if (panelTemp.DrawObj != null)
            {
                // Adds each of the source's shapes, in order, to the new panel's own ListShape.
                foreach (Shape objshape in panelTemp.DrawObj.ListShape)
                {
                    pnlnew.DrawObj.ListShape.Add(objshape);
                }
            }
            // A new PenShape starts the copy's drawing state; only the ID and stroke width come
            // from the source, and the color is set to LightGray.
            pnlnew.DrawObj.CurrentShape = new PenShape();
            if (panelTemp.DrawObj != null)
            {
                // The ID is copied only when the source has a DrawObj.
                pnlnew.DrawObj.CurrentShape.ID = panelTemp.DrawObj.CurrentShape.ID;
            }
            pnlnew.DrawObj.CurrentShape.Color = Color.LightGray;
            pnlnew.DrawObj.CurrentShape.Width = panelTemp.DrawObj.CurrentShape.Width;
            // Strokes on the copy are drawn against _mainpnl, the same container CreateBordPage
            // uses for page panels.
            pnlnew.DrawObj.DrawCon = _mainpnl;
            pnlnew.DrawObj.dmode = dModes.Brush;
            // The copy reports finished strokes to the same pnl_EndDrawEvent handler as panels
            // made by CreateBordPage.
            pnlnew.EndDrawEvent += new EventHandler<EventArgs>(pnl_EndDrawEvent);
            pnlnew.IsPaint = true;
            pnlnew.Visible = true;
            pnlnew.Tag = panelTemp.Tag;
            // The thumbnail bitmap goes through CaptureWindows.KiCopy, while ThumByte is assigned
            // as an array reference, so both panels hold the same byte array.
            pnlnew.ThumImage =(Bitmap)DorlaTo.BlackBord.Services.CaptureWindows.KiCopy(panelTemp.ThumImage);
            pnlnew.ThumByte = panelTemp.ThumByte;
            return pnlnew;
        }
        private void CopyThumBytes(byte[] sourbyte, byte[] newbytes)
        {
            // Copies element by element from index 0; newbytes must be at least as long as
            // sourbyte, or the indexer throws IndexOutOfRangeException.
            for (int i = 0; i < sourbyte.Length; i++)
            {
                newbytes[i] = sourbyte[i];
            }
        }
        /// <summary>
        /// 页面滚动
        /// </summary>
        /// <param name="index"></param>
        private void ThumSelectNext(int index)
        {
            //开启动画
            SetTimer();
            //左右翻页都不可点
            this.btnnext.Enabled = false;
            // Only btnnext and btnPro are disabled here; the left-hand buttons keep their state,
            // and SetPageTurningStatu re-enables all four when the slide ends.
            this.btnPro.Enabled = false;
            //当前页面下一张应该在底部
            this.SetPageBord(this._mainpnl.Height);
            //向右滚动标志
            isNext = true;
            //更新当前画板相关数据
            UpdateCurrentPoint();
     
            // Unlike pictureButtonEx6_Click, the target index comes from the caller instead of
            // being the current index plus one.
            this._currentPageIndex = index;
            // CreateBordPage(true, ...) uses Dictionary.Add, so this ContainsKey check is what
            // keeps an existing index from throwing a duplicate-key exception; an unknown index
            // gets a brand-new page.
            if (_dicbordPageList.ContainsKey(this._currentPageIndex))
            {
                this.CreateBordPage(false, _dicbordPageList[this._currentPageIndex]);
            }
            else
            {
                this.CreateBordPage(true, null);
            }
            //启动timer
            this._MyTimerBlackbord.Enabled = true;
        }
        /// <summary>
        /// 上一页
        /// </summary>
        /// <param name="index"></param>
        private void ThumSelectPro(int index)
        {
            //开启动画
            SetTimer();
            //左右翻页都不可点
            this.btnnext.Enabled = false;
            this.btnPro.Enabled = false;
            //下一页的位置
            this.SetPageBord(-15);
            // The divider strip was just placed at y = -15, directly above the visible area, and
            // isNext = false makes the timer slide everything downward.
            isNext = false;
            UpdateCurrentPoint();
            this._currentPageIndex = index;
            // Only an index that already has a stored page is rebuilt here; unlike ThumSelectNext,
            // no new page is created for an unknown index.
            if (_dicbordPageList.ContainsKey(this._currentPageIndex))
            {
                this.CreateBordPage(false, _dicbordPageList[this._currentPageIndex]);
                // CreateBordPage parks the new panel below the area; this moves its start to just
                // above the strip, e.g. a 500-pixel panel gets tempy = -515, so it slides down
                // into view while the current panel slides out the bottom.
                tempy = -_temppanle.Height - 15;
            }
            this._MyTimerBlackbord.Enabled = true;
        }

        #endregion

        #region  窗体大小、移动
        /// <summary>
        /// 放大缩小相关窗体事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pboxrightmiddle_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a press followed by a resize (isMouseMove set by ResizeWindow or
            // ResizeWindowleft) triggers ReDrawPage on the current panel.
            if (isMouseDownL && isMouseMove)
            {
                //从新填充底纹颜色
                ReDrawPage(this._currentpnl);
                isMouseMove = false;
            }
            isMouseDownL = false;
            // Resetting direction to None ends the drag mode; without it, a later press away from
            // the edges would reuse the old direction, because the Arrow branch of the MouseMove
            // handlers does not change it.
            direction = MouseDirection.None;
        }

        private void pboxrightmiddle_MouseMove(object sender, MouseEventArgs e)
        {
            Control con;
            // The sender must be a PictureBox or Panel; any other control returns without touching
            // the cursor or direction. Coordinates in e are relative to that sender.
            try
            {
                if (sender as PictureBox != null)
                {
                    con = (PictureBox)sender; ;

                }
                else if (sender as Panel != null)
                {
                    con = (Panel)sender;
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                con = (Panel)sender;
            }
            // Zones are tested in order, so the bottom-right corner wins over the right edge,
            // which wins over the bottom edge; e.g. on a 20-pixel-wide control, X = 16 meets X >=
            // Width - 5 and gives Herizontal when the point is away from the bottom.
            if (e.Location.X >= con.Width - 15 && e.Location.Y > con.Height - WM_ERASEBKGND)
            {
                this.Cursor = Cursors.SizeNWSE;
                direction = MouseDirection.Declining;
            }
            else if (e.Location.X >= con.Width - 5)
            {
                this.Cursor = Cursors.SizeWE;
                direction = MouseDirection.Herizontal;
            }
            else if (e.Location.Y >= con.Height - 9)
            {
                this.Cursor = Cursors.SizeNS;
                direction = MouseDirection.Vertical;
            }
            else
            {
                // The Arrow branch leaves direction unchanged, so the last chosen direction
                // remains until MouseUp sets None.
                this.Cursor = Cursors.Arrow;

            }
            // ResizeWindow runs on every move but returns at once unless the button is held, so
            // hovering only changes the cursor.
            ResizeWindow();
            con = null;
        }
        /// <summary>
        /// 放大缩小相关窗体事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pboxTopmiddle_MouseMove(object sender, MouseEventArgs e)
        {
            Control con;
            // Handles the left and top edges (wired to pboxleftmiddle and pboxTopleft); the sender
            // is cast to PictureBox, and a Panel cast is used when that cast throws.
            try
            {
                con = (PictureBox)sender;

            }
            catch (Exception ex)
            {
                con = (Panel)sender;
            }
            // A 30x30 square at the top-left corner gives the diagonal mode; otherwise the first 5
            // pixels from the left or top select horizontal or vertical.
            if (e.Location.X <= 30 && e.Location.Y <= 30)
            {
                this.Cursor = Cursors.SizeNWSE;
                direction = MouseDirection.Declining;
            }
            else if (e.Location.X <= 5)
            {
                this.Cursor = Cursors.SizeWE;
                direction = MouseDirection.Herizontal;
            }
            else if (e.Location.Y <= 5)
            {
                this.Cursor = Cursors.SizeNS;
                direction = MouseDirection.Vertical;
            }
            else
            {
                this.Cursor = Cursors.Arrow;

            }
            ResizeWindowleft();
            con = null;
        }
        /// <summary>
        /// 放大缩小左部相关窗体事件
        /// </summary>
        private void ResizeWindowleft()
        {
            if (!isMouseDownL)
            {
                return;
            }
            if (direction == MouseDirection.Declining)
            {
                this.Cursor = Cursors.SizeNWSE;
                // Dragging the left or top edge grows the size by how far the pointer is left of
                // or above the form, e.g. Left 200 and pointer X 150 give Width + 50; the form
                // then moves to the pointer so the opposite edge stays in place.
                this.Width = this.Width + (this.Left - Control.MousePosition.X);
                this.Height = this.Height + (this.Top - Control.MousePosition.Y);
                // The location moves to the pointer unless the size is exactly 850 by 600.
                if (this.Width != 850 || this.Height != 600)
                {
                    this.Location = new Point(MousePosition.X, MousePosition.Y);
                }
                isMouseMove = true;
            }
            if (direction == MouseDirection.Herizontal)
            {
                this.Cursor = Cursors.SizeWE;
                int width = this.Width + (this.Left - Control.MousePosition.X);

                this.Width = width;
                // Only when the width differs from 850 is the form moved so that its right edge
                // stays put.
                if (this.Width != 850)
                {
                    this.Location = new Point(MousePosition.X, this.Location.Y);
                }
                isMouseMove = true;
            }
            else if (direction == MouseDirection.Vertical)
            {
                this.Cursor = Cursors.SizeNS;
                // The height grows by how far the pointer is above the form's top, and the form
                // then moves down to the pointer unless the height is exactly 600.
                this.Height = this.Height + (this.Top - Control.MousePosition.Y);
                if (this.Height != 600)
                {
                    this.Location = new Point(this.Location.X, MousePosition.Y);
                }
                isMouseMove = true;
            }
            else
            {
                this.Cursor = Cursors.Arrow;
            }
            if (this.Width != 850 || this.Height != 600)
            {
                // pictureButtonEx6 is kept 200 pixels from the right and 100 from the bottom,
                // except at exactly 850 by 600, where its position is left as is.
                this.pictureButtonEx6.Location = new Point(this.Width - 200, this.Height - 100);
            }
        }
        private void pboxrightmiddle_MouseDown(object sender, MouseEventArgs e)
        {
            // Only records the press; the MouseMove handlers read isMouseDownL to decide whether
            // to resize.
            this.isMouseDownL = true;
        }
        /// <summary>
        /// 放大缩小相关窗体事件右键
        /// </summary>
        private void ResizeWindow()
        {
            if (!isMouseDownL)
            {
                return;
            }
            if (direction == MouseDirection.Declining)
            {
                this.Cursor = Cursors.SizeNWSE;
                // Right and bottom drags set the size to the pointer position minus the form's
                // left or top, e.g. Left 100 and pointer X 900 give Width 800; the form's location
                // is not changed.
                this.Width = MousePosition.X - this.Left;
                this.Height = MousePosition.Y - this.Top;
                isMouseMove = true;
            }
            if (direction == MouseDirection.Herizontal)
            {
                this.Cursor = Cursors.SizeWE;
                this.Width = MousePosition.X - this.Left;

                isMouseMove = true;
            }
            else if (direction == MouseDirection.Vertical)
            {
                this.Cursor = Cursors.SizeNS;
                this.Height = MousePosition.Y - this.Top;
                isMouseMove = true;
            }
            else
            {
                this.Cursor = Cursors.Arrow;

            }
            if (this.Width != 850 || this.Height != 600)
            {
                this.pictureButtonEx6.Location = new Point(this.Width - 200, this.Height - 100);
            }
            // isMouseMove is set on every call that passes the button check, even when direction
            // is None, so MouseUp redraws after any press-and-move over these edge controls.
            isMouseMove = true;
        }
        #endregion

        #region  注册事件
        /// <summary>
        /// 绑定事件
        /// </summary>
        private void RegisterEvent()
        {
            // Several controls share handlers: the right and bottom edge controls and panel1 all
            // use the pboxrightmiddle handlers, the left edge and top-left corner use
            // pboxTopmiddle_MouseMove for motion, and the top bar and title label both start a
            // drag through pboxTopmiddle_MouseDown.
            this.FormClosed += new FormClosedEventHandler(FrmBlackbord_FormClosed);
            this.FormClosing += new FormClosingEventHandler(FrmBlackbord_FormClosing);
            this.Load += new EventHandler(FrmBlackbord_Load);
            this._MyTimerBlackbord.Tick += new System.EventHandler(_MyTimerBlackbord_Tick);
            this._MyLoadToolBar.Tick += new System.EventHandler(this._MyLoadToolBar_Tick);
            this.pictureButtonEx6.Click += new EventHandler(pictureButtonEx6_Click);
            this.LocationChanged += new EventHandler(FrmBlackbord_LocationChanged);
            this.pboxTopmiddle.MouseDown += new MouseEventHandler(pboxTopmiddle_MouseDown);
            this.lblbordTile.MouseDown += new MouseEventHandler(pboxTopmiddle_MouseDown);
            this.pbtnmin.Click += new EventHandler(pbtnmin_Click);
            this.SizeChanged += new EventHandler(FrmBlackbord_SizeChanged);
            this.Deactivate += new EventHandler(FrmBlackbord_Deactivate);
            this.Activated += new EventHandler(FrmBlackbord_Activated);

            this.pboxrightmiddle.MouseDown += new MouseEventHandler(pboxrightmiddle_MouseDown);
            this.pboxrightmiddle.MouseMove += new MouseEventHandler(pboxrightmiddle_MouseMove);
            this.pboxrightmiddle.MouseUp += new MouseEventHandler(pboxrightmiddle_MouseUp);

            this.pnlbottommiddle.MouseDown += new MouseEventHandler(pboxrightmiddle_MouseDown);
            this.pnlbottommiddle.MouseMove += new MouseEventHandler(pboxrightmiddle_MouseMove);
            this.pnlbottommiddle.MouseUp += new MouseEventHandler(pboxrightmiddle_MouseUp);

            this.panel1.MouseDown += new MouseEventHandler(pboxrightmiddle_MouseDown);
            this.panel1.MouseMove += new MouseEventHandler(pboxrightmiddle_MouseMove);
            this.panel1.MouseUp += new MouseEventHandler(pboxrightmiddle_MouseUp);

            this.pboxbottomright.MouseDown += new MouseEventHandler(pboxrightmiddle_MouseDown);
            this.pboxbottomright.MouseMove += new MouseEventHandler(pboxrightmiddle_MouseMove);
            this.pboxbottomright.MouseUp += new MouseEventHandler(pboxrightmiddle_MouseUp);

            this.pboxTopmiddle.MouseEnter += new EventHandler(pboxTopmiddle_MouseEnter);
            this.lblbordTile.MouseEnter += new EventHandler(pboxTopmiddle_MouseEnter);
            this.pboxbottomleft.MouseEnter += new EventHandler(pboxTopmiddle_MouseEnter);
            this.pboxTopright.MouseEnter += new EventHandler(pboxTopmiddle_MouseEnter);
            this.pboxleftmiddle.MouseDown += new MouseEventHandler(pboxrightmiddle_MouseDown);
            this.pboxleftmiddle.MouseMove += new MouseEventHandler(pboxTopmiddle_MouseMove);
            this.pboxleftmiddle.MouseUp += new MouseEventHandler(pboxrightmiddle_MouseUp);

            this.pboxTopleft.MouseDown += new MouseEventHandler(pboxrightmiddle_MouseDown);
            this.pboxTopleft.MouseMove += new MouseEventHandler(pboxTopmiddle_MouseMove);
            this.pboxTopleft.MouseUp += new MouseEventHandler(pboxrightmiddle_MouseUp);

            // The left-side and right-side page buttons share handlers: pictureButtonEx6_Click
            // turns forward and pictureButtonEx5_Click turns back.
            this.btnnextLeft.Click += new EventHandler(pictureButtonEx6_Click);
            this.btnProLeft.Click += new EventHandler(pictureButtonEx5_Click);



            this.btnnext.Click += new EventHandler(this.pictureButtonEx6_Click);
            this.btnPro.Click += new EventHandler(this.pictureButtonEx5_Click);
            this.btnThum.Click += new EventHandler(this.btnThum_Click);

            this.btnList.Click += new EventHandler(this._frmTool_ListEvent);
            this.btnSave.Click += new EventHandler(this._frmTool_SaveEvent);
            this.btnClear.Click += new EventHandler(this._frmTool_ClearEvent);
            this.btnsanjiao.Click += new EventHandler(this._frmTool_SanJiaoBanEvent);
            this.btnrule.Click += new EventHandler(this._frmTool_RuleEvent);
            this.btnliangjiaoqi.Click += new EventHandler(this._frmTool_LiangJiaoQiEvent);
            this.btnpen.Click += new EventHandler(this._frmTool_PenEvent);
            this.btnbanca.Click += new EventHandler(this._frmTool_BancaEvent);

            // btnNormal and btnSize both route to btnsize_Click.
            this.btnNormal.Click += new EventHandler(this.btnsize_Click);
            this.btnSize.Click += new EventHandler(this.btnsize_Click);

            this.btnClose.Click += new EventHandler(this.btnClose_Click);
        }
        /// <summary>
        /// 解除绑定事件处理
        /// </summary>
        private void UnRegisterEvent()
        {
            // Removing with a newly created delegate works because delegates compare equal when
            // their target and method match; removing a handler that is not attached does nothing.
            this.FormClosed -= new FormClosedEventHandler(FrmBlackbord_FormClosed);
            this.FormClosed -= new FormClosedEventHandler(FrmBlackbord_FormClosed);
            this.Load -= new EventHandler(FrmBlackbord_Load);
            this._MyTimerBlackbord.Tick -= new System.EventHandler(_MyTimerBlackbord_Tick);
            this._MyLoadToolBar.Tick -= new System.EventHandler(this._MyLoadToolBar_Tick);
            this.pictureButtonEx6.Click -= new EventHandler(pictureButtonEx6_Click);
            this.LocationChanged -= new EventHandler(FrmBlackbord_LocationChanged);
            this.pboxTopmiddle.MouseDown -= new MouseEventHandler(pboxTopmiddle_MouseDown);
            this.pbtnmin.Click -= new EventHandler(pbtnmin_Click);
            this.SizeChanged -= new EventHandler(FrmBlackbord_SizeChanged);
            this.Deactivate -= new EventHandler(FrmBlackbord_Deactivate);
            this.Activated -= new EventHandler(FrmBlackbord_Activated);

            this.lblbordTile.MouseDown -= new MouseEventHandler(pboxTopmiddle_MouseDown);

            this.pboxTopmiddle.MouseEnter -= new EventHandler(pboxTopmiddle_MouseEnter);
            this.lblbordTile.MouseEnter -= new EventHandler(pboxTopmiddle_MouseEnter);
            this.pboxbottomleft.MouseEnter -= new EventHandler(pboxTopmiddle_MouseEnter);
            this.pboxTopright.MouseEnter -= new EventHandler(pboxTopmiddle_MouseEnter);

            this.pboxrightmiddle.MouseDown -= new MouseEventHandler(pboxrightmiddle_MouseDown);
            this.pboxrightmiddle.MouseMove -= new MouseEventHandler(pboxrightmiddle_MouseMove);
            this.pboxrightmiddle.MouseUp -= new MouseEventHandler(pboxrightmiddle_MouseUp);

            this.pnlbottommiddle.MouseDown -= new MouseEventHandler(pboxrightmiddle_MouseDown);
            this.pnlbottommiddle.MouseMove -= new MouseEventHandler(pboxrightmiddle_MouseMove);
            this.pnlbottommiddle.MouseUp -= new MouseEventHandler(pboxrightmiddle_MouseUp);

            this.panel1.MouseDown -= new MouseEventHandler(pboxrightmiddle_MouseDown);
            this.panel1.MouseMove -= new MouseEventHandler(pboxrightmiddle_MouseMove);
            this.panel1.MouseUp -= new MouseEventHandler(pboxrightmiddle_MouseUp);


            this.pboxbottomright.MouseDown -= new MouseEventHandler(pboxrightmiddle_MouseDown);
            this.pboxbottomright.MouseMove -= new MouseEventHandler(pboxrightmiddle_MouseMove);
            this.pboxbottomright.MouseUp -= new MouseEventHandler(pboxrightmiddle_MouseUp);

            this.pboxleftmiddle.MouseDown -= new MouseEventHandler(pboxrightmiddle_MouseDown);
            this.pboxleftmiddle.MouseMove -= new MouseEventHandler(pboxTopmiddle_MouseMove);
            this.pboxleftmiddle.MouseUp -= new MouseEventHandler(pboxrightmiddle_MouseUp);

            this.pboxTopleft.MouseDown -= new MouseEventHandler(pboxrightmiddle_MouseDown);
            this.pboxTopleft.MouseMove -= new MouseEventHandler(pboxTopmiddle_MouseMove);
            this.pboxTopleft.MouseUp -= new MouseEventHandler(pboxrightmiddle_MouseUp);

            this.btnnextLeft.Click -= new EventHandler(pictureButtonEx6_Click);
            this.btnProLeft.Click -= new EventHandler(pictureButtonEx5_Click);


            this.btnnext.Click -= new EventHandler(this.pictureButtonEx6_Click);
            this.btnPro.Click -= new EventHandler(this.pictureButtonEx5_Click);
            this.btnThum.Click -= new EventHandler(this.btnThum_Click);

            this.btnList.Click -= new EventHandler(this._frmTool_ListEvent);
            this.btnSave.Click -= new EventHandler(this._frmTool_SaveEvent);
            this.btnClear.Click -= new EventHandler(this._frmTool_ClearEvent);
            this.btnsanjiao.Click -= new EventHandler(this._frmTool_SanJiaoBanEvent);
            this.btnrule.Click -= new EventHandler(this._frmTool_RuleEvent);
            this.btnliangjiaoqi.Click -= new EventHandler(this._frmTool_LiangJiaoQiEvent);
            this.btnpen.Click -= new EventHandler(this._frmTool_PenEvent);
            this.btnbanca.Click -= new EventHandler(this._frmTool_BancaEvent);

            this.btnNormal.Click -= new EventHandler(this.btnsize_Click);
            this.btnSize.Click -= new EventHandler(this.btnsize_Click);

            this.btnClose.Click -= new EventHandler(this.btnClose_Click);
        }
        #endregion

        #region  窗体区域路径相关

        /// <summary>
        /// 设置窗口样式
        /// </summary>
        public void SetWindowRegion()
        {
            // Clips the form to a rounded rectangle of its current bounds, so it has to run again
            // after every size change, which OnResize does.
            System.Drawing.Drawing2D.GraphicsPath FormPath = new GraphicsPath();
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            FormPath = GetRoundedRectPath(rect, 46);
            this.Region = new Region(FormPath);
        }

        private System.Drawing.Drawing2D.GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            // The radius argument is used directly as the arc's bounding-square size, so 46 yields
            // corners with a 23-pixel radius.
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));
            GraphicsPath path = new GraphicsPath();
            // Arcs are added clockwise, starting at the top-left corner (180 to 270 degrees), then
            // the top-right, bottom-right and bottom-left corners; GraphicsPath joins consecutive
            // arcs with straight lines, and CloseFigure closes the last side.
            path.AddArc(arcRect, 180, 90);
            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);
            path.CloseFigure();
            return path;
        }

        #endregion
        
        /// <summary>
        /// 窗体大小改变事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // The primary screen's full width is captured first so it can be compared with the
            // working area width below.
            Rectangle pantemp = Screen.PrimaryScreen.Bounds;
            int wtemp = pantemp.Width;
            //重绘时重新布局
            this.MaximizedBounds = Screen.PrimaryScreen.WorkingArea;
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            // The old region is dropped and rebuilt from the new size so the rounded outline
            // follows every resize.
            this.Region = null;
            this.SetWindowRegion();
            if (this.WindowState == FormWindowState.Maximized)
            {
                // When maximized, pictureButtonEx5 is pinned at X 300 and shifted by HTLEFT: up
                // when the working area width differs from the screen width, down when they match.
                if (wtemp != Screen.PrimaryScreen.WorkingArea.Width)
                {
                    this.pictureButtonEx5.Location = new Point(300, 
                        this.pictureButtonEx5.Location.Y - HTLEFT);
                }
                else
                {
                    this.pictureButtonEx5.Location = new Point(300, this.pictureButtonEx5.Location.Y + HTLEFT);
                }
            }
            
        }

        #region 计时器启动一次
        /// <summary>
        /// 计时器，用于实现动画效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _MyTimerBlackbord_Tick(object sender, EventArgs e)
        {
            // Each tick moves the current panel, divider strip and incoming panel together by
            // buchang pixels, keeping their spacing fixed; x, bordx and tempx are not changed
            // here.
            if (this.isNext)
            {
                y = y - this.buchang;
                bordy = bordy - this.buchang;
                tempy = tempy - this.buchang;

                this._currentpnl.Location = new Point(x, y);
                this._bord.Location = new Point(bordx, bordy);
                this._temppanle.Location = new Point(tempx, tempy);
                // A forward turn ends once the current panel has moved up by at least the main
                // area's height, e.g. buchang 41 and a 500-pixel area, starting from y 0, take 13
                // ticks (533 pixels).
                if (Math.Abs(y) >= this._mainpnl.Height)
                {
                    SetPageTurningStatu();
                }
            }
            else
            {
                y = y + this.buchang;
                bordy = bordy + this.buchang;
                tempy = tempy + this.buchang;
                // A backward turn clamps y to the panel height so the outgoing panel stops exactly
                // at the bottom; the incoming panel and strip are not clamped, and
                // SetPageTurningStatu snaps the incoming panel to (0, 0).
                if (y >= this._currentpnl.Height)
                {
                    y = this._currentpnl.Height;
                }
                this._currentpnl.Location = new Point(x, y);
                this._bord.Location = new Point(bordx, bordy);
                this._temppanle.Location = new Point(tempx, tempy);
                if (y >= this._currentpnl.Height)
                {
                    SetPageTurningStatu();
                }
            }
        }

        private void SetPageTurningStatu()
        {
            //当前折线位置为0
            y = 0;
            // 是的画板到顶部
            this._temppanle.Location = new Point(0, 0);
            //清除没有保存的内容
            ClearNoSaveContent(this._currentpnl);
            //清空画板
            this._mainpnl.Controls.Remove(this._currentpnl);
            // The outgoing panel is removed from _mainpnl before it is disposed, then _currentpnl
            // is pointed at _temppanle, the panel that just slid in.
            this._currentpnl.Dispose();
            this._currentpnl = null;
            DisposeForMeyer();
            this._currentpnl = this._temppanle;
            //清空当前折线
            this._MyTimerBlackbord.Enabled = false;
            // The strip's background image is cleared before the strip is removed and disposed;
            // the next turn gets a new strip from SetPageBord.
            this._bord.Visible = false;
            this._bord.SetImage(t => t.BackgroundImage, null);
            //清除画板中的折线
            this._mainpnl.Controls.Remove(this._bord);
            //销毁折线
            this._bord.Dispose();
            this._bord = null;
            //左右翻页可点
            this.btnnext.Enabled = true;
            this.btnPro.Enabled = true;
            this.btnProLeft.Enabled = true;
            this.btnnextLeft.Enabled = true;
            // The title shows the page as one-based, e.g. index 2 with 5 stored pages reads "name
            // (3/5)".
            lblbordTile.Text = _currenModel.name + " (" +
                    (_currentPageIndex + 1) + "/" +
                    this._dicbordPageList.Count + ")";
            //选中状态重置
            this.btnPro.Selected = false;
            this.btnnext.Selected = false;
            this.btnProLeft.Selected = false;
            this.btnnextLeft.Selected = false;
            //右侧略缩图操作相关
            if (this._thumFrm != null)
            {
                // The thumbnail window's flags are applied once and then reset: IsAdd refreshes
                // data and the selection for the new index, IsDelete updates data after a removal,
                // and SelectThumPage handles IsFanYe.
                this._thumFrm.btnAdd.Enabled = true;
                this._thumFrm.btnDele.Enabled = true;
                if (this._thumFrm.IsAdd)
                {
                    this.AddDataUpdate();
                    this._thumFrm.Refresh(this._currentPageIndex);
                    this._thumFrm.IsAdd = false;
                }
                if (this._thumFrm.IsDelete)
                {
                    this.DeleteDataUpdate();
                    this._thumFrm.IsDelete = false;
                }
                SelectThumPage();
            }
        }
        /// <summary>
        /// 略缩图选中当前页
        /// </summary>
        private void SelectThumPage()
        {
            // The new current panel is captured only when the thumbnail window flagged a page
            // turn; a failed capture is logged, and the panel keeps its previous thumbnail data.
            if (this._thumFrm.IsFanYe)
            {
                try
                {
                    this._currentpnl.ThumImage = CaptureWindows.GetWindow((IntPtr)this._currentpnl.Handle);
                    this._currentpnl.ThumByte = CaptureWindows.ImageToBytes(this._currentpnl.ThumImage);
                }
                catch (Exception ex)
                {
                    _logger.Info(ex.Message + ":" + ex.StackTrace);
                }
                //从新更新右侧数据
                this._dicbordPanelList.Remove(Convert.ToInt32(this._currentpnl.Tag.ToString()));
                this._dicbordPanelList.Add(Convert.ToInt32(this._currentpnl.Tag.ToString()), this._currentpnl);
                this._thumFrm.RefreshImage(Convert.ToInt32(this._currentpnl.Tag.ToString()));
            }

            // IsFanYe is cleared whether or not it was set, so each flagged turn is handled only
            // once.
            this._thumFrm.IsFanYe = false;
        }
        /// <summary>
        /// 设置下一页位置
        /// </summary>
        /// <param name="pby">左边y坐标</param>
        private void SetPageBord(int pby)
        {
            // Each call creates a new 15-pixel strip spanning the main area at y = pby and records
            // pby in bordy so the timer can move it.
            this._bord = new System.Windows.Forms.Panel();
            this._bord.Size = new Size(this._mainpnl.Width, 15);
            this._bord.SetImage(t => t.BackgroundImage,ImageResource.blackbord_barbord);
            this._bord.Location = new Point(0, pby);
            bordy = pby;
            this._mainpnl.Controls.Add(this._bord);
        }
        /// <summary>
        /// 绑定画板事件
        /// </summary>
        private void CreateBordPage(bool isnew, List<Shape> lists)
        {
            // The incoming panel starts fully below the visible area, 15 pixels past its bottom to
            // leave room for the divider strip, and is sized to _mainpnl; BringToFront keeps it
            // above the panel being turned away.
            TransPanel pnltemp = new TransPanel();
            pnltemp._pboxCurrer = this._pboxCurrer;
            pnltemp.Location = new Point(0, this._mainpnl.Height + 15);
            pnltemp.Size = new Size(this._mainpnl.Width, this._mainpnl.Height);
            this._mainpnl.Controls.Add(pnltemp);
            pnltemp.DrawObj.CurrentShape = new PenShape();
            pnltemp.DrawObj.CurrentShape.Color = Color.LightGray;
            pnltemp.DrawObj.CurrentShape.Width = 6;
            pnltemp.DrawObj.DrawCon = this._mainpnl;
            pnltemp.DrawObj.dmode = dModes.Brush;
            pnltemp.IsPaint = true;
            pnltemp.Visible = true;

            pnltemp.Tag = _currentPageIndex;
            pnltemp.EndDrawEvent += new EventHandler<EventArgs>(pnl_EndDrawEvent);
            pnltemp.BringToFront();
            
            if (isnew)
            {
                List<Shape> listnew = new List<Shape>();
                // For a new page, the dictionary stores this panel's own ListShape, so strokes
                // later drawn on it show up in _dicbordPageList under the same index; the caller
                // must make sure the index is absent, because Add throws on a duplicate key.
                _dicbordPageList.Add(this._currentPageIndex, pnltemp.DrawObj.ListShape);
                _dicbordPanelList.Add(this._currentPageIndex, pnltemp);
            }
            else
            {
                // For an existing page, the stored shapes are added in order to the new panel's
                // list, and the panel entry for the index is replaced with this panel.
                foreach (Shape pendraw in lists)
                {
                    pnltemp.DrawObj.ListShape.Add(pendraw);
                }
                _dicbordPanelList.Remove(this._currentPageIndex);
                _dicbordPanelList.Add(this._currentPageIndex, pnltemp);
            }
            _temppanle = pnltemp;
            //重置折线位置
            tempy = _mainpnl.Height;
            if (!isnew)
            {
                // Only restored pages are painted from their shapes and captured as a thumbnail; a
                // failed capture is logged, and ThumImage and ThumByte stay as they were.
                _temppanle.DrawLocalData(_temppanle.DrawObj.ListShape);
                try
                {
                    this._temppanle.ThumImage = CaptureWindows.GetWindow((IntPtr)this._temppanle.Handle);
                    this._temppanle.ThumByte = CaptureWindows.ImageToBytes(this._temppanle.ThumImage);
                }
                catch (Exception ex)
                {
                    _logger.Info(ex.Message + ":" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// 设置计时器
        /// </summary>
        private void SetTimer()
        {
            // The step is the form height split into 15 frames plus one pixel, e.g. a 600-pixel
            // form gives 600 / 15 = 40, then 41; the extra pixel keeps the step at least 1 for
            // small heights, and 15 steps then cover the whole height.
            float fSecond = 15;//动画15帧完成100(根据画板高度计算)
            buchang = (int)(this.Height / fSecond) + 1;
        }

        #endregion
        #region 翻页显示
        /// <summary>
        /// 快速查看下一页 动画显示下一页内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureButtonEx6_Click(object sender, EventArgs e)
        {
            //开启动画
            SetTimer();
            //左右翻页都不可点
            this.btnnext.Enabled = false;
            this.btnPro.Enabled = false;
            this.btnProLeft.Enabled = false;
            this.btnnextLeft.Enabled = false;
            // Page indices are zero-based, so index 98 is the 99th page; at that limit a warning
            // dialog is shown, all four page buttons are re-enabled and deselected, and no turn
            // starts.
            if (this._currentPageIndex == 98)
            {
                using (MessageBoxDlg goDlg = new MessageBoxDlg())
                {
                    goDlg.InitialData("页面已经达到最大值99!", "提示", MessageBoxButtons.OK
                         , MessageBoxDlgIcon.Warning);
                    goDlg.ShowDialog();
                    this.btnnext.Enabled = true;
                    this.btnPro.Enabled = true;
                    this.btnPro.Selected = false;
                    this.btnnext.Selected = false;
                    this.btnProLeft.Enabled = true;
                    this.btnnextLeft.Enabled = true;
                    this.btnProLeft.Selected = false;
                    this.btnnextLeft.Selected = false;
                }
                return;
            }
            //当前页面下一张应该在底部
            this.SetPageBord(this._mainpnl.Height);
            //向右滚动标志
            isNext = true;
            //更新当前画板相关数据
            UpdateCurrentPoint();
            // The index is advanced before CreateBordPage, so the new panel's Tag and its
            // dictionary keys use the target page.
            this._currentPageIndex = this._currentPageIndex + 1; //累加页
            if (_dicbordPageList.ContainsKey(this._currentPageIndex))
            {
                this.CreateBordPage(false, _dicbordPageList[this._currentPageIndex]);
            }
            else
            {
                this.CreateBordPage(true, null);
            }
            // When the thumbnail window is open, it moves its selection to the new index as the
            // slide starts, before SetPageTurningStatu finishes the turn.
            if (this._thumFrm != null)
            {
                this._thumFrm.ChangeSelectThumItem(this._currentPageIndex);
            }
            //启动timer
            this._MyTimerBlackbord.Enabled = true;
        }
        #endregion
    }
}
