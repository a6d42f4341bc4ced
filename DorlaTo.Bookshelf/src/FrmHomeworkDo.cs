/*
 * Shows an assigned homework read-only above an answer box and submits the typed answer.
 * InitialData must run before 提交 is pressed, because Submit works on the stored _data. On success
 * the dialog closes with OK; on failure it shows an error message and stays open.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common.Controls;
using DorlaTo.ModelService;
using Newtonsoft.Json;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 学生做作业：显示布置的作业（标题、截止时间、要求），填写答案后提交（hw_Do）
    /// </summary>
    public class FrmHomeworkDo : Form
    {
        private readonly TextBox _tbxHomework = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Top, Height = 120 };
        private readonly TextBox _tbxAnswer = new TextBox { Multiline = true, Dock = DockStyle.Fill };
        private HomeWorkDistributeResultCollections _data;

        public FrmHomeworkDo()
        {
            Text = "做作业";
            ClientSize = new Size(480, 360);
            var submit = new Button { Text = "提交", Dock = DockStyle.Bottom };
            submit.Click += (s, e) => Submit();
            // The Fill box is added first, so it comes last in docking order. The bottom button
            // and the top text box take their space before the answer box fills what is left.
            Controls.Add(_tbxAnswer);
            Controls.Add(_tbxHomework);
            Controls.Add(submit);
        }

        public void InitialData(HomeWorkDistributeResultCollections data)
        {
            _data = data;
            var homework = data.result.homeWork;
            _tbxHomework.Text = string.Format("{0}\r\n截止时间：{1}\r\n{2}", homework.title, homework.deadLine, homework.memo);
        }

        private void Submit()
        {
            // The JSON round trip makes a separate HomeWorkDistribute, so writing the answer into
            // memo leaves the object held in _data unchanged.
            HomeWorkDistribute work = JsonConvert.DeserializeObject<HomeWorkDistribute>(JsonConvert.SerializeObject(_data.result.homeWorkDistribute));
            work.memo = _tbxAnswer.Text;
            bool done;
            using (HomeworkSvrManager svr = new HomeworkSvrManager())
            {
                // Submits with an empty attachment list, and the service object is disposed before
                // the result is checked.
                done = svr.DoHomework(work, new List<HomeWorkDisAtt>(), "");
            }
            if (done)
            {
                // Setting DialogResult on a modal form closes it.
                DialogResult = DialogResult.OK;
                return;
            }
            using (MessageBoxDlg dlg = new MessageBoxDlg())
            {
                dlg.InitialData("提交作业失败！", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Error);
                dlg.ShowDialog();
            }
        }
    }
}
