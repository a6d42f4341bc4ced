/*
 * A prompt asking whether to download the lab software now. The caller reads OK or Cancel as the
 * dialog result.
 */
using System.Windows.Forms;
using DorlaTo.Common.Controls;

namespace DorlaTo.Tools.VModel
{
    /// <summary>
    /// 实验室软件还没有下载时的提示：确定则下载
    /// </summary>
    public class FrmSWRDownDlg : MessageBoxDlg
    {
        public FrmSWRDownDlg()
        {
            InitialData("实验室软件还没有下载，现在下载吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxDlgIcon.Question);
        }
    }
}
