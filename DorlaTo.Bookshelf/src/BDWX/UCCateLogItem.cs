/*
 * A catalog entry that shows a name and keeps its id in Tag. Hovering highlights the label, and
 * IsSelect keeps that highlight after the mouse leaves. A click disables the entry and raises
 * OnClick. If there are no subscribers, the entry is re-enabled at once; otherwise it stays
 * disabled until something sets Enabled again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Bookshelf.BDWX
{
    public partial class UCCateLogItem : UserControl
    {

        #region define
        /// <summary>
        /// 是否选中
        /// </summary>
        private bool _isSelect = false;

        public event EventHandler<EventArgs> OnClick;

        #endregion

        #region event

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelect
        {
            get { return _isSelect; }
            // Setting this repaints at once, so selecting from outside shows the highlight without
            // a mouse event.
            set
            {
                _isSelect = value;
                if (_isSelect)
                    this.lblItemName.BackColor = Color.FromArgb(231, 241, 255);
                else
                    this.lblItemName.BackColor = Color.WhiteSmoke;
            }
        }
        #endregion
        string name = string.Empty;
        string ID = string.Empty;
        public UCCateLogItem(string namep,string id)
        {
            InitializeComponent();
            name = namep;
            ID = id;
            lblItemName.Text = name;
            this.Tag = ID;
            lblItemName.Click += new EventHandler(lblItemName_Click);
            lblItemName.MouseEnter += new EventHandler(lblItemName_MouseEnter);
            lblItemName.MouseLeave += new EventHandler(lblItemName_MouseLeave);
        }

        void lblItemName_MouseLeave(object sender, EventArgs e)
        {
            // A selected entry keeps its highlight when the pointer leaves.
            if (!_isSelect)
                lblItemName.BackColor = Color.WhiteSmoke;
        }

        void lblItemName_MouseEnter(object sender, EventArgs e)
        {
            lblItemName.BackColor = Color.FromArgb(231, 241, 255);
        }

        void lblItemName_Click(object sender, EventArgs e)
        {
            // While disabled, further clicks are ignored, so one click raises OnClick only once.
            if (this.Enabled)
            {
                this.Enabled = false;
                if (OnClick != null)
                {
                    lblItemName.BackColor = Color.FromArgb(231, 241, 255);
                    this.OnClick(this, e);
                }
                else
                {
                    this.Enabled = true;
                }
            }
        }

    }
}
