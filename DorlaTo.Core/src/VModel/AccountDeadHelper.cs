/*
 * Shows the account-deadline form over the main window when the user's DeadStatus is nonzero.
 * ShowDeadDialog may be called from a timer thread, so it creates the form through BeginInvoke on
 * the main form and then lets SetPostion place it.
 */
using log4net;
using Microsoft.Practices.Unity;
using System;
using System.Windows.Forms;
using DorlaTo.Common.Global;
using DorlaTo.Core.View;
using DorlaTo.Platform.Core.App;

namespace DorlaTo.Core.VModel
{
    public class AccountDeadHelper
    {
        ILog _logger = LogManager.GetLogger("moduleCore");

        public void ShowDeadDialog(int type=0)
        {
            try
            {
                if (GlobalVariant.Instance.User.DeadStatus == 0)
                {
                    return;
                }

                // Any exception here is logged as a warning instead of thrown, including a null
                // User or a main view that is not a Form.
                var view = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<DorlaTo.Platform.ICore.IView>("viewFrmMain");
                Form frm = view as Form;
                frm.BeginInvoke(new MethodInvoker(() =>
                            {
                                FrmAccountDeadline f = new FrmAccountDeadline(type);
                                f.Show();
                                f.Owner = frm;
                                SetPostion(f, type);
                            }));
            }
            catch (Exception ex)
            {
                _logger.Warn(ex);
            }
        }
        void SetPostion(Form frm,int type)
        {
            // For type 0 with a 1920x1080 primary screen and a 300x200 form, the location is
            // (1620, 835): flush right and 45 pixels above the bottom edge.
            if (type == 0)
            {
                //右下弹出
                frm.Location =
                    new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width - frm.Width,
                        Screen.PrimaryScreen.Bounds.Height - frm.Height -45);
            }
            frm.BringToFront();
        }
    }
}
