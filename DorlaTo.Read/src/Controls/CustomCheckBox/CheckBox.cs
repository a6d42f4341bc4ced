/*
 * Wraps a WinForms CheckBox so its CheckChanged event reports only user clicks; a flag raised
 * around programmatic sets tells the inner handler to stay quiet.
 */
using System;
using System.Windows.Forms;

namespace DorlaTo.Read.Controls.CustomCheckBox
{
    /// <summary>
    /// 带文字的复选框；CheckChanged只在用户点击时引发，代码设置Checked时不引发
    /// </summary>
    public class CheckBox : UserControl
    {
        private readonly System.Windows.Forms.CheckBox _box = new System.Windows.Forms.CheckBox();
        private bool _setting;

        public event EventHandler CheckChanged;

        public CheckBox()
        {
            _box.Dock = DockStyle.Fill;
            _box.CheckedChanged += Box_CheckedChanged;
            Controls.Add(_box);
        }

        public bool Checked
        {
            get { return _box.Checked; }
            set
            {
                // The flag must be set before assigning, since the inner CheckedChanged fires
                // synchronously during the assignment.
                _setting = true;
                _box.Checked = value;
                _setting = false;
            }
        }

        public string Label
        {
            get { return _box.Text; }
            set { _box.Text = value; }
        }

        private void Box_CheckedChanged(object sender, EventArgs e)
        {
            // Setting Checked to its current value raises nothing at all, since the inner box does
            // not change.
            if (!_setting && CheckChanged != null)
            {
                CheckChanged(this, EventArgs.Empty);
            }
        }
    }
}
