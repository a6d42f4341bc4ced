/*
 * Supplies the form for the Xt homework mode. GetFormView lazily creates a single FrmNHomeWork
 * with HwModel set to EnumHomeWork.Xt and reuses it until the form's Disposed event clears the
 * cache.
 */
using DorlaTo.Homework.NewHomeWork;
using DorlaTo.ICore.UI;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.Core.Service;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;

namespace DorlaTo.Homework.Module
{
    public class XtzCommidityModule : HostBase
    {
        protected override FrmViewBase GetFormView()
        {
            if (instance == null)
            {
                instance = new FrmNHomeWork();
                instance.HwModel = EnumHomeWork.Xt;
                // Without this handler the module would keep returning a disposed form after the
                // window closes.
                instance.Disposed += new System.EventHandler(instance_Disposed);
            }
            return instance;
        }
        private void instance_Disposed(object sender, System.EventArgs e)
        {
            instance = null;
        }
        private FrmNHomeWork instance;
        public override string Name
        {
            // Fixed key the module reports as its Name.
            get { return "moduleOpenXtz"; }
        }
    }
}
