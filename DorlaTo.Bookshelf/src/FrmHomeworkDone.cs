/*
 * Fills one read-only, scrolling text box with the homework title and requirements, then the
 * student's answer, completion time, rank and comment. Both arguments, and their homeWork and
 * homeWorkComplete members, must be non-null. Null fields inside them print as empty text.
 */
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.ModelService;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 学生看已完成的作业：作业要求、自己的答案和老师的批阅（等级、评语）
    /// </summary>
    public class FrmHomeworkDone : Form
    {
        private readonly TextBox _tbxDetail = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };

        public FrmHomeworkDone()
        {
            Text = "作业详情";
            ClientSize = new Size(480, 360);
            Controls.Add(_tbxDetail);
        }

        public void InitialData(GetComHomeWorkInfoByUserResult homework, HomeWorkCompleteColection complete)
        {
            var answer = complete.homeWorkComplete;
            _tbxDetail.Text = string.Format("{0}\r\n{1}\r\n\r\n我的答案：{2}\r\n完成时间：{3}\r\n等级：{4}\r\n评语：{5}",
                homework.homeWork.title, homework.homeWork.memo, answer.memo, answer.completeTime, answer.rank, answer.comment);
        }
    }
}
