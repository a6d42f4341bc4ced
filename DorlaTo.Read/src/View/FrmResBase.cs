/*
 * Borderless base window for resource players, with a blue background, a white title strip that
 * drags the window, and flat buttons that toggle maximised state and close. Subclasses reach the
 * title and buttons through protected fields and place the buttons themselves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Read.View
{
    /// <summary>
    /// 资源播放窗口的基类：无边框，顶部标题栏（拖动移动窗口）带最大化/还原和关闭按钮
    /// </summary>
    public class FrmResBase : Form
    {
        private Point _dragStart;
        protected Label lblTitle;
        protected Button btnClose;
        protected Button btnMaxMin;

        public FrmResBase()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.FromArgb(70, 159, 219);
            // Starts as wide as the form is at construction; the Right anchor then stretches it as
            // the form resizes.
            lblTitle = new Label { Location = new Point(0, 0), Size = new Size(Width, 25), ForeColor = Color.White, TextAlign = ContentAlignment.MiddleLeft, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            btnClose = new Button { Text = "×", Size = new Size(20, 20), FlatStyle = FlatStyle.Flat, ForeColor = Color.White, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnMaxMin = new Button { Text = "□", Size = new Size(20, 20), FlatStyle = FlatStyle.Flat, ForeColor = Color.White, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnClose.Click += (s, e) => Close();
            // Toggles between Maximized and Normal; any other state goes to Maximized.
            btnMaxMin.Click += (s, e) => WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            lblTitle.MouseDown += (s, e) => _dragStart = e.Location;
            lblTitle.MouseMove += LblTitle_MouseMove;
            Controls.Add(lblTitle);
            Controls.Add(btnClose);
            Controls.Add(btnMaxMin);
        }

        private void LblTitle_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging works only in Normal state, so a maximised window stays in place until it
            // is restored.
            if (e.Button == MouseButtons.Left && WindowState == FormWindowState.Normal)
            {
                Location = new Point(Location.X + e.X - _dragStart.X, Location.Y + e.Y - _dragStart.Y);
            }
        }
    }
}
