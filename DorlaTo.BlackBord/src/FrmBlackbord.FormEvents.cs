/*
 * Handles the blackboard form's UI events: renaming and switching boards from a pop-up list,
 * switching between pen and eraser, launching and killing external math-tool programs, saving and
 * clearing, window sizing and moving, and adding, deleting and selecting pages through the
 * thumbnail form. Page data lives in two dictionaries keyed by page index: _dicbordPageList holds
 * shape lists and _dicbordPanelList holds drawing panels. When a stroke ends or a page is cleared,
 * the panel's ThumImage and ThumByte are recaptured, the panel is re-inserted under its Tag index,
 * and the thumbnail form refreshes that index. Deleting or inserting a page first stages
 * renumbered copies in TempdicbordPageList and TempdicbordPanelList and then calls a
 * page-navigation handler; DeleteDataUpdate and AddDataUpdate merge the staged copies back into
 * the live dictionaries. The list form's Deactivate handler closes the list, so it is detached
 * while modal dialogs are shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using DorlaTo.BlackBord.controls;
using DorlaTo.BlackBord.views;
using DorlaTo.Common.Controls;
using System.Threading;
using System.IO;
using Ionic.Zip;
using DorlaTo.BlackBord.Services;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DorlaTo.BlackBord
{
    public partial class FrmBlackbord : Form
    {
        /// <summary>
        /// 板书重命名
        /// </summary>
        private void item_Editevent(object sender, EventArgs e)
        {
            // Detach the list's Deactivate handler while the rename dialog is modal. Otherwise
            // focus moving to the dialog would run _frmBordList_Deactivate, which closes and nulls
            // _frmBordList, and the re-subscribe at the end would hit a null reference.
            _frmBordList.Deactivate -= new EventHandler(_frmBordList_Deactivate);
            UcbordListItem item = (UcbordListItem)sender;
            // The item's Tag holds the board ID used as the key into _dicbordList. The dialog
            // starts with the current name and, on OK, returns the new name in its Tag.
            MessageBoxForBb msgBox = new MessageBoxForBb(0, _dicbordList[item.Tag.ToString()].name);
            msgBox.TopMost = true;
            DialogResult result = msgBox.ShowDialog();
            // The in-memory name changes only when the user confirms and the data service reports
            // that the rename succeeded, so a failed rename leaves the list as it was.
            if (result == DialogResult.OK && BlackDataService.Instance.ChangeBlackPageName(_dicbordList[item.Tag.ToString()], msgBox.Tag.ToString()))
            {
                _dicbordList[item.Tag.ToString()].name = msgBox.Tag.ToString();
                // Rebuild the list items and the title, which has the form name (page/total); for
                // example, page index 2 of 5 pages shows "name (3/5)".
                CreateBanShuList();
                lblbordTile.Text = _currenModel.name + " (" + (_currentPageIndex + 1) + "/" + _dicbordPageList.Count + ")";
            }
            _frmBordList.Deactivate += new EventHandler(_frmBordList_Deactivate);
        }

        /// <summary>
        /// 板书列表中选择板书
        /// </summary>
        private void item_selectedevent(object sender, EventArgs e)
        {
            UcbordListItem item = (UcbordListItem)sender;
            // Picking the board that is already current does nothing.
            if (_currenModel.ID != item.Tag.ToString())
            {
                _frmBordList.Deactivate -= new EventHandler(_frmBordList_Deactivate);
                // The switch goes ahead only when IsChangeForSave(false) returns true.
                if (IsChangeForSave(false))
                {
                    if (_frmBordList != null)
                    {
                        _frmBordList.SetItemstatu();
                    }
                    // Move the selection flag from the old model to the picked one, and discard
                    // unsaved content on the current panel before _currenModel is replaced.
                    _currenModel.IsSelect = false;
                    item.IsSelect = true;
                    ClearNoSaveContent(_currentpnl);
                    _currenModel = _dicbordList[item.Tag.ToString()];
                    _currenModel.IsSelect = true;
                    CreateChangepPanl();
                    SetPageBord(_mainpnl.Height);
                    // Recount totals for the new board: the page count comes from Dicpagelist, and
                    // the shape count is the sum of each page's list length. For example, pages
                    // holding 3, 0 and 5 shapes give 3 pages and 8 shapes.
                    _currentCountShape = 0;
                    _currentCountPgae = _currenModel.Dicpagelist.Count;
                    foreach (int key in _currenModel.Dicpagelist.Keys)
                    {
                        _currentCountShape += _currenModel.Dicpagelist[key].Count;
                    }
                    // isNext and the enabled _MyTimerBlackbord carry the board load on into the
                    // timer's tick; the page index restarts at the first page.
                    isNext = true;
                    _MyTimerBlackbord.Enabled = true;
                    _frmBordList.Deactivate += new EventHandler(_frmBordList_Deactivate);
                    _currentPageIndex = 0;
                }
            }
        }

        /// <summary>
        /// 打开压缩包中读取的板书
        /// </summary>
        private void OpenFileByZhengJing()
        {
            // The zip path's file name, without its extension, is compared with the current board
            // ID to tell whether the archive holds the board that is already open.
            string fileName = Path.GetFileNameWithoutExtension(BlackDataService.ReadZipFilepath);
            if (_currenModel.ID != fileName)
            {
                if (IsChangeForSave(false))
                {
                    _currenModel.IsSelect = false;
                    ClearNoSaveContent(_currentpnl);
                    // Clear the board list and reload it through GetBlackDataEx. The loop leaves
                    // _currenModel set to the last value enumerated, which is the single board
                    // when the reload yields exactly one.
                    _dicbordList.Clear();
                    GetBlackDataEx();
                    foreach (BlackBordModel model in _dicbordList.Values)
                    {
                        _currenModel = model;
                    }
                    _currenModel.IsSelect = true;
                    CreateChangepPanl();
                    SetPageBord(_mainpnl.Height);
                    // Counting totals and restarting the load timer work the same way as in
                    // item_selectedevent.
                    _currentCountShape = 0;
                    _currentCountPgae = _currenModel.Dicpagelist.Count;
                    foreach (int key in _currenModel.Dicpagelist.Keys)
                    {
                        _currentCountShape += _currenModel.Dicpagelist[key].Count;
                    }
                    isNext = true;
                    _MyTimerBlackbord.Enabled = true;
                    _currentPageIndex = 0;
                }
            }
            else
            {
                // The same board is already open, so restore the window state saved before
                // minimising and bring the form to the front.
                WindowState = _FrmState;
                base.Show();
                Activate();
            }
        }

        /// <summary>
        /// Starts a file through the shell. Any exception, for example from a missing tool program,
        /// is caught and ignored, so tool buttons do not throw from here.
        /// </summary>
        private void SartApp(string filename)
        {
            try
            {
                Process.Start(filename);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 工具目录
        /// </summary>
        private string GetToolDir
        {
            get
            {
                // Tool programs sit in a "tool" folder under appRoot.
                return Path.Combine(appRoot, "tool");
            }
        }

        /// <summary>
        /// 量角器
        /// </summary>
        private void _frmTool_LiangJiaoQiEvent(object sender, EventArgs e)
        {
            // Reset to the pen first, which also tears down any eraser refresh timer. Then start
            // tool\mathtool\ followed by the file name held in LiangJiaoQi.
            _frmTool_PenEvent(null, null);
            string path = Path.Combine(GetToolDir, string.Format("mathtool\\{0}", LiangJiaoQi));
            SartApp(path);
        }

        /// <summary>
        /// 三角板
        /// </summary>
        private void _frmTool_SanJiaoBanEvent(object sender, EventArgs e)
        {
            // Same sequence as the other math tools, using the file name in SanJiaoBan.
            _frmTool_PenEvent(null, null);
            string path = Path.Combine(GetToolDir, string.Format("mathtool\\{0}", SanJiaoBan));
            SartApp(path);
        }

        /// <summary>
        /// 直尺
        /// </summary>
        private void _frmTool_RuleEvent(object sender, EventArgs e)
        {
            // Same sequence as the other math tools, using the file name in ZhiChi.
            _frmTool_PenEvent(null, null);
            string path = Path.Combine(GetToolDir, string.Format("mathtool\\{0}", ZhiChi));
            SartApp(path);
        }

        private void pnl_EndDrawEvent(object sender, EventArgs e)
        {
            // After a stroke ends, refresh the panel's ThumImage from CaptureWindows.GetWindow and
            // its byte form ThumByte. Capture errors are only logged, so the dictionary update
            // below still runs.
            TransPanel pnl = (TransPanel)sender;
            try
            {
                pnl.ThumImage = DorlaTo.BlackBord.Services.CaptureWindows.GetWindow(pnl.Handle);
                pnl.ThumByte = DorlaTo.BlackBord.Services.CaptureWindows.ImageToBytes(pnl.ThumImage);
            }
            catch (Exception ex)
            {
                _logger.Info(ex.Message + ":" + ex.StackTrace);
            }
            // Remove followed by Add replaces the entry keyed by the panel's Tag page index. Add
            // alone would throw on an existing key, while Remove on a missing key just returns
            // false.
            _dicbordPanelList.Remove(Convert.ToInt32(pnl.Tag.ToString()));
            _dicbordPanelList.Add(Convert.ToInt32(pnl.Tag.ToString()), pnl);
            if (_thumFrm != null)
            {
                _thumFrm.RefreshImage(Convert.ToInt32(pnl.Tag.ToString()));
            }
        }

        private void FrmBlackbord_Load(object sender, EventArgs e)
        {
            // InitImage and StarMethod run before _MyLoadToolBar is enabled; that timer's first
            // tick builds the toolbar images once.
            InitImage();
            StarMethod();
            _MyLoadToolBar.Enabled = true;
            try
            {
                // ts1 is the start timestamp. The elapsed load time is logged as its separate
                // minute, second and millisecond parts; for example, 1.25 s logs 0, 1 and 250.
                TimeSpan ts2 = new TimeSpan(DateTime.Now.Ticks);
                _logger.Info(string.Format("打开黑板花费时间：{0}分:{1}秒:{2}毫秒", ts2.Subtract(ts1).Minutes, ts2.Subtract(ts1).Seconds, ts2.Subtract(ts1).Milliseconds));
            }
            catch (Exception ex)
            {
                _logger.Debug(ex.Message + ":" + ex.StackTrace);
            }
        }

        private void _frmTool_Activated(object sender, EventArgs e)
        {
            // Show the tool form again whenever it is activated.
            if (_frmTool != null)
            {
                _frmTool.Visible = true;
            }
        }

        /// <summary>
        /// 板擦
        /// </summary>
        private void _frmTool_BancaEvent(object sender, EventArgs e)
        {
            // Unhook the panel while its current shape and mode are replaced, and install the hook
            // again at the end.
            _currentpnl.UNInstallHook();
            // A one-second timer whose tick refreshes _mainpnl. _frmTool_PenEvent detaches its
            // handler and discards it when the pen is chosen again.
            _myBanRefresh = new System.Windows.Forms.Timer();
            _myBanRefresh.Interval = 1000;
            _myBanRefresh.Tick += new EventHandler(_myBanRefresh_Tick);
            btnpen.Selected = false;
            // The eraser is a new Shape0 with a 32-character ID (a lower-case GUID with hyphens
            // removed), width 55 and colour RGB(58, 114, 93), flagged IsEraser and drawn in Eraser
            // mode.
            _currentpnl.DrawObj.CurrentShape = new Shape0();
            _currentpnl.DrawObj.CurrentShape.ID = Guid.NewGuid().ToString().ToLower().Replace("-", "");
            _currentpnl.DrawObj.CurrentShape.IsEraser = true;
            _currentpnl.DrawObj.CurrentShape.Width = 55f;
            _currentpnl.DrawObj.CurrentShape.Color = Color.FromArgb(58, 114, 93);
            _currentpnl.DrawObj.dmode = dModes.Eraser;
            _currentpnl.InstallHook();
        }

        private void _myBanRefresh_Tick(object sender, EventArgs e)
        {
            _mainpnl.Refresh();
        }

        /// <summary>
        /// 打开板书列表
        /// </summary>
        private void _frmTool_ListEvent(object sender, EventArgs e)
        {
            // Reset to the pen and set _IsClose before the list opens; the list's Deactivate
            // handler clears _IsClose again.
            _frmTool_PenEvent(null, null);
            _IsClose = true;
            // Board data is loaded only the first time the list opens with an empty _dicbordList.
            if (_dicbordList.Count == 0)
            {
                GetBlackData();
            }
            pnlThum.Visible = false;
            // A new list form is built each time. It is closed and nulled either in its Deactivate
            // handler or in the new-board handler.
            _frmBordList = new FrmBordList();
            _frmBordList.OwnerControl = this;
            _frmBordList.OwnerBtnclick = pnlbottommiddle;
            _frmBordList.Deactivate += new EventHandler(_frmBordList_Deactivate);
            _frmBordList.NewPageEvent += new EventHandler<EventArgs>(_frmBordList_NewPageEvent);
            _frmBordList.TopMost = true;
            CreateBanShuList();
            _frmBordList.Show();
        }

        /// <summary>
        /// 画笔
        /// </summary>
        private void _frmTool_PenEvent(object sender, EventArgs e)
        {
            // If an eraser refresh timer exists, unhook its Tick handler, stop it and drop the
            // reference.
            if (_myBanRefresh != null)
            {
                _myBanRefresh.Tick -= new EventHandler(_myBanRefresh_Tick);
                _myBanRefresh.Enabled = false;
                _myBanRefresh = null;
            }
            btnbanca.Selected = false;
            btnpen.Selected = true;
            // The pen is a new Shape0 with a fresh hyphen-free GUID ID, width 6 and LightGray
            // colour, drawn in Brush mode.
            _currentpnl.DrawObj.CurrentShape = new Shape0();
            _currentpnl.DrawObj.CurrentShape.ID = Guid.NewGuid().ToString().ToLower().Replace("-", "");
            _currentpnl.DrawObj.CurrentShape.IsEraser = false;
            _currentpnl.DrawObj.CurrentShape.Width = 6f;
            _currentpnl.DrawObj.CurrentShape.Color = Color.LightGray;
            _currentpnl.DrawObj.dmode = dModes.Brush;
        }

        /// <summary>
        /// 保存板书
        /// </summary>
        private void _frmTool_SaveEvent(object sender, EventArgs e)
        {
            // Reset to the pen and run ShapeStatue before deciding how to save.
            _frmTool_PenEvent(null, null);
            ShapeStatue();
            // A board already marked IsSave is saved directly. A new board first asks for a name
            // through dialog mode 2 with a default name, and is saved only on OK.
            if (_currenModel.IsSave)
            {
                SaveBb();
                return;
            }
            MessageBoxForBb msgBox = new MessageBoxForBb(2, "新建板书一");
            DialogResult result = msgBox.ShowDialog();
            if (result == DialogResult.OK)
            {
                _currenModel.name = msgBox.Tag.ToString();
                SaveBb();
            }
        }

        /// <summary>
        /// 清空当前页面
        /// </summary>
        private void _frmTool_ClearEvent(object sender, EventArgs e)
        {
            try
            {
                // Clear the stored shapes, the in-progress shape and the child controls. Then
                // paint the matching part of the form's background image over the panel, using the
                // panel's bounds inside the form as the source. For example, a panel at (10, 40)
                // sized 800x600 copies source (10, 40, 800, 600) onto (0, 0, 800, 600).
                _currentpnl.DrawObj.ListShape.Clear();
                _currentpnl.DrawObj.CurrentShape.Clear();
                _currentpnl.Controls.Clear();
                _currentpnl.DrawObj.Refresh(null);
                Graphics g = _currentpnl.CreateGraphics();
                g.DrawImage(this.BackgroundImage, new RectangleF(0f, 0f, _currentpnl.Width, _currentpnl.Height), new RectangleF(_currentpnl.Location.X, _currentpnl.Location.Y, _currentpnl.Width, _currentpnl.Height), GraphicsUnit.Pixel);
                _currentpnl.Refresh();
                this.Refresh();
                // Dispose the Graphics object created for the one-off background paint once both
                // refreshes are done.
                g.Dispose();
                try
                {
                    // Recapture the thumbnail so the cleared page shows up in the thumbnail form.
                    // As in pnl_EndDrawEvent, the panel is then re-inserted under its Tag index.
                    _currentpnl.ThumImage = DorlaTo.BlackBord.Services.CaptureWindows.GetWindow(_currentpnl.Handle);
                    _currentpnl.ThumByte = DorlaTo.BlackBord.Services.CaptureWindows.ImageToBytes(_currentpnl.ThumImage);
                }
                catch (Exception ex)
                {
                    _logger.Info(ex.Message + ":" + ex.StackTrace);
                }
                _dicbordPanelList.Remove(Convert.ToInt32(_currentpnl.Tag.ToString()));
                _dicbordPanelList.Add(Convert.ToInt32(_currentpnl.Tag.ToString()), _currentpnl);
                if (_thumFrm != null)
                {
                    _thumFrm.RefreshImage(Convert.ToInt32(_currentpnl.Tag.ToString()));
                }
            }
            catch (Exception)
            {
            }
        }

        private void FrmBlackbord_FormClosed(object sender, FormClosedEventArgs e)
        {
            // On close, kill the math tool processes and release images, disposing and nulling
            // bimag and simag, then unregister events.
            CloseExe();
            clearImage();
            if (bimag != null)
            {
                bimag.Dispose();
                bimag = null;
            }
            if (simag != null)
            {
                simag.Dispose();
                simag = null;
            }
            UnRegisterEvent();
        }

        private void pbtnmin_Click(object sender, EventArgs e)
        {
            // Keep the state from before minimising in _FrmState, so OpenFileByZhengJing can
            // restore it later.
            _FrmState = WindowState;
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// 窗口大小改变时重绘背景
        /// </summary>
        private void SizeChangeClearBG()
        {
            try
            {
                // Repaint the panel's background from the matching region of the form's background
                // image, as the clear handler does, but keep the stored shapes. Errors are
                // ignored.
                _currentpnl.DrawObj.Refresh(null);
                Graphics g = _currentpnl.CreateGraphics();
                g.DrawImage(this.BackgroundImage, new RectangleF(0f, 0f, _currentpnl.Width, _currentpnl.Height), new RectangleF(_currentpnl.Location.X, _currentpnl.Location.Y, _currentpnl.Width, _currentpnl.Height), GraphicsUnit.Pixel);
                _currentpnl.Refresh();
                this.Refresh();
                g.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 最大化/还原
        /// </summary>
        private void btnsize_Click(object sender, EventArgs e)
        {
            // Hide the thumbnail panel and set IsSizeChange. Switching between Maximized and
            // Normal resets Region before SetWindowRegion rebuilds it, and places pictureButtonEx6
            // at y 190 when maximised and y 210 when normal.
            pnlThum.Visible = false;
            IsSizeChange = true;
            if (WindowState == FormWindowState.Normal)
            {
                WindowState = FormWindowState.Maximized;
                btnNormal.Visible = true;
                btnNormal.Visible = false;
                this.Region = null;
                SetWindowRegion();
                pictureButtonEx6.Location = new Point(200, 190);
            }
            else
            {
                btnNormal.Visible = false;
                btnNormal.Visible = true;
                WindowState = FormWindowState.Normal;
                this.Region = null;
                SetWindowRegion();
                pictureButtonEx6.Location = new Point(200, 210);
            }
            // Both size buttons are disabled, and the cached main-panel size is updated to the new
            // layout.
            btnSize.Enabled = false;
            btnNormal.Enabled = false;
            _thisHeigth = _mainpnl.Height;
            _thiswidth = _mainpnl.Width;
            if (_currentpnl != null)
            {
                // Make the current panel fill _mainpnl, repaint its background at once, and redraw
                // its shapes on a BackgroundWorker.
                _currentpnl.Size = new Size(_mainpnl.Width, _mainpnl.Height);
                SizeChangeClearBG();
                Bw = new BackgroundWorker();
                Bw.DoWork += new DoWorkEventHandler(Bw_DoWork);
                Bw.RunWorkerAsync();
            }
            _FrmState = WindowState;
        }

        private void Bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Wait 50 ms, then redraw the current panel. The worker then detaches its own handler
            // and clears Bw, so the next size toggle creates a new worker.
            Thread.Sleep(50);
            ReDrawPageEx(_currentpnl);
            Bw.DoWork -= new DoWorkEventHandler(Bw_DoWork);
            Bw = null;
        }

        private void FrmBlackbord_SizeChanged(object sender, EventArgs e)
        {
            // Keep the tool form aligned and cache the main panel's new size.
            if (_frmTool != null)
            {
                _frmTool.adjust();
            }
            _thisHeigth = _mainpnl.Height;
            _thiswidth = _mainpnl.Width;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Set _IsClose and reset the cursor before Close. Close runs FrmBlackbord_FormClosing,
            // which can still cancel.
            _IsClose = true;
            _currentpnl.Cursor = Cursors.Default;
            Close();
        }

        /// <summary>
        /// 关闭打开的数学工具
        /// </summary>
        private void CloseExe()
        {
            // Kill every running process named after each math tool: protractor, set square and
            // ruler.
            Process[] protractors = Process.GetProcessesByName("量角器");
            foreach (Process process in protractors)
            {
                process.Kill();
            }
            Process[] setSquares = Process.GetProcessesByName("三角板");
            foreach (Process process in setSquares)
            {
                process.Kill();
            }
            Process[] rulers = Process.GetProcessesByName("直尺");
            foreach (Process process in rulers)
            {
                process.Kill();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // After a left press while the form is not maximised, the first move releases mouse
            // capture and sends WM_SYSCOMMAND with the value shown to the form's handle. Clearing
            // isMouseDown limits this to one message per press.
            base.OnMouseMove(e);
            if (isMouseDown)
            {
                FrmBaseBigMsgDlg.ReleaseCapture();
                FrmBaseBigMsgDlg.SendMessage(this.Handle, WM_SYSCOMMAND, 61458, 0);
                isMouseDown = false;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // When maximised, presses are ignored, so isMouseDown never gets set and OnMouseMove
            // sends nothing.
            if (WindowState == FormWindowState.Maximized)
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = false;
            }
        }

        /// <summary>
        /// 板书列表中新建板书
        /// </summary>
        private void _frmBordList_NewPageEvent(object sender, EventArgs e)
        {
            // Close and discard the list form first, detaching both handlers so closing it does
            // not re-enter _frmBordList_Deactivate.
            if (_frmBordList != null)
            {
                _frmBordList.Deactivate -= new EventHandler(_frmBordList_Deactivate);
                _frmBordList.NewPageEvent -= new EventHandler<EventArgs>(_frmBordList_NewPageEvent);
                _frmBordList.Close();
                _frmBordList = null;
            }
            if (IsChangeForSave(false))
            {
                if (_frmBordList != null)
                {
                    _frmBordList.SetItemstatu();
                }
                _currenModel.IsSelect = false;
                // A new board is created only if the save check passes. After NewPage(false)
                // succeeds, the timer-driven load runs as it does when switching boards.
                if (NewPage(false))
                {
                    SetPageBord(_mainpnl.Height);
                    isNext = true;
                    _MyTimerBlackbord.Enabled = true;
                }
            }
        }

        private void _frmBordList_Deactivate(object sender, EventArgs e)
        {
            // Losing focus closes the list form. Both handlers are detached first and the field is
            // nulled, which is why other code checks _frmBordList for null before using it.
            _IsClose = false;
            _frmBordList.Deactivate -= new EventHandler(_frmBordList_Deactivate);
            _frmBordList.NewPageEvent -= new EventHandler<EventArgs>(_frmBordList_NewPageEvent);
            _frmBordList.Close();
            _frmBordList = null;
        }

        private void FrmBlackbord_LocationChanged(object sender, EventArgs e)
        {
            // Keep the attached list and tool forms positioned with the board form when it moves.
            if (_frmBordList != null)
            {
                _frmBordList.adjust();
            }
            if (_frmTool != null)
            {
                _frmTool.adjust();
            }
        }

        private void pboxTopmiddle_MouseDown(object sender, MouseEventArgs e)
        {
            // A press on the top strip in Normal state releases capture and sends the same
            // WM_SYSCOMMAND as OnMouseMove.
            if (WindowState == FormWindowState.Normal)
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_SYSCOMMAND, 61458, 0);
            }
        }

        private void FrmBlackbord_Deactivate(object sender, EventArgs e)
        {
            // Hide the tool form when the board form loses focus. IsSizeChange is cleared only
            // when the cursor is outside the form's bounds; for example, a form at (100, 100)
            // sized 800x600 clears it for a cursor at x 950.
            if (_frmTool != null)
            {
                _frmTool.Visible = false;
            }
            Point mouse = Control.MousePosition;
            if (mouse.X < Location.X || mouse.X > Location.X + this.Width || mouse.Y < Location.Y || mouse.Y > Location.Y + this.Height)
            {
                IsSizeChange = false;
            }
        }

        private void _mytimerClose_Tick(object sender, EventArgs e)
        {
            // Turn off _mytimerSkip, then recapture the current panel's thumbnail and replace its
            // dictionary entry. _thumFrm is used without a null check, so this tick needs the
            // thumbnail form to exist.
            _mytimerSkip.Enabled = false;
            try
            {
                _currentpnl.ThumImage = DorlaTo.BlackBord.Services.CaptureWindows.GetWindow(_currentpnl.Handle);
                _currentpnl.ThumByte = DorlaTo.BlackBord.Services.CaptureWindows.ImageToBytes(_currentpnl.ThumImage);
            }
            catch (Exception ex)
            {
                _logger.Info(ex.Message + ":" + ex.StackTrace);
            }
            _dicbordPanelList.Remove(Convert.ToInt32(_currentpnl.Tag.ToString()));
            _dicbordPanelList.Add(Convert.ToInt32(_currentpnl.Tag.ToString()), _currentpnl);
            _thumFrm.RefreshImage(Convert.ToInt32(_currentpnl.Tag.ToString()));
        }

        private void _MyLoadToolBar_Tick(object sender, EventArgs e)
        {
            // Disable the timer at once so the toolbar images are built on the first tick only.
            _MyLoadToolBar.Enabled = false;
            InitImageToolBar();
        }

        private void FrmBlackbord_Activated(object sender, EventArgs e)
        {
            // Show the tool form again and mark the thumbnail form as shown.
            if (_frmTool != null)
            {
                _frmTool.Visible = true;
            }
            if (_thumFrm != null)
            {
                _thumFrm.IsShow = true;
            }
        }

        private void pboxTopmiddle_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void FrmBlackbord_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled, and _IsClose reset, when IsChangeForSave(true) returns false.
            if (!IsChangeForSave(true))
            {
                _IsClose = false;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 创建缩略图窗口
        /// </summary>
        private void OpenThum()
        {
            // The thumbnail form is hosted as a non-top-level child inside pnlThum, 140 wide and 6
            // less than pnlThum's height. It shares the live _dicbordPanelList and starts at the
            // current page; its add, delete, select and close events go to the handlers below.
            _thumFrm = new ThumFrm(_dicbordPanelList, _currentPageIndex);
            _thumFrm.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _thumFrm.Size = new Size(140, pnlThum.Height - 6);
            _thumFrm.TopMost = true;
            _thumFrm.TopLevel = false;
            _thumFrm.Location = new Point(0, 0);
            _thumFrm.OwnerControl = this;
            _thumFrm.OwnerBtnclick = btnpen;
            _thumFrm.IsShow = true;
            _thumFrm.AddEvent += new EventHandler<EventArgs>(_thumFrm_AddEvent);
            _thumFrm.DeleteEvent += new EventHandler<EventArgs>(_thumFrm_DeleteEvent);
            _thumFrm.SelectEvent += new EventHandler<EventArgs>(_thumFrm_SelectEvent);
            _thumFrm.CloseEvent += new EventHandler<EventArgs>(_thumFrm_CloseEvent);
            _thumFrm.Visible = true;
            pnlThum.Controls.Add(_thumFrm);
            _thumFrm.Show();
        }

        private void _thumFrm_CloseEvent(object sender, EventArgs e)
        {
            pnlThum.Visible = false;
        }

        /// <summary>
        /// 显示/隐藏缩略图
        /// </summary>
        private void btnThum_Click(object sender, EventArgs e)
        {
            // The thumbnail form is created on first use. A null sender marks an internal call: if
            // the panel is visible it only refreshes the current page's thumbnail, and if hidden
            // it does nothing. A real click toggles visibility and refreshes when showing.
            if (_thumFrm == null)
            {
                OpenThum();
            }
            if (!pnlThum.Visible)
            {
                if (sender != null)
                {
                    pnlThum.Visible = true;
                    try
                    {
                        _currentpnl.ThumImage = DorlaTo.BlackBord.Services.CaptureWindows.GetWindow(_currentpnl.Handle);
                        _currentpnl.ThumByte = DorlaTo.BlackBord.Services.CaptureWindows.ImageToBytes(_currentpnl.ThumImage);
                    }
                    catch (Exception ex)
                    {
                        _logger.Info(ex.Message + ":" + ex.StackTrace);
                    }
                    _thumFrm.Refresh(_currentPageIndex);
                }
            }
            else
            {
                if (sender == null)
                {
                    try
                    {
                        _currentpnl.ThumImage = DorlaTo.BlackBord.Services.CaptureWindows.GetWindow(_currentpnl.Handle);
                        _currentpnl.ThumByte = DorlaTo.BlackBord.Services.CaptureWindows.ImageToBytes(_currentpnl.ThumImage);
                    }
                    catch (Exception ex)
                    {
                        _logger.Info(ex.Message + ":" + ex.StackTrace);
                    }
                    _thumFrm.Refresh(_currentPageIndex);
                    return;
                }
                pnlThum.Visible = false;
            }
        }

        private void _thumFrm_SelectEvent(object sender, EventArgs e)
        {
            ThumFrm thum = (ThumFrm)sender;
            // The ThumFrm's Tag carries the chosen page index. Earlier pages go through
            // ThumSelectPro; the current page or later ones go through ThumSelectNext.
            int index = Convert.ToInt32(thum.Tag);
            if (index < _currentPageIndex)
            {
                ThumSelectPro(index);
                return;
            }
            ThumSelectNext(index);
        }

        /// <summary>
        /// 删除页面
        /// </summary>
        private void _thumFrm_DeleteEvent(object sender, EventArgs e)
        {
            ThumFrm thum = (ThumFrm)sender;
            int index = Convert.ToInt32(thum.Tag);
            // deliindex records the page being deleted, so DeleteDataUpdate can select that index
            // afterwards. Index 0 is refused with a message, and the navigation buttons are
            // re-enabled and deselected.
            deliindex = index;
            if (index == 0)
            {
                using (MessageBoxDlg dlg = new MessageBoxDlg())
                {
                    dlg.InitialData("板书文件的唯一页面不能被删除!", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Information);
                    dlg.StartPosition = FormStartPosition.CenterScreen;
                    dlg.ShowDialog();
                    btnnext.Enabled = true;
                    btnPro.Enabled = true;
                    btnPro.Selected = false;
                    btnnext.Selected = false;
                    btnProLeft.Enabled = true;
                    btnnextLeft.Enabled = true;
                    btnProLeft.Selected = false;
                    btnnextLeft.Selected = false;
                }
            }
            else
            {
                _thumFrm.btnDele.Enabled = false;
                // Disable the delete button while the deletion runs. lastindex marks deletion of
                // the final page, for example index 4 of 5 pages, so the update selects the new
                // last page instead of deliindex.
                if (index == _dicbordPageList.Count - 1)
                {
                    lastindex = true;
                }
                DeletePage(index);
            }
        }

        /// <summary>
        /// 添加页面
        /// </summary>
        private void _thumFrm_AddEvent(object sender, EventArgs e)
        {
            // The page count is capped at 99; at the cap, a message is shown and the navigation
            // buttons are reset. Otherwise the add button is disabled and a page is inserted at
            // the slot after the ThumFrm's Tag index.
            if (_dicbordPageList.Count == 99)
            {
                using (MessageBoxDlg dlg = new MessageBoxDlg())
                {
                    dlg.InitialData("页面已经达到最大值99!", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Information);
                    dlg.StartPosition = FormStartPosition.CenterScreen;
                    dlg.ShowDialog();
                    btnnext.Enabled = true;
                    btnPro.Enabled = true;
                    btnPro.Selected = false;
                    btnnext.Selected = false;
                    btnProLeft.Enabled = true;
                    btnnextLeft.Enabled = true;
                    btnProLeft.Selected = false;
                    btnnextLeft.Selected = false;
                }
            }
            else
            {
                _thumFrm.btnAdd.Enabled = false;
                ThumFrm thum = (ThumFrm)sender;
                int index = Convert.ToInt32(thum.Tag);
                AddPageNew(index);
            }
        }

        private void DeletePage(int index)
        {
            // Stage copies of every page except index, shifting later keys down by one. For
            // example, deleting page 1 from pages 0 to 3 stages 0 as 0, 2 as 1 and 3 as 2. The
            // temp dictionaries must be empty beforehand, or Add throws on a duplicate key.
            foreach (int key in _dicbordPageList.Keys)
            {
                if (key > index)
                {
                    TempdicbordPageList.Add(key - 1, CopyListShape(_dicbordPageList[key]));
                    TempdicbordPanelList.Add(key - 1, CopyTransPanel(_dicbordPanelList[key]));
                }
                else if (key < index)
                {
                    TempdicbordPageList.Add(key, CopyListShape(_dicbordPageList[key]));
                    TempdicbordPanelList.Add(key, CopyTransPanel(_dicbordPanelList[key]));
                }
            }
            _thumFrm.IsDelete = true;
            // Set the thumbnail form's IsDelete flag first. Deleting the last page then navigates
            // through pictureButtonEx5_Click; any other page goes through pictureButtonEx6_Click.
            if (index == _dicbordPageList.Count - 1)
            {
                pictureButtonEx5_Click(null, null);
                return;
            }
            pictureButtonEx6_Click(null, null);
        }

        private void DeleteDataUpdate()
        {
            // Replace the live dictionaries with copies of the staged data, then empty the
            // staging. With lastindex set, the current page becomes the new last one; for example,
            // removing the last of 5 pages gives index 3, shown as 4/4. Otherwise it stays at
            // deliindex, which now holds the page that followed the deleted one.
            _dicbordPageList.Clear();
            _dicbordPanelList.Clear();
            foreach (int key in TempdicbordPageList.Keys)
            {
                _dicbordPageList.Add(key, CopyListShape(TempdicbordPageList[key]));
                _dicbordPanelList.Add(key, CopyTransPanel(TempdicbordPanelList[key]));
            }
            TempdicbordPageList.Clear();
            TempdicbordPanelList.Clear();
            if (lastindex)
            {
                _thumFrm.Refresh(_dicbordPageList.Count - 1);
                _currentPageIndex = _dicbordPageList.Count - 1;
                lblbordTile.Text = _currenModel.name + " (" + (_currentPageIndex + 1) + "/" + _dicbordPageList.Count + ")";
                return;
            }
            _thumFrm.Refresh(deliindex);
            _currentPageIndex = deliindex;
            lblbordTile.Text = _currenModel.name + " (" + (_currentPageIndex + 1) + "/" + _dicbordPageList.Count + ")";
        }

        private void AddPageNew(int index)
        {
            // Stage copies of the pages after index under key + 1. For example, inserting after
            // page 1 among pages 0 to 3 stages old pages 2 and 3 as keys 3 and 4.
            foreach (int key in _dicbordPageList.Keys)
            {
                if (key > index)
                {
                    TempdicbordPageList.Add(key + 1, CopyListShape(_dicbordPageList[key]));
                    TempdicbordPanelList.Add(key + 1, CopyTransPanel(_dicbordPanelList[key]));
                }
            }
            // Remove the live entries the staged keys came from (old pages 2 and 3 in that
            // example). This leaves index + 1 free and only 0 to index live until AddDataUpdate
            // merges the staging back.
            foreach (int key in TempdicbordPageList.Keys)
            {
                _dicbordPageList.Remove(key - 1);
                _dicbordPanelList.Remove(key - 1);
            }
            _thumFrm.IsAdd = true;
            pictureButtonEx6_Click(null, null);
        }

        private void AddDataUpdate()
        {
            // Merge the staged pages into the live dictionaries. Their keys must be absent there,
            // which AddPageNew ensures by removing the source entries, and the staging is then
            // emptied for the next add or delete.
            foreach (int key in TempdicbordPageList.Keys)
            {
                _dicbordPageList.Add(key, CopyListShape(TempdicbordPageList[key]));
                _dicbordPanelList.Add(key, CopyTransPanel(TempdicbordPanelList[key]));
            }
            TempdicbordPageList.Clear();
            TempdicbordPanelList.Clear();
        }

        /// <summary>
        /// 复制图形列表
        /// </summary>
        private List<Shape> CopyListShape(List<Shape> listshapetemp)
        {
            // Build a new Shape0 for each shape, copying width, colour and a new list of point
            // coordinates, and copying FrmHeight and FrmWidth only when FrmHeight is non-zero.
            // Editing a copy's point list therefore leaves the source list unchanged.
            List<Shape> result = new List<Shape>();
            foreach (Shape shape in listshapetemp)
            {
                Shape copy = new Shape0();
                if (shape.FrmHeight != 0)
                {
                    copy.FrmHeight = shape.FrmHeight;
                    copy.FrmWidth = shape.FrmWidth;
                }
                copy.Width = shape.Width;
                copy.Color = shape.Color;
                List<Point> points = new List<Point>();
                foreach (Point point in shape._points)
                {
                    points.Add(new Point(point.X, point.Y));
                }
                copy._points = points;
                result.Add(copy);
            }
            return result;
        }
    }
}
