/*
 * Module host for the classroom window. It creates the form on the first request and refreshes and
 * returns the same form on later ones. When the form is disposed, the reference is dropped, a
 * collection is forced and the process working set is trimmed.
 */
using System;
using System.Runtime.InteropServices;
using DorlaTo.Common.Global;
using DorlaTo.Platform.Core.App;

namespace DorlaTo.Bookshelf.MicroClassroomTeacher
{
    /// <summary>
    /// 微课室
    /// </summary>
    public class WeiKeTangModuel : HostBase
    {
        /// <summary>
        /// 微课室主窗体
        /// </summary>
        WeiKeTangFrm _toolView;
        /// <summary>
        /// Passing -1 for both sizes asks Windows to trim the process working set as far as it can.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        public static extern int SetProcessWorkingSetSize(IntPtr process, IntPtr minSize, IntPtr maxSize);
        protected override DorlaTo.Platform.Core.MVVM.FrmViewBase GetFormView()
        {
            // Reuse depends on _toolView being set to null in the Disposed handler. Otherwise a
            // disposed form would be returned.
            if (_toolView == null)
            {
                _toolView = new WeiKeTangFrm();
                _toolView.Disposed += _toolView_Disposed;
            }
            else
                _toolView.RefreshControl();
            return _toolView;
        }

        void _toolView_Disposed(object sender, EventArgs e)
        {
            _toolView = null;
            GC.Collect();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, new IntPtr(-1), new IntPtr(-1));
        }

        #region IModule 成员

        public override string Name
        {
            get { return "moduleWeiKeTang"; }
        }

        #endregion
    }
}
