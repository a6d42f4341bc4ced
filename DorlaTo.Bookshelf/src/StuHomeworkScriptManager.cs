/*
 * Opens modal homework dialogs from string IDs, loading their data through HomeworkSvrManager
 * first. The class is COM-visible, so its public methods can be called through COM. StuDoHomework
 * shows the assignment form and then refreshes the lesson center's browser, if one was given.
 * CompleteHomeworkDetail makes two queries, the second keyed by the homework ID from the first,
 * and then shows the completed-homework form. Both methods catch any exception and show the same
 * error dialog.
 */
using System.Windows;
using DorlaTo.Model.ServerModel;
using DorlaTo.ModelService;
using System.Windows.Forms;
using DorlaTo.Common.Controls;
using DorlaTo.Platform.Core.App;
namespace DorlaTo.Bookshelf
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class StuHomeworkScriptManager
    {
        /// <summary>
        /// May be null; StuDoHomework then skips the refresh.
        /// </summary>
        private UCLessonCenter UCLessonCenter;
        public StuHomeworkScriptManager(UCLessonCenter ucenter)
        {
            UCLessonCenter = ucenter;
        }
        public void StuDoHomework(string distributeId)
        {
            try
            {
                //获取作业布置信息
                HomeworkSvrManager svr = new HomeworkSvrManager();
                HomeWorkDistributeResultCollections resultColection = svr.hw_QueryHomeWorkDisById(distributeId);
                FrmHomeworkDo frm1 = new FrmHomeworkDo();
                frm1.InitialData(resultColection);
                frm1.StartPosition = FormStartPosition.CenterParent;
                // ShowDialog blocks until the form closes, so the refresh below runs only after
                // the student has finished with it.
                frm1.ShowDialog();
                if (UCLessonCenter != null)
                {
                    UCLessonCenter.WebBrowser1.Refresh();
                }
            }
            catch
            {
                // Catches any exception from the query or the form and shows a fixed error
                // message; the using block disposes the dialog after it closes.
                using (MessageBoxDlg frmMessageBox = new MessageBoxDlg())
                {
                    frmMessageBox.InitialData("无法获取信息", "获取服务器信息出错", MessageBoxButtons.OK, MessageBoxDlgIcon.Error);
                    frmMessageBox.ShowDialog();
                }
                
            }
        }
        public void CompleteHomeworkDetail(string completeId)
        {
            try
            {
                HomeworkSvrManager svr = new HomeworkSvrManager();
                HomeWorkCompleteColection resultColection = svr.hw_QueryHomeWorkComById(completeId);
                // The homework ID comes from the first query's result, so both queries must
                // succeed before the form opens.
                GetComHomeWorkInfoByUserResult homework = svr.hw_QueryHomeWorkById(resultColection.homeWork.homeworkId);
                FrmHomeworkDone frm = new FrmHomeworkDone();
                frm.InitialData(homework, resultColection);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowDialog();
            }
            catch
            {
                // Same handling as StuDoHomework: any failure in either query or the form ends
                // here.
                using (MessageBoxDlg frmMessageBox = new MessageBoxDlg())
                {
                    frmMessageBox.InitialData("无法获取信息", "获取服务器信息出错", MessageBoxButtons.OK, MessageBoxDlgIcon.Error);
                    frmMessageBox.ShowDialog();
                }
                
            }
        }
    }
}
