/*
 * Provides the classroom settings window as the module named "moduleClassRoom" and keeps at most
 * one FrmClassRoom alive. GetFormView reuses the cached form and builds a new one only after the
 * old one is disposed.
 */
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.PersonalCenter.View;

namespace DorlaTo.PersonalCenter.Module
{
    /// <summary>
    /// 互动课堂模块（课堂设置页面），一次一个窗体
    /// </summary>
    public class ClassRoomModule : HostBase
    {
        private FrmClassRoom instance;

        protected override FrmViewBase GetFormView()
        {
            if (instance == null)
            {
                instance = new FrmClassRoom();
                instance.Disposed += new System.EventHandler(instance_Disposed);
            }
            return instance;
        }

        private void instance_Disposed(object sender, System.EventArgs e)
        {
            // Clearing the cache lets the next GetFormView create a fresh form.
            instance = null;
        }

        public override string Name
        {
            get { return "moduleClassRoom"; }
        }
    }
}
