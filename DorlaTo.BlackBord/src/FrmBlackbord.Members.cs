using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.BlackBord.controls;
using DorlaTo.BlackBord.Services;
using DorlaTo.BlackBord.views;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Controls.CustomButton;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Global;
using DorlaTo.Define;

namespace DorlaTo.BlackBord
{
    /// <summary>
    /// 黑板窗体：控件与状态，以及板书的新建、打开、保存和删除
    /// </summary>
    public partial class FrmBlackbord
    {
        #region 控件

        private PictureBox pboxbottomright;
        private PictureBox pboxrightmiddle;
        private PictureBox pboxTopright;
        private Panel panel1;
        private Panel pnlclose;
        private PictureButtonEx btnNormal;
        private PictureButtonEx pbtnmin;
        private PictureButtonEx btnSize;
        private PictureButtonEx btnClose;
        private PictureBox pboxTopleft;
        private Panel pboxTopmiddle;
        private Label lblbordTile;
        private PictureBox pboxbottomleft;
        private PictureBox pboxleftmiddle;
        private Panel pnlbottommiddle;
        private ImageButton btnThum;
        private ImageButton btnSave;
        private ImageButton btnList;
        private ImageButton btnClear;
        private PictureButtonEx btnClearchar;
        private PictureButtonEx pboxBbList;
        private PictureButtonEx pboxSave;
        private ImageButton btnrule;
        private ImageButton btnsanjiao;
        private ImageButton btnliangjiaoqi;
        private PictureButtonEx btnpen;
        private PictureButtonEx btnbanca;
        private Panel pnlFanYe;
        private PictureButtonEx btnnext;
        private PictureButtonEx btnPro;
        private Panel pnlFanYeLeft;
        private PictureButtonEx btnnextLeft;
        private PictureButtonEx btnProLeft;
        private Panel pnlcontent;
        private Panel pnlThum;
        private PictureBox pboxbottom;
        private PictureBox pboxright;
        private PictureButton pictureButtonEx6;
        private PictureButton pictureButtonEx5;
        private PictureBox _pboxCurrer;
        private TransPanelEx _mainpnl;
        private Label label1;

        #endregion

        #region 状态

        private const int WM_SYSCOMMAND = 0x0112;
        private const int HTLEFT = 10;
        private const int WM_ERASEBKGND = 0x0014;

        private const string SpaceFullMessage = "板书存储空间已满495M，请删除不用的板书!";

        /// <summary>
        /// 黑板上打开的板书
        /// </summary>
        private BlackBordModel _currenModel;

        /// <summary>
        /// 当前页（从0开始）
        /// </summary>
        private int _currentPageIndex;

        /// <summary>
        /// 当前页的画板
        /// </summary>
        private TransPanel _currentpnl;

        /// <summary>
        /// 翻页时翻入的画板
        /// </summary>
        private TransPanel _temppanle;

        /// <summary>
        /// 翻页时两页之间的边条
        /// </summary>
        private Panel _bord;

        private FrmBordList _frmBordList;
        private ThumFrm _thumFrm;

        /// <summary>
        /// 工具栏窗口：工具按钮已在窗体底部，不再创建
        /// </summary>
        private FrmBordPopup _frmTool;

        /// <summary>
        /// 翻页动画
        /// </summary>
        private System.Windows.Forms.Timer _MyTimerBlackbord;

        /// <summary>
        /// 窗体显示后加载工具栏图片
        /// </summary>
        private System.Windows.Forms.Timer _MyLoadToolBar;

        /// <summary>
        /// 板擦时刷新主面板
        /// </summary>
        private System.Windows.Forms.Timer _myBanRefresh;

        private bool _IsClose;

        /// <summary>
        /// 翻页方向：true为下一页
        /// </summary>
        private bool isNext;

        /// <summary>
        /// 窗体创建的时间（记录打开黑板的用时）
        /// </summary>
        private TimeSpan ts1 = new TimeSpan(DateTime.Now.Ticks);

        private Bitmap bimag;
        private Bitmap simag;

        private bool IsSizeChange;
        private int _thisHeigth;
        private int _thiswidth;

        /// <summary>
        /// 最大化/还原后重画页面
        /// </summary>
        private BackgroundWorker Bw;

        private bool isMouseDown;
        private bool isMouseDownL;
        private bool isMouseMove;

        /// <summary>
        /// 翻页时当前画板（x,y）、边条（bordx,bordy）、翻入画板（tempx,tempy）的位置
        /// </summary>
        private int x;
        private int y;
        private int bordx;
        private int bordy;
        private int tempx;

        private int deliindex;
        private bool lastindex;

        /// <summary>
        /// 打开或保存时板书的图形数、页数，与现在的不同即有改动
        /// </summary>
        private int _currentCountShape;
        private int _currentCountPgae;

