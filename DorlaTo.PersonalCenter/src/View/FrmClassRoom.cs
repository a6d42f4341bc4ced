using System.Windows.Forms;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using DorlaTo.Platform.Core.MVVM;

namespace DorlaTo.PersonalCenter.View
{
    public partial class FrmClassRoom : FrmViewBase
    {
        CefWebBrowser web_view;

        public FrmClassRoom()
        {
            InitializeComponent();

            #region 这段与Web无关的代码在加载Cef环境以后执行
            // Queued with BeginInvoke so the browser is built on a later pass of the message loop,
            // not inside the constructor. BeginInvoke needs the window handle, so it is made first.
            CreateHandle();
            this.BeginInvoke(new MethodInvoker(() =>
            {
                // The part after "#" is a fragment: the page's scripts can read it, but it is not
                // sent to the server.
                string url = ClassRoomHelper.GetSettingsPageUrl()+ "#autoCommit=true";
                web_view = new CefWebBrowser();
                web_view.StartUrl = url;
                web_view.Dock = System.Windows.Forms.DockStyle.Fill;
                web_view.Client = new ClassRoomCefWebClient(web_view);
                this.Controls.Add(web_view);
            }));
            #endregion
        }

        private void RecordRegister()
        {
            Book.CustomControl.ButtonExtension.FormLifeRecord(this, "FrmClassRoom");
        }
    }
}
