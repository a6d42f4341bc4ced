/*
 * Acts as the main window and the IMainViewService. It adds one button for each registered IHost
 * except the reader, plus a blackboard launcher. PerformClick resolves a host by the part of the
 * name before "?" or "&", embeds that host's view as a child form filling the content panel, and
 * passes the rest of the name as parameters. The previous view is only hidden, while
 * CloseModuleView removes and closes a view. SetNetWorkState can be called from any thread and
 * updates the status label.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using DorlaTo.Common.Global;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Start
{
    /// <summary>
    /// 主窗体：按模块名打开已登记模块的视图，显示网络状态
    /// </summary>
    public class FrmMain : FrmViewBase, IMainViewService
    {
        private readonly FlowLayoutPanel _pnlModules = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly Panel _pnlContent = new Panel { Dock = DockStyle.Fill };
        private readonly Label _lblNetwork = new Label { Dock = DockStyle.Bottom, Height = 20, TextAlign = ContentAlignment.MiddleRight };
        private Form _current;
        private readonly ILog _logger = LogManager.GetLogger("moduleAppStart");

        public FrmMain()
        {
            ViewName = "viewFrmMain";
            Text = lblTitle.Text = "教师端";
            // Top padding equal to the title panel's height keeps the module buttons from sitting
            // under the title.
            _pnlModules.Padding = new Padding(0, pnlTitle.Height, 0, 0);
            // The fill panel is added first because WinForms docks from the end of the collection,
            // so the bottom label and the top button row claim their space before the content
            // fills the rest.
            Controls.Add(_pnlContent);
            Controls.Add(_pnlModules);
            Controls.Add(_lblNetwork);
            foreach (IHost host in MyApp.ServiceLocator.GetAllInstances<IHost>())
            {
                if (host is DorlaTo.Read.Module.ReaderModule)
                {
                    // 阅读器只随一本书打开（书架、学习档案），主窗体不单独打开它
                    continue;
                }
                string name = host.Name;
                var button = new Button { Text = name, AutoSize = true };
                // name is a per-iteration local, so each button opens its own host.
                button.Click += (s, e) => PerformClick(name);
                _pnlModules.Controls.Add(button);
            }
            var blackBord = new Button { Text = "黑板", AutoSize = true };
            blackBord.Click += (s, e) => OpenBlackBord();
            _pnlModules.Controls.Add(blackBord);
        }

        public event Func<Form, Form, bool> HostChanging;

        /// <summary>
        /// 黑板是bin下的单独程序：参数为用户id和主窗体句柄
        /// </summary>
        private void OpenBlackBord()
        {
            string runFile = Path.Combine(Application.StartupPath, "bin", GlobalVariant.Instance.ProductProject.Resource.BlackBordEXEName);
            // The program receives the user id and the window handle, separated by a space.
            var start = new ProcessStartInfo(runFile, GlobalVariant.Instance.User.id + " " + Handle) { WorkingDirectory = Path.GetDirectoryName(runFile), UseShellExecute = false };
            Process.Start(start);
        }

        /// <summary>
        /// 打开模块：名称中"?"或"&amp;"之后的部分（没有时为空串）交给视图的SetParams
        /// </summary>
        public void PerformClick(string name)
        {
            if (InvokeRequired)
            {
                // Invoke waits, so the view is open by the time a caller on another thread
                // continues.
                Invoke(new Action<string>(PerformClick), name);
                return;
            }
            // "moduleShop?book" resolves host "moduleShop" with parameters "book"; a plain
            // "moduleShop" gets "".
            int index = name.IndexOfAny(new[] { '?', '&' });
            var host = MyApp.ServiceLocator.GetInstance<IHost>(index < 0 ? name : name.Substring(0, index)) as HostBase;
            FrmViewBase view;
            try
            {
                view = host == null ? null : host.View;
            }
            catch (Exception ex)
            {
                // 模块的视图要有它的前提（例如阅读器要先打开一本书）
                _logger.Error(string.Format("模块{0}打开失败", name), ex);
                return;
            }
            if (view == null)
            {
                return;
            }
            if (_current != null && HostChanging != null)
            {
                // Raised only when some view is already shown, and before the swap.
                HostChanging(_current, view);
            }
            // The old view is hidden, not closed, so a host that returns the same view later shows
            // it in its previous state; reopening the current view does not hide it.
            if (_current != null && _current != view && !_current.IsDisposed)
            {
                _current.Hide();
            }
            // A form must stop being top-level before it can be added as a child control.
            view.TopLevel = false;
            view.Dock = DockStyle.Fill;
            _pnlContent.Controls.Add(view);
            _current = view;
            view.Show();
            view.BringToFront();
            // 视图在Load里建好它的内容之后再接参数；没有参数时给空串（书城按它打开默认的"book"页）
            view.SetParams(index < 0 ? string.Empty : name.Substring(index + 1));
        }

        public void CloseModuleView(Form view)
        {
            _pnlContent.Controls.Remove(view);
            if (_current == view)
            {
                _current = null;
            }
            view.Close();
        }

        public void FuLLForm(Form view, bool fullScreen)
        {
            WindowState = fullScreen ? FormWindowState.Maximized : FormWindowState.Normal;
        }

        public void SetNetWorkState(int online)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int>(SetNetWorkState), online);
                return;
            }
            // Any value other than Connectioned is shown as offline.
            _lblNetwork.Text = online == NetworkState.Connectioned ? "网络：在线" : "网络：离线";
        }
    }
}
