/*
 * Fixed-height panel showing one centered message for an empty list.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Read.Controls
{
    /// <summary>
    /// 列表为空时的提示；关键字搜索没有结果时把关键字标红
    /// </summary>
    public class ErrorPanel : Panel
    {
        private readonly Label _message = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public ErrorPanel(string message, ErrorType type, string keyword)
        {
            Height = 60;
            Controls.Add(_message);
            SetInfomation(message, type, keyword);
        }

        public void SetInfomation(string message, ErrorType type, string keyword)
        {
            _message.Text = message;
            // Red is used only for a keyword-type error with a non-empty keyword; the text shown
            // is message alone, without the keyword added.
            _message.ForeColor = type == ErrorType.KEYWORD && !string.IsNullOrEmpty(keyword) ? Color.Red : SystemColors.ControlText;
        }
    }

    public enum ErrorType
    {
        NORMAL,
        KEYWORD
    }
}
