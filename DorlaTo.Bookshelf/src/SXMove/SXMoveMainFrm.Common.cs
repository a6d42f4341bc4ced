/*
 * Hosts one full-size UCSXMoveContent control built from the current item of CommityService, and
 * rebuilds it from scratch on each AddControl or RefreshControl call. Closing the form disposes
 * it. Disposal then clears the fields and unhooks handlers through UnRegisterEvents.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.MVVM;


namespace DorlaTo.Bookshelf.SXMove
{
    public partial class SXMoveMainFrm : FrmViewBase
    {
        private UCSXMoveContent uchome;
        private DorlaTo.Model.CommidityModel.CurrentCommidity m_CurrentCommidity;
   
        public SXMoveMainFrm()
        {
            InitializeComponent();
            AddControl();
            this.Name = "尚学动漫";
            this.Text = "尚学动漫";
        }
        /// <summary>
        /// 增加容器
        /// </summary>
        public void AddControl()
        {
            this.Controls.Clear();
            // Any visible instance of the shared player window is closed before the old content is
            // replaced.
            if (DorlaTo.CustomControl.AudioVideoCtl.FrmSXMovePlayer.Instance.Visible)
            {
                DorlaTo.CustomControl.AudioVideoCtl.FrmSXMovePlayer.Instance.Close();
            }
            m_CurrentCommidity = CommityService.Instance.CurrentCommidity.Clone();
            // The content control receives the result of Clone(), not the service's
            // CurrentCommidity object itself.
            uchome = new UCSXMoveContent(m_CurrentCommidity);
            uchome.Location = new System.Drawing.Point(0, 0);
            uchome.Size = new System.Drawing.Size(this.Width, this.Height);
            // Anchoring to all four sides keeps the control stretched with the form after the
            // initial Width by Height sizing.
            uchome.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(uchome);
            uchome.InitanlControl();
            this.Disposed += new EventHandler(WeiKeTangFrm_Disposed);
            this.FormClosing += WeiKeTangFrm_FormClosing;
        }

        private void WeiKeTangFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposing here raises Disposed, which clears the fields. A collection then runs, and
            // on Windows NT passing -1 for both sizes asks the OS to trim the process working set.
            this.Dispose();
            GC.Collect();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, new IntPtr(-1), new IntPtr(-1));
        }

        private void WeiKeTangFrm_Disposed(object sender, EventArgs e)
        {
            uchome = null;
            m_CurrentCommidity = null;
            UnRegisterEvents();

        }

        public void RefreshControl()
        {
            AddControl();
        }

        /// <summary>
        /// 微课堂界面窗口大小改变后刷新内容界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UCWeiKeTangMain_SizeChanged(object sender, EventArgs e)
        {
            RefreshControl();
        }


        private void UnRegisterEvents()
        {
            this.Disposed -= new EventHandler(WeiKeTangFrm_Disposed);
            this.SizeChanged -= new EventHandler(UCWeiKeTangMain_SizeChanged);
        }

    }
}
