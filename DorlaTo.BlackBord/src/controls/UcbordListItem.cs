/*
 * Builds one row of the saved-board list: a label with the name and save date filling the row,
 * plus two flat buttons on the right. The row's Tag holds the board ID. Clicks on the label and
 * the buttons are raised again as the row's own selectedevent, Deleteevent and Editevent, with the
 * row as sender, so a subscriber reads Tag to learn which board was acted on. IsSelect only
 * changes the background, to mark the board that is open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.BlackBord.controls
{
    /// <summary>
    /// 板书列表中的一项：名称、保存日期，单击打开，可重命名、删除；Tag为板书ID
    /// </summary>
    public class UcbordListItem : UserControl
    {
        private bool _isSelect;

        public UcbordListItem(BlackBordModel model)
        {
            Size = new Size(236, 30);
            Tag = model.ID;
            ForeColor = Color.White;
            Label lblName = new Label();
            lblName.Text = model.name + "  " + model._SaveDate;
            lblName.Dock = DockStyle.Fill;
            lblName.TextAlign = ContentAlignment.MiddleLeft;
            lblName.Click += new EventHandler(lblName_Click);
            // Docked controls are laid out from the last added back to the first. So the rename
            // button takes the far right edge, delete sits to its left, and the Fill label, added
            // first, gets the space that remains.
            Controls.Add(lblName);
            Controls.Add(CreateButton("删除", Deleteevent_Click));
            Controls.Add(CreateButton("重命名", Editevent_Click));
            // Set through the property rather than the field, so the background matches the
            // initial state.
            IsSelect = model.IsSelect;
        }

        /// <summary>
        /// 重命名
        /// </summary>
        public event EventHandler Editevent;

        /// <summary>
        /// 选中（打开）
        /// </summary>
        public event EventHandler selectedevent;

        /// <summary>
        /// 删除
        /// </summary>
        public event EventHandler Deleteevent;

        /// <summary>
        /// 是否为黑板上打开的板书
        /// </summary>
        public bool IsSelect
        {
            get { return _isSelect; }
            set
            {
                _isSelect = value;
                // Only the background marks selection; an unselected row shows its parent's
                // background through Transparent.
                BackColor = value ? Color.FromArgb(90, 150, 120) : Color.Transparent;
            }
        }

        private Button CreateButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Dock = DockStyle.Right;
            button.Width = 56;
            button.FlatStyle = FlatStyle.Flat;
            button.Click += click;
            return button;
        }

        private void lblName_Click(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing. The sender passed on is the row, not the
            // label, so handlers can read the row's Tag.
            if (selectedevent != null)
            {
                selectedevent(this, e);
            }
        }

        private void Editevent_Click(object sender, EventArgs e)
        {
            // Same pattern as the label click: the row, not the button, is the sender.
            if (Editevent != null)
            {
                Editevent(this, e);
            }
        }

        private void Deleteevent_Click(object sender, EventArgs e)
        {
            // Same pattern again: subscribers get the row and its Tag.
            if (Deleteevent != null)
            {
                Deleteevent(this, e);
            }
        }
    }
}
