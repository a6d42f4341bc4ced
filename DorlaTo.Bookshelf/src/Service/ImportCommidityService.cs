/*
 * Lets the user pick a local epub package and add it to the shelf. The package's signature info
 * gives a platform id, and together with the user id it forms the commodity id. If that id already
 * exists, the user must confirm overwriting before CommityService imports the file.
 */
using System.Windows.Forms;

using DorlaTo.Common.Global;
using DorlaTo.Common.ICore;
using DorlaTo.Common.Controls;
using DorlaTo.Model.Database;
using DorlaTo.ModelService.CommidityQueueImp;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.App;
using Microsoft.Practices.Unity;

namespace DorlaTo.Bookshelf.Service
{
    /// <summary>
    /// 将某一本的书加入书架
    /// </summary>
    public class ImportCommidityService
    {
        /// <summary>
        /// Folder of the last picked file. This same instance reuses it as the dialog's start
        /// folder for later picks, and it is empty on the first pick.
        /// </summary>
        private string lastBookPath = "";

        public void Excute()
        {
            string file = GetLocalCommidityFileName();
            // A cancelled dialog returns an empty string, which ends the import with nothing
            // changed.
            if (string.IsNullOrEmpty(file)) return;

            ICryptoService crypto = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<ICryptoService>("crypto");
            DorlaTo.Common.Crypto.SignInfo si = new DorlaTo.Common.Crypto.SignInfo();
            crypto.ReadSignInfo(file, si);


            // The same user and package always give the same id, which is how a repeated import is
            // detected.
            string comId = commidity.MakeId(GlobalVariant.Instance.User.id, si.ResPlatformID);
            commidity com = CommidityCrud.Instance.FindCommidity(comId);

            if (com != null)
            {
                MessageBoxDlg dlg = new MessageBoxDlg();
                string message = string.Format("书籍 {0} 已经存在，是否需要覆盖？", com.com_name);
                dlg.InitialData(message, "提示", MessageBoxButtons.OKCancel, MessageBoxDlgIcon.Info);
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            Cursor cursorBak = Cursors.WaitCursor;

            CommityService.Instance.ImportFile(file, null);

            Cursor cursorcur = Cursors.Default;

            MessageBox.Show("加入书籍完成:\n\n");
        }

        /// <summary>
        ///打开一本已经下载好的本地的资源包
        /// </summary>
        private string GetLocalCommidityFileName()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = lastBookPath;
            dlg.RestoreDirectory = true;
            dlg.Filter = "commidity files|*.epub|All files (*.*)|*.*";
            if (dlg.ShowDialog() != DialogResult.OK) return string.Empty;

            lastBookPath = new System.IO.FileInfo(dlg.FileName).Directory.FullName;
            return dlg.FileName;
        }
    }
}