        #endregion

        private static void ReleaseCapture()
        {
            FrmBaseBigMsgDlg.ReleaseCapture();
        }

        private static void SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            FrmBaseBigMsgDlg.SendMessage(hWnd, msg, wParam, lParam);
        }

        #region 板书

        /// <summary>
        /// 新建板书作为黑板上的板书
        /// </summary>
        private void CreateCurrentPanl()
        {
            NewPage(true);
        }

        /// <summary>
        /// 新建板书：isCurrent为true时第一页直接作为当前画板，否则作为翻入的下一页。
        /// 板书存储空间已满时不新建，返回false
        /// </summary>
        private bool NewPage(bool isCurrent)
        {
            if (!isCurrent && BlackDataService.Instance.GetSpageSize())
            {
                ShowMessage(SpaceFullMessage);
                return false;
            }
            _currenModel = new BlackBordModel();
            _currenModel.ID = Guid.NewGuid().ToString().ToLower().Replace("-", "");
            _currenModel.name = "新建板书";
            _currenModel.IsSelect = true;
            _currentPageIndex = 0;
            _dicbordPageList.Clear();
            _dicbordPanelList.Clear();
            CreateBordPage(true, null);
            _currentCountShape = 0;
            _currentCountPgae = 1;
            if (isCurrent)
            {
                _currentpnl = _temppanle;
                _currentpnl.Location = new Point(0, 0);
                lblbordTile.Text = _currenModel.name + " (1/1)";
            }
            if (_thumFrm != null)
            {
                _thumFrm.Refresh(0);
            }
            return true;
        }

        /// <summary>
        /// 按打开的板书重建各页的图形和缩略图，第一页作为翻入的下一页
        /// </summary>
        private void CreateChangepPanl()
        {
            _currentPageIndex = 0;
            _dicbordPageList.Clear();
            _dicbordPanelList.Clear();
            foreach (int key in _currenModel.Dicpagelist.Keys)
            {
                // The pages are copies, so drawing leaves the board as it was saved until it is
                // saved again.
                _dicbordPageList.Add(key, CopyListShape(_currenModel.Dicpagelist[key]));
                TransPanel pnl = new TransPanel();
                pnl.Tag = key;
                pnl.DrawObj.ListShape.AddRange(_dicbordPageList[key]);
                byte[] thum;
                if (_currenModel.DicthumImage.TryGetValue(key, out thum) && thum.Length > 0)
                {
                    try
                    {
                        pnl.ThumImage = new Bitmap(new MemoryStream(thum));
                        pnl.ThumByte = thum;
                    }
                    catch (Exception ex)
                    {
                        _logger.Info(ex.Message + ":" + ex.StackTrace);
                    }
                }
                _dicbordPanelList.Add(key, pnl);
            }
            if (_dicbordPageList.ContainsKey(0))
            {
                CreateBordPage(false, _dicbordPageList[0]);
            }
            else
            {
                CreateBordPage(true, null);
            }
            if (_thumFrm != null)
            {
                _thumFrm.Refresh(0);
            }
        }

        /// <summary>
        /// 打开启动时交给黑板的板书文件（BlackDataService.ReadZipFilepath），文件中的板书作为黑板上的板书
        /// </summary>
        private void OpenFileByAlteVia()
        {
            _dicbordList.Clear();
            GetBlackDataEx();
            if (_dicbordList.Count == 0)
            {
                ShowMessage("板书文件打不开!");
                return;
            }
            ClearNoSaveContent(_currentpnl);
            // As in OpenFileByZhengJing, the last board read from the file is opened.
            _currenModel = _dicbordList.Values.Last();
            _currenModel.IsSelect = true;
            CreateChangepPanl();
            SetPageBord(_mainpnl.Height);
            _currentCountShape = CountShapes();
            _currentCountPgae = _dicbordPageList.Count;
            isNext = true;
            _MyTimerBlackbord.Enabled = true;
        }

        /// <summary>
        /// 读取保存的板书；黑板上打开的板书用窗体中的对象
        /// </summary>
        private void GetBlackData()
        {
            _dicbordList.Clear();
            foreach (BlackBordModel model in BlackDataService.Instance.GetBlackList())
            {
                _dicbordList[model.ID] = model.ID == _currenModel.ID ? _currenModel : model;
            }
        }

        /// <summary>
        /// 读取板书文件（BlackDataService.ReadZipFilepath）中的板书
        /// </summary>
        private void GetBlackDataEx()
        {
            foreach (BlackBordModel model in BlackDataService.Instance.GetBlackListEx())
            {
                _dicbordList[model.ID] = model;
            }
        }

