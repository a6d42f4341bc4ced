/*
 * A fixed 300×100 transparent panel holding a single centered grey message label.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.PersonalCenter
{
    /// <summary>
    /// 没有加入班级时在内容区显示的提示
    /// </summary>
    public class UcShowNoJionClass : UserControl
    {
        public UcShowNoJionClass()
        {
            Size = new Size(300, 100);
            BackColor = Color.Transparent;
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.FromArgb(85, 85, 85),
                Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel),
                Text = "您还没有加入班级，请先创建或加入班级"
            });
        }
    }
}
