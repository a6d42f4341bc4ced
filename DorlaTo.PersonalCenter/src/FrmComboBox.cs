/*
 * A small borderless popup form that, when given an anchor control, opens just below and to the
 * right of it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.PersonalCenter
{
    public partial class FrmComboBox : Form
    {
        public Control _ctrl = null;
        public FrmComboBox()
        {
            InitializeComponent();
        }

        private void FrmComboBox_Load(object sender, EventArgs e)
        {
            if (_ctrl != null)
            {
                Point p = _ctrl.PointToScreen(new Point(0, 0));
                // Offsets 25 and 28 pixels from the anchor's top-left screen corner.
                Location = new Point(p.X + 25, p.Y + 28);
            }
        }
    }
}