        /// <summary>
        /// 在板书列表窗口中列出板书，新保存的在前
        /// </summary>
        private void CreateBanShuList()
        {
            if (_frmBordList == null)
            {
                return;
            }
            List<UcbordListItem> items = new List<UcbordListItem>();
            foreach (BlackBordModel model in _dicbordList.Values.OrderByDescending(m => m._SaveDate).ThenByDescending(m => m.Index))
            {
                UcbordListItem item = new UcbordListItem(model);
                item.Editevent += new EventHandler(item_Editevent);
                item.selectedevent += new EventHandler(item_selectedevent);
                item.Deleteevent += new EventHandler(item_Deleteevent);
                items.Add(item);
            }
            _frmBordList.SetItems(items);
        }

        /// <summary>
        /// 删除板书。删除的是黑板上的板书时，画板上的内容留作没有保存的板书
        /// </summary>
        private void item_Deleteevent(object sender, EventArgs e)
        {
            // As with renaming, the list stays open while the question is shown.
            _frmBordList.Deactivate -= new EventHandler(_frmBordList_Deactivate);
            BlackBordModel model = _dicbordList[((UcbordListItem)sender).Tag.ToString()];
            DialogResult result;
            using (MessageBoxDlg dlg = new MessageBoxDlg())
            {
                dlg.InitialData("确定删除板书“" + model.name + "”?", "提示", MessageBoxButtons.YesNo, MessageBoxDlgIcon.Question);
                dlg.StartPosition = FormStartPosition.CenterScreen;
                result = dlg.ShowDialog();
            }
            if (result == DialogResult.Yes && BlackDataService.Instance.DelteBlackpage(model))
            {
                _dicbordList.Remove(model.ID);
                model.IsSave = false;
                CreateBanShuList();
            }
            _frmBordList.Deactivate += new EventHandler(_frmBordList_Deactivate);
        }

        /// <summary>
        /// 板书有改动时问是否保存：是则保存，否则放弃改动；取消或没有保存成功时返回false
        /// </summary>
        /// <param name="isClose">是否为关闭黑板</param>
        private bool IsChangeForSave(bool isClose)
        {
            if (_currentpnl == null)
            {
                return true;
            }
            ShapeStatue();
            if (!IsChanged())
            {
                return true;
            }
            DialogResult result;
            using (MessageBoxDlg dlg = new MessageBoxDlg())
            {
                dlg.InitialData(isClose ? "关闭黑板前是否保存当前板书?" : "是否保存当前板书?", "提示", MessageBoxButtons.YesNoCancel, MessageBoxDlgIcon.Question);
                dlg.StartPosition = FormStartPosition.CenterScreen;
                result = dlg.ShowDialog();
            }
            if (result == DialogResult.Cancel)
            {
                return false;
            }
            if (result == DialogResult.No)
            {
                return true;
            }
            _frmTool_SaveEvent(null, null);
            // Saving resets the counts; they still differ when the name was not given or the
            // save failed.
            return !IsChanged();
        }

        private bool IsChanged()
        {
            return CountShapes() != _currentCountShape || _dicbordPageList.Count != _currentCountPgae;
        }

        /// <summary>
        /// 板书所有页的图形数
        /// </summary>
        private int CountShapes()
        {
            return _dicbordPageList.Values.Sum(list => list.Count);
        }

        /// <summary>
        /// 保存前整理：当前页取画板上的图形和缩略图
        /// </summary>
        private void ShapeStatue()
        {
            UpdateCurrentPoint();
        }

        /// <summary>
        /// 保存黑板上的板书：第一次保存时新建，之后更新；zaldenex分支保存为板书文件（.dbb）。
        /// 板书存储空间已满（495M）时不保存
        /// </summary>
        private void SaveBb()
        {
            if (BlackDataService.Instance.GetSpageSize())
            {
                ShowMessage(SpaceFullMessage);
                return;
            }
            // The service writes pages 0..Count-1, each with a thumbnail (empty for a page never
            // captured).
            _currenModel.Dicpagelist.Clear();
            _currenModel.DicthumImage.Clear();
            int page = 0;
            foreach (int key in _dicbordPageList.Keys)
            {
                TransPanel pnl;
                _currenModel.Dicpagelist.Add(page, CopyListShape(_dicbordPageList[key]));
                _currenModel.DicthumImage.Add(page, _dicbordPanelList.TryGetValue(key, out pnl) && pnl.ThumByte != null ? pnl.ThumByte : new byte[0]);
                page++;
            }
            bool zip = GlobalVariant.Instance.ProductProject.BranchType == BranchType.zaldenex;
            bool saved;
            if (_currenModel.IsSave)
            {
                saved = zip ? BlackDataService.Instance.UpdateBlackDataEx(_currenModel) : BlackDataService.Instance.UpdateBlackData(_currenModel);
            }
            else
            {
                _currenModel._SaveDate = DateTime.Now.ToString("yyyy-MM-dd");
                _currenModel.Index = _dicbordList.Count;
                saved = zip ? BlackDataService.Instance.SaveBlackDataEx(_currenModel) : BlackDataService.Instance.SaveBlackData(_currenModel);
            }
            if (!saved)
            {
                ShowMessage("板书保存失败!");
                return;
            }
            _currenModel.IsSave = true;
            _currentCountShape = CountShapes();
            _currentCountPgae = _dicbordPageList.Count;
            // The list is read from disk when it is first opened; once read, the saved board joins it.
            if (_dicbordList.Count > 0)
            {
                _dicbordList[_currenModel.ID] = _currenModel;
            }
            lblbordTile.Text = _currenModel.name + " (" + (_currentPageIndex + 1) + "/" + _dicbordPageList.Count + ")";
        }

