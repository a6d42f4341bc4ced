/*
 * Hosts the student homework view and exposes a HomeWorkSvr to the UI layer as IHomeWorkUI. The
 * service is registered in the constructor and unregistered in Dispose. GetFormView lazily builds
 * one FrmNHomeWork in StudentHomeWork mode and caches it until the form is disposed.
 */
using DorlaTo.Homework.NewHomeWork;
using DorlaTo.ICore.UI;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.Core.Service;

namespace DorlaTo.Homework.Module
{
    public class StuHomeworkModule : HostBase
    {
        public StuHomeworkModule()
        {
            _hwSvr = new HomeWorkSvr();
            // Registration happens as soon as the module is constructed, before any form exists,
            // so the interface is available even if the view is never opened.
            MyApp.Facade.UILayer().RegisterUIInerface<IHomeWorkUI>(this._hwSvr);
        }
   
        protected override FrmViewBase GetFormView()
        {
            if (instance == null)
            {
                instance = new FrmNHomeWork();
				instance.HwModel=EnumHomeWork.StudentHomeWork;
                instance.Disposed += new System.EventHandler(instance_Disposed);
            }
            return instance;
        }
        private void instance_Disposed(object sender, System.EventArgs e)
        {
            instance = null;
             
        }
        private FrmNHomeWork instance;
        private HomeWorkSvr _hwSvr;
        public override string Name
        {
            get { return "moduleHomework"; }
        }
        public override void Dispose()
        {
            base.Dispose();
            // Unregistering passes the same instance that was registered, so _hwSvr is nulled only
            // afterwards.
            MyApp.Facade.UILayer().UnRegisterUIInerface<IHomeWorkUI>(_hwSvr);
            _hwSvr = null;
        }
    }
}
