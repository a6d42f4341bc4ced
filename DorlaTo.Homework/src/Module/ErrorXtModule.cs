/*
 * Supplies the form for the errorXt homework mode. GetFormView lazily builds one FrmNHomeWork with
 * HwModel set to EnumHomeWork.errorXt and returns that same form until it is disposed.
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
    public class ErrorXtModule : HostBase
    {
        protected override FrmViewBase GetFormView()
        {
            if (instance == null)
            {
                instance = new FrmNHomeWork();
                instance.HwModel = EnumHomeWork.errorXt;
                // The Disposed handler nulls the cached form, so the next GetFormView call builds
                // a new one instead of returning a disposed form.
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
            get { return "moduleErrorQuestion"; }
        }
    }
}