        #endregion

        #region 页面

        /// <summary>
        /// 翻页、保存前记下当前页：画板上的图形和缩略图
        /// </summary>
        private void UpdateCurrentPoint()
        {
            _dicbordPageList[_currentPageIndex] = _currentpnl.DrawObj.ListShape;
            try
            {
                _currentpnl.ThumImage = CaptureWindows.GetWindow(_currentpnl.Handle);
                _currentpnl.ThumByte = CaptureWindows.ImageToBytes(_currentpnl.ThumImage);
            }
            catch (Exception ex)
            {
                _logger.Info(ex.Message + ":" + ex.StackTrace);
            }
            _dicbordPanelList[_currentPageIndex] = _currentpnl;
        }

        /// <summary>
        /// 上一页：动画显示上一页内容
        /// </summary>
        private void pictureButtonEx5_Click(object sender, EventArgs e)
        {
            SetTimer();
            btnnext.Enabled = false;
            btnPro.Enabled = false;
            btnProLeft.Enabled = false;
            btnnextLeft.Enabled = false;
            if (_currentPageIndex == 0)
            {
                btnnext.Enabled = true;
                btnPro.Enabled = true;
                btnProLeft.Enabled = true;
                btnnextLeft.Enabled = true;
                btnPro.Selected = false;
                btnProLeft.Selected = false;
                return;
            }
            // The bar starts just above the top and the previous page one page plus the bar
            // above it; both slide down.
            SetPageBord(-15);
            isNext = false;
            UpdateCurrentPoint();
            _currentPageIndex = _currentPageIndex - 1;
            CreateBordPage(false, _dicbordPageList[_currentPageIndex]);
            tempy = -_temppanle.Height - 15;
            if (_thumFrm != null)
            {
                _thumFrm.ChangeSelectThumItem(_currentPageIndex);
            }
            _MyTimerBlackbord.Enabled = true;
        }

        /// <summary>
        /// 画板不再用时：停止画图，清除没画完的一笔，解除画完一笔的事件
        /// </summary>
        private void ClearNoSaveContent(TransPanel pnl)
        {
            if (pnl == null)
            {
                return;
            }
            pnl.UNInstallHook();
            pnl.DrawObj.CurrentShape.Clear();
            pnl.EndDrawEvent -= new EventHandler<EventArgs>(pnl_EndDrawEvent);
        }

        /// <summary>
        /// 窗口大小改变后按新大小重画页面，最大化/还原按钮恢复可用
        /// </summary>
        private void ReDrawPage(TransPanel pnl)
        {
            if (pnl != null && !pnl.IsDisposed)
            {
                pnl.Size = new Size(_mainpnl.Width, _mainpnl.Height);
                pnl.Refresh();
            }
            btnSize.Enabled = true;
            btnNormal.Enabled = true;
        }

        /// <summary>
        /// 从其他线程重画页面
        /// </summary>
        private void ReDrawPageEx(TransPanel pnl)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<TransPanel>(ReDrawPage), pnl);
                return;
            }
            ReDrawPage(pnl);
        }

        /// <summary>
        /// 翻页后释放换下的画板占用的内存
        /// </summary>
        private void DisposeForMeyer()
        {
            GC.Collect();
        }

        /// <summary>
        /// 关闭时释放缩略图和背景图
        /// </summary>
        private void clearImage()
        {
            foreach (TransPanel pnl in _dicbordPanelList.Values)
            {
                if (pnl.ThumImage != null)
                {
                    pnl.ThumImage.Dispose();
                    pnl.ThumImage = null;
                }
            }
            this.SetImage(t => t.BackgroundImage, null);
        }

        #endregion

        private static void ShowMessage(string message)
        {
            using (MessageBoxDlg dlg = new MessageBoxDlg())
            {
                dlg.InitialData(message, "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Information);
                dlg.StartPosition = FormStartPosition.CenterScreen;
                dlg.ShowDialog();
            }
        }
    }
}
