/*
 * Module host named moduleSXMove that keeps a single SXMoveMainFrm. The first GetFormView call
 * creates it; later calls rebuild its content and return the same form. When the form is disposed,
 * the cached reference is dropped and process memory is trimmed.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;


namespace DorlaTo.Bookshelf.SXMove
{
    public class SXMoveModuel : HostBase
    {
        private SXMoveMainFrm _toolView;
        [DllImport("kernel32.dll")]
        public static extern int SetProcessWorkingSetSize(System.IntPtr process, System.IntPtr minSize, System.IntPtr maxSize);
        protected override FrmViewBase GetFormView()
        {
            if (_toolView == null)
            {
                _toolView = new SXMoveMainFrm();
                _toolView.Disposed += _toolView_Disposed;
            }
            else
            {
                _toolView.RefreshControl();
            }
            return _toolView;
        }

        private void _toolView_Disposed(object sender, EventArgs e)
        {
            // Clearing the field makes the next GetFormView build a fresh form instead of
            // returning the disposed one.
            _toolView = null;
            GC.Collect();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, new IntPtr(-1), new IntPtr(-1));
        }
        public override string Name
        {
            get { return "moduleSXMove"; }
        }
    }
}
