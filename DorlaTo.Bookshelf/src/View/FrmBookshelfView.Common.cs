/*
 * Bookshelf view form that, on Load, adds a lesson center control and keeps it in the
 * IUCLessonCenter field so SetParams can forward navigation strings to it. The control is added by
 * an AddView method named in a call to the product project's InvokeProductMethod. Other members
 * switch the main view to another module by name through the Unity-resolved IMainViewService.
 * ReadBook checks and opens a book before showing the reader.
 */
using System;
using System.Windows.Forms;
using DorlaTo.Platform.Core.MVVM;


namespace DorlaTo.Bookshelf.View
{
    public partial class FrmBookshelfView : FrmViewBase
    {
        public FrmBookshelfView()
        {
            InitializeComponent();
            this.StopLayout();
            this.RecordRegister();
            this.Disposed += new EventHandler(FrmBookshelfView_Disposed);
            this.Load += new EventHandler(FrmBookshelfView_Load);
            this.BeginLayout();
        }

        void FrmBookshelfView_Load(object sender, EventArgs e)
        {
            this.StopLayout();              
            // AddView is not called directly elsewhere in this class; here it is named as a string
            // with an empty argument array.
            DorlaTo.Common.Global.GlobalVariant.Instance.ProductProject.InvokeProductMethod(this, "AddView", new object[0]);           
            this.BeginLayout();
        }

        private void AddView()
        {
            UCLessonCenter _ucLessonCenter = new UCLessonCenter();
            _iUCLessonCenter = _ucLessonCenter;
            // This leaves a 4-pixel margin on every side; for example, a form 810 wide gets a
            // lesson center 802 wide starting at x = 4.
            _ucLessonCenter.Location = new System.Drawing.Point(4, 4);
            _ucLessonCenter.Size = new System.Drawing.Size(this.Width - 8, this.Height - 8);
            _ucLessonCenter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(_ucLessonCenter);
        }
        private void AddView_teacher()
        {
            UCLessonCenterTeacher _ucLessonCenter = new UCLessonCenterTeacher();
            // The teacher variant fills the whole form with no margin. Either variant is stored in
            // _iUCLessonCenter for SetParams.
            _iUCLessonCenter = _ucLessonCenter;
            _ucLessonCenter.Location = new System.Drawing.Point(0, 0);
            _ucLessonCenter.Size = new System.Drawing.Size(this.Width, this.Height);
            _ucLessonCenter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(_ucLessonCenter);
        }
        private void AddView_resPlatform()
        {
            AddView_teacher();
        }

        private void FrmBookshelfView_Disposed(object sender, EventArgs e)
        {
            _iUCLessonCenter = null;
        }

        public void ShowBookShopHost()
        {
            string hostName = "moduleShop";
            DorlaTo.Platform.Core.App.MyApp.ServiceLocator.GetInstance<Microsoft.Practices.Unity.IUnityContainer>().Resolve<DorlaTo.Platform.ICore.IMainViewService>().PerformClick(hostName);
        }

        public static void ReadBook(Model.CommidityModel.BookModel book)
        {
            try
            {
                // A multimedia book whose Father is not in the 整本 state is rejected with an error
                // dialog before anything is opened.
                if (book is Model.CommidityModel.MultimediaBookModel
                    && ((Model.CommidityModel.MultimediaBookModel)book).Father.BookState != Model.CommidityModel.BookState.整本)
                {
                    using (DorlaTo.Common.Controls.MessageBoxDlg msg = new DorlaTo.Common.Controls.MessageBoxDlg())
                    {
                        msg.InitialData("该资源对应的电子课本已经被删除！", "", MessageBoxButtons.OK, DorlaTo.Common.Controls.MessageBoxDlgIcon.Error);
                        msg.ShowDialog();
                    }
                    return;
                }
                // CanOpenCommity is asked before opening; a false result shows a "try again later"
                // message.
                if (!DorlaTo.ModelService.Service.CommityService.Instance.CanOpenCommity(book))
                {
                    using (DorlaTo.Common.Controls.MessageBoxDlg msg = new DorlaTo.Common.Controls.MessageBoxDlg())
                    {
                        msg.InitialData("该文件无法打开，请稍后再试！", "", MessageBoxButtons.OK, DorlaTo.Common.Controls.MessageBoxDlgIcon.Error);
                        msg.ShowDialog();
                    }
                    return;
                }
                // OpenCommity runs before ShouldShow, and the main view switches to moduleReader
                // only when ShouldShow returns true.
                DorlaTo.ModelService.Service.CommityService.Instance.OpenCommity(book);
                if (DorlaTo.ModelService.Service.CommityService.Instance.ShouldShow(book))
                {
                    //获取宿主控制
                    string hostName = "moduleReader";
                    DorlaTo.Platform.Core.App.MyApp.ServiceLocator.GetInstance<Microsoft.Practices.Unity.IUnityContainer>().Resolve<DorlaTo.Platform.ICore.IMainViewService>().PerformClick(hostName);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the checks or from opening is shown as its message in a
                // dialog and is not rethrown to the caller.
                using (DorlaTo.Common.Controls.MessageBoxDlg msg = new DorlaTo.Common.Controls.MessageBoxDlg())
                {
                    msg.InitialData(ex.Message, "", MessageBoxButtons.OK, DorlaTo.Common.Controls.MessageBoxDlgIcon.Error);
                    msg.ShowDialog();
                }
            }
        }

        public void UpdateBook(Model.CommidityModel.BookModel book)
        {
            // The platform id is appended as a query-style suffix; for example, platform_id 42
            // gives moduleShop?42.
            string hostName = "moduleShop?" + book.commidity.platform_id;
            DorlaTo.Platform.Core.App.MyApp.ServiceLocator.GetInstance<Microsoft.Practices.Unity.IUnityContainer>().Resolve<DorlaTo.Platform.ICore.IMainViewService>().PerformClick(hostName);
        }

        public override void SetParams(object param)
        {
            // Null and any EventArgs instance are ignored. Any other value is passed as its
            // ToString() text, which needs Load to have already set _iUCLessonCenter.
            if (typeof(EventArgs).IsInstanceOfType(param) || param == null)
            {
                return;
            }
            _iUCLessonCenter.Navgat(param.ToString());
        }
    }
}
