/*
 * One entry of the navigation list: a 30-pixel picture strip on the left and a flat button filling
 * the rest. Seleceted switches the button between its plain and highlighted looks.
 */
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common.Controls.CustomButton;

namespace DorlaTo.PersonalCenter
{
    /// <summary>
    /// 导航列表中的一项：左边的图标（自己创建或加入的班级）和按钮
    /// </summary>
    public class UCNavigateBtn : UserControl
    {
        /// <summary>
        /// Text, image and click handlers are not set here; they are set on these public fields.
        /// </summary>
        public ButtonEx btnPublished;
        public PictureBox pbxbtnPublished;

        private bool _seleceted;

        public UCNavigateBtn()
        {
            pbxbtnPublished = new PictureBox
            {
                Dock = DockStyle.Left,
                Width = 30,
                SizeMode = PictureBoxSizeMode.CenterImage
            };
            btnPublished = new ButtonEx
            {
                Dock = DockStyle.Fill,
                FlatStyle = FlatStyle.Flat,
                TextAlign = ContentAlignment.MiddleLeft,
                Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel),
                Cursor = Cursors.Hand,
                NormalFontColor = Color.FromArgb(85, 85, 85),
                SelectedFontColor = Color.White
            };
            btnPublished.FlatAppearance.BorderSize = 0;
            // WinForms docks the most recently added control first, so the picture box takes its
            // left strip before the Fill button takes what remains.
            Controls.Add(btnPublished);
            Controls.Add(pbxbtnPublished);
        }

        /// <summary>
        /// 选中时按钮显示为选中状态：白字、深蓝底
        /// </summary>
        public bool Seleceted
        {
            get { return _seleceted; }
            set
            {
                _seleceted = value;
                btnPublished.Selected = value;
                // Deselecting restores a transparent background, so the parent's color shows
                // behind the button.
                btnPublished.BackColor = value ? Color.FromArgb(52, 110, 167) : Color.Transparent;
            }
        }
    }
}
