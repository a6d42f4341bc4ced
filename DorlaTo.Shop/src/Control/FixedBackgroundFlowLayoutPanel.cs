/*
 * A flow layout panel that can paint a bottom-anchored background image, a translucent inset
 * shadow and shelf strips behind its rows of children. When FixedBackground is on, wheel and
 * scroll-bar scrolling is wrapped in LockWindowUpdate calls and followed by a repaint, so the
 * background is redrawn in place instead of scrolling with the content. The drag-full-windows
 * setting, read when the handle is created, decides in WndProc whether a thumb-drag message goes
 * to the base handler a second time. The Win32 calls are made only on Windows NT platforms and
 * count as failed elsewhere.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using DorlaTo.Common.Res;

namespace DorlaTo.Shop.Control
{
    [ToolboxBitmap(typeof(Control.FixedBackgroundFlowLayoutPanel))]
    [ToolboxItem(true)]
    public class FixedBackgroundFlowLayoutPanel : FlowLayoutPanel
    {
        public FixedBackgroundFlowLayoutPanel()
        {
            DoubleBuffered = true;
        }

        [DefaultValue(false)]
        [Category("Appearance")]
        public bool FixedBackground
        {
            get { return bolFixedBackground; }
            set { bolFixedBackground = value; }
        }

        //通过Win API 获得当前系统的窗口拖放设置信息
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
        static extern bool NativeSystemParametersInfoGetBool(int action, uint param, ref bool vparam, uint init);

        /// <summary>
        /// user32只在Windows上有；别的系统（Mono）当作查询失败
        /// </summary>
        static bool SystemParametersInfoGetBool(int action, uint param, ref bool vparam, uint init)
        {
            // On other platforms the native call is skipped and false is returned, which callers
            // treat as a failed query.
            return Environment.OSVersion.Platform == PlatformID.Win32NT && NativeSystemParametersInfoGetBool(action, param, ref vparam, init);
        }
        const int SPI_GETDRAGFULLWINDOWS = 38;

        bool bolDragFullWindows; //用于保存拖放设置信息的变量
        bool bolFixedBackground;
        protected override void OnHandleCreated(EventArgs e)
        {
            // A failed query leaves the value false, so WndProc then takes the branch that
            // re-sends the thumb-drag message.
            bolDragFullWindows = false; // 初始赋值
            if (!SystemParametersInfoGetBool(SPI_GETDRAGFULLWINDOWS, 0, ref bolDragFullWindows, 0))
            {
                bolDragFullWindows = false;
            }

            base.OnHandleCreated(e);

        }
        /// <summary>
        /// Height of one shelf row, remeasured from the first visible child on each background
        /// paint; 205 is used only until such a child has been measured.
        /// </summary>
        private int PnlHeight = 205;
        protected override void CreateHandle()
        {
            // If base creation throws, the exception is swallowed and, when there is still no
            // handle, RecreateHandle is tried once from the finally block.
            if (!IsHandleCreated)
            {
                try
                {
                    base.CreateHandle();
                }
                catch { }
                finally
                {
                    if (!IsHandleCreated)
                        RecreateHandle();
                }
            }
        }
        #region ############################窗口消息###################################################
        [DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
        private static extern bool NativeLockWindowUpdate(IntPtr hWnd);       //禁止重绘

        /// <summary>
        /// 只在Windows上冻结窗口重绘，别的系统（Mono）不做
        /// </summary>
        private static bool LockWindowUpdate(IntPtr hWnd)
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && NativeLockWindowUpdate(hWnd);
        }
        #endregion
        private bool _splitBookcase = false;
        [DefaultValue(false)]
        [Category("Appearance")]
        public bool splitBookcase
        {
            get { return _splitBookcase; }
            set { _splitBookcase = value; }
        }
        private bool _showShadow = false;
        [DefaultValue(false)]
        [Category("Appearance")]
        public bool showShadow
        {
            get { return _showShadow; }
            set { _showShadow = value; }
        }
        private System.Drawing.Image myBgImage = null;
        [Category("Appearance")]
        public System.Drawing.Image LogonImage
        {
            get { return myBgImage; }
            set { myBgImage = value; }
        }
        private System.Drawing.Image myDrawLineImage = null;
        [Category("Appearance")]
        public System.Drawing.Image DrawLineImage
        {
            get { return myDrawLineImage; }
            set { myDrawLineImage = value; }
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (myBgImage != null)
            {
                // The image is anchored to the bottom-left corner at its own pixel size: with a
                // 400-pixel-high client and a 100-pixel-high image it covers rows 300 to 399.
                RectangleF rect = new RectangleF(0, this.ClientSize.Height - myBgImage.Height, myBgImage.Width, myBgImage.Height);
                RectangleF rect2 = new RectangleF(0, 0, myBgImage.Width, myBgImage.Height);
                GraphicsUnit m = GraphicsUnit.Pixel;
                e.Graphics.DrawImage(myBgImage, rect, rect2, m);
            }
            if (_showShadow)
            {
                Rectangle rect = this.ClientRectangle;
                Rectangle rect2 = this.ClientRectangle;
                // The fill is inset 2 pixels per side in white at alpha 0x82 (130 of 255); the
                // border below is inset 1 pixel and drawn with a 2-pixel semi-transparent pen.
                rect.X += 2;
                rect.Y += 2;
                rect.Width -= 4;
                rect.Height -= 4;
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0x82, Color.White)), rect);
                rect2.X += 1;
                rect2.Y += 1;
                rect2.Width -= 2;
                rect2.Height -= 3;
                e.Graphics.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(100, ColorTranslator.FromHtml("#beb3a9"))), 2f), rect2);
            }
            int h = -3;
            // DrawLineImage only switches the strips on; the strips themselves come from the three
            // shelf bitmaps in the image resources.
            if (DrawLineImage != null && _splitBookcase)
            {

                Bitmap b_l = DorlaTo.Common.Res.ImageResource.bookshelf_bookcase_iconview_l;
                Bitmap b_c = DorlaTo.Common.Res.ImageResource.bookshelf_bookcase_iconview_c;
                Bitmap b_r = DorlaTo.Common.Res.ImageResource.bookshelf_bookcase_iconview_r;

                // Takes the first child in collection order whose bottom edge is below the client
                // top, in a flow panel the first row still showing. Example: a child at Y 10, 180
                // high with 3-pixel top and bottom margins gives PnlHeight 186 and h = 10 + 180 +
                // 3 - 25 = 168.
                foreach (System.Windows.Forms.Control ctl in this.Controls)
                {
                    if (ctl.Location.Y + ctl.Height > 0)
                    {
                        PnlHeight = ctl.Height + (ctl.Margin.Top + ctl.Margin.Bottom);
                        h = ctl.Location.Y + ctl.Height+ctl.Margin.Bottom - 25;
                        break;
                    }
                }
                int j = 0;
                for (int i = h; i < this.Height; i += PnlHeight)
                {
                  
                    // The 12-pixel shift changes the loop variable itself, so it moves every later
                    // strip too: with h 168 and PnlHeight 186 strips start at 156, 342, 528. When
                    // no visible child was found h is still -3, so the first pass at -15 draws
                    // nothing and strips start at -15 plus PnlHeight.
                    if (j == 0)
                    {
                        i -= 12;
                    }
                    if (h == -3)
                    {
                        h = 0;
                        j++;
                        continue;
                    }

                    // Each strip is 60 pixels high from x 10 to the right edge: left cap at its
                    // own width, centre bitmap tiled across the middle, right cap flush with the
                    // right end.
                    Rectangle rect = new Rectangle(10, i, this.Width - 10, 60);
                    e.Graphics.DrawImage(b_l, new Rectangle(rect.X, rect.Y, b_l.Width, rect.Height));

                    FillPattern(e.Graphics, b_c, new Rectangle(rect.X + b_l.Width, rect.Y, rect.Width - b_l.Width - b_r.Width, rect.Height));

                    e.Graphics.DrawImage(b_r, new Rectangle(rect.X + rect.Width - b_r.Width, rect.Y, b_r.Width, rect.Height));
                    j++;
                }
            }
        }
        /// <summary>
        /// Tiles from the rectangle's top-left corner and crops the last column and row by drawing
        /// only the matching part of the source: a 25-pixel-wide area with a 10-pixel tile draws
        /// widths 10, 10 and 5.
        /// </summary>
        void FillPattern(Graphics g, Image image, System.Drawing.Rectangle rect)
        {
            for (int x = rect.X; x < rect.Right; x += image.Width)
            {
                for (int y = rect.Y; y < rect.Bottom; y += image.Height)
                {
                    Rectangle dest = new Rectangle(x, y, Math.Min(image.Width, rect.Right - x), Math.Min(image.Height, rect.Bottom - y));
                    Rectangle source = new Rectangle(0, 0, dest.Width, dest.Height);
                    g.DrawImage(image, dest, source, GraphicsUnit.Pixel);
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Updates are frozen while the base handler scrolls, then released and the whole panel
            // invalidated, so the background is repainted at its fixed place.
            if (bolFixedBackground)
            {
                LockWindowUpdate(this.Handle);
                base.OnMouseWheel(e);
                LockWindowUpdate(IntPtr.Zero);
                this.Invalidate();
            }
            else
                base.OnMouseWheel(e);

        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            if (bolFixedBackground)
            {
                // During a thumb drag the lock is lifted, the panel repainted at once, and the
                // lock set again while the drag goes on; any other scroll type just lifts the lock
                // and queues a repaint.
                if (se.Type == ScrollEventType.ThumbTrack)
                {
                    LockWindowUpdate(IntPtr.Zero);
                    this.Refresh();
                    LockWindowUpdate(this.Handle);
                }
                else
                {
                    LockWindowUpdate(IntPtr.Zero);
                    this.Invalidate();
                }
            }

            base.OnScroll(se);
        }

        protected override void WndProc(ref Message m)
        {
            if (bolFixedBackground)
            {
                if (m.HWnd == this.Handle)
                {
                    if (m.Msg == 0x114 || m.Msg == 0x115)   //WM_HSCROLL || WM_VSCROLL
                    {
                        int nScrollCode = (int)m.WParam;
                        // The low four bits of wParam hold the scroll code and 5 marks a thumb
                        // drag; other codes pass on unchanged.
                        if ((nScrollCode & 0xF) == 5)       //滚动条ThumbTrack状态
                        {
                            base.WndProc(ref m);
                            if (!bolDragFullWindows)    //如果拖动整个窗口内容的选项被禁用，就重绘背景。
                            {
                                // Decrementing the whole wParam lowers only the scroll code from 5
                                // to 4, leaving the higher bits as they were, and the base handler
                                // then runs a second time with that code.
                                nScrollCode--;
                                m.WParam = new IntPtr(nScrollCode); //设一个无效命令
                                base.WndProc(ref m);
                            }
                        }
                        else
                            base.WndProc(ref m);
                    }
                    else
                        base.WndProc(ref m);
                }
                else
                    base.WndProc(ref m);
            }
            else
                base.WndProc(ref m);
        }
    }
}
