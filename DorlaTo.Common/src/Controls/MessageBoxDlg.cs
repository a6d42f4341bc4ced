using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Common.Controls
{
    /// <summary>
    /// 提示框：图标、消息和按钮（OK、OKCancel、YesNo…），ShowDialog返回按下的按钮
    /// </summary>
    public class MessageBoxDlg : Form
    {
        private readonly PictureBox _icon = new PictureBox();
        private readonly Label _message = new Label();
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel();

        public MessageBoxDlg()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 150);
            Font = new Font("微软雅黑", 10F);

            _icon.SetBounds(16, 24, 32, 32);
            _icon.SizeMode = PictureBoxSizeMode.StretchImage;
            _message.SetBounds(60, 16, 284, 80);
            _message.TextAlign = ContentAlignment.MiddleLeft;
            _buttons.FlowDirection = FlowDirection.RightToLeft;
            _buttons.Dock = DockStyle.Bottom;
            _buttons.Height = 44;
            _buttons.Padding = new Padding(8);
            Controls.Add(_icon);
            Controls.Add(_message);
            Controls.Add(_buttons);
        }

        /// <summary>
        /// 设置消息、标题、按钮和图标
        /// </summary>
        public void InitialData(string message, string title, MessageBoxButtons buttons, MessageBoxDlgIcon icon)
        {
            _message.Text = message;
            Text = title;
            _icon.Image = IconImage(icon);
            _buttons.Controls.Clear();
            // 从右到左排列，所以先加最右的按钮
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    AddButton("取消", DialogResult.Cancel);
                    AddButton("确定", DialogResult.OK);
                    break;
                case MessageBoxButtons.YesNo:
                    AddButton("否", DialogResult.No);
                    AddButton("是", DialogResult.Yes);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    AddButton("取消", DialogResult.Cancel);
                    AddButton("否", DialogResult.No);
                    AddButton("是", DialogResult.Yes);
                    break;
                case MessageBoxButtons.RetryCancel:
                    AddButton("取消", DialogResult.Cancel);
                    AddButton("重试", DialogResult.Retry);
                    break;
                default:
                    AddButton("确定", DialogResult.OK);
                    break;
            }
        }

        public void SetMessageFont(Font font)
        {
            _message.Font = font;
        }

        private void AddButton(string text, DialogResult result)
        {
            var button = new Button { Text = text, DialogResult = result, Width = 80 };
            _buttons.Controls.Add(button);
            if (result == DialogResult.Cancel || result == DialogResult.No)
            {
                CancelButton = button;
            }
            else
            {
                AcceptButton = button;
            }
        }

        private static Image IconImage(MessageBoxDlgIcon icon)
        {
            switch (icon)
            {
                case MessageBoxDlgIcon.Question:
                    return SystemIcons.Question.ToBitmap();
                case MessageBoxDlgIcon.Warning:
                case MessageBoxDlgIcon.Exclamation:
                    return SystemIcons.Warning.ToBitmap();
                case MessageBoxDlgIcon.Error:
                    return SystemIcons.Error.ToBitmap();
                default:
                    return SystemIcons.Information.ToBitmap();
            }
        }
    }
}
