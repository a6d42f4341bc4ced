/*
 * Draws a picture button that shows one image when unselected and another when selected. It can
 * add a centered text label and, while selected, a 4-pixel underline strip along the bottom.
 * Selection comes from the Selected setter, a mouse press on the button, or a press on the label;
 * each path swaps the image, bolds and recolors the label, and calls ToUnderline to add or remove
 * the strip. Adjust recenters the label and resizes the strip whenever the button or label size
 * changes or the button becomes visible. Nothing in this class clears selection on a click; other
 * code must set Selected to false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace DorlaTo.Shop.Controls
{
    /// <summary>
    /// 图标标签
    /// </summary>
    public class TwoTypeButton : PictureBox
    {
        private Image _normalimg;
        private string _groupId = string.Empty;
        private string _label = string.Empty;
        private Label _lbl;
        private Color _normallblclr = Color.Black;
        private Color _selectedlblclr = Color.White;
        private bool _selected;
        private Image _selectedimg;
        private Color _underlineclr = Color.FromArgb(0, 154, 201);
        private Panel _underline = new Panel();
        private bool _dispUnderline;
        private IContainer components;

        /// <summary>
        /// 按钮默认图片
        /// </summary>
        public Image NormalImage
        {
            get { return this._normalimg; }
            set
            {
                // The new image is shown right away only while the button is unselected; otherwise
                // it appears once Selected becomes false.
                this._normalimg = value;
                if (!this._selected)
                {
                    this.Image = this._normalimg;
                }
            }
        }

        /// <summary>
        /// 按钮选中图片
        /// </summary>
        public Image SelectedImage
        {
            get { return this._selectedimg; }
            // Unlike NormalImage, this setter does not change the displayed image, so a change
            // made while selected shows only at the next selection.
            set { this._selectedimg = value; }
        }

        /// <summary>
        /// 单选按钮分组ID
        /// </summary>
        [Category("GroupId"), Description("单选分组ID")]
        public string GroupId
        {
            get { return this._groupId; }
            set
            {
                this._groupId = value;
            }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Selected
        {
            get { return this._selected; }

            set
            {
                // Setting the current value again returns here without touching the label, image
                // or underline. A mouse press sets the field directly, so setting Selected to true
                // after a press does nothing.
                if (this._selected == value)
                {
                    return;
                }
                this._selected = value;
                if (this._selected)
                {
                    if (this._lbl != null)
                    {
                        this._lbl.Font = this._lbl.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
                        this._lbl.ForeColor = this._selectedlblclr;
                    }
                    this.Image = this._selectedimg;
                }
                else
                {
                    if (this._lbl != null)
                    {
                        this._lbl.Font = this._lbl.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
                        this._lbl.ForeColor = this._normallblclr;
                    }
                    this.Image = this._normalimg;
                }
                ToUnderline();
            }
        }

        /// <summary>
        /// 按钮内部文本标签
        /// </summary>
        [Category("GroupId"), Description("单选分组ID")]
        public string Label
        {
            get { return this._label; }
            set
            {
                // Starting from the empty default, setting an empty value is ignored. Setting an
                // empty value after a non-empty one removes and disposes the label.
                if (this._label == value)
                {
                    return;
                }
                this._label = value;
                this.ShowLabel();
            }
        }

        /// <summary>
        /// 是否显示下划线
        /// </summary>
        [Category("GroupId"), Description("单选分组ID")]
        public bool DisplayUnderline
        {
            get { return this._dispUnderline; }
            set
            {
                // The strip is shown only when this flag and Selected are both true; setting the
                // flag alone re-runs that check.
                this._dispUnderline = value;
                ToUnderline();
            }
        }

        /// <summary>
        /// 按钮构造方法
        /// </summary>
        public TwoTypeButton()
        {
            // Only this constructor makes the background transparent, stretches the image, and
            // hooks the size and visibility handlers. The container overload below only registers
            // with the container and creates the components.
            this.InitializeComponent();

            this.BackColor = Color.Transparent;
            this.SizeMode = PictureBoxSizeMode.StretchImage;

            this.SizeChanged += new EventHandler(this.TwoTypeButton_SizeChanged);
            this.VisibleChanged += new EventHandler(TwoTypeButton_VisibleChanged);
        }

        /// <summary>
        /// The size can change while the button is hidden, so placement is recomputed each time it
        /// becomes visible.
        /// </summary>
        private void TwoTypeButton_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.Adjust();
            }
        }

        public TwoTypeButton(IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
        }

        /// <summary>
        /// The label is centered horizontally with a fixed top of 5; for example, a 120-pixel
        /// button and a 60-pixel label put it at x = 30. The strip takes the full width and sits at
        /// Height − 4, for example y = 36 on a 40-pixel button.
        /// </summary>
        public void Adjust()
        {
            if (this._lbl != null)
            {
                this._lbl.SizeChanged -= new EventHandler(this.lbl_SizeChanged);
                this._lbl.Location = new Point((this.Width - this._lbl.Width) / 2, 5);
                this._lbl.SizeChanged += new EventHandler(this.lbl_SizeChanged);
            }

            this._underline.Size = new Size(this.Width, 4);
            this._underline.Location = new Point(0, this.Height - this._underline.Height);
        }

        /// <summary>
        /// An existing label is reused, with only its text, font, color and handlers changed. It is
        /// positioned by Adjust, which runs through the SizeChanged handler attached here or
        /// through a size or visibility change of the button.
        /// </summary>
        private void ShowLabel()
        {
            if (this._label.Length == 0)
            {
                this.Controls.Remove(this._lbl);
                this._lbl.Dispose();
                this._lbl = null;
                return;
            }
            if (this._lbl == null)
            {
                this._lbl = new Label();
            }
            this._lbl.Text = this._label;
            this._lbl.AutoSize = true;
            this._lbl.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this._lbl.ForeColor = this._normallblclr;
            this._lbl.SizeChanged += new EventHandler(this.lbl_SizeChanged);
            this._lbl.MouseDown += new MouseEventHandler(this._lbl_MouseDown);
            this._lbl.TextAlign = ContentAlignment.MiddleCenter;
            this._lbl.BackColor = Color.Transparent;
            this.Controls.Add(this._lbl);
        }

        private void ToUnderline()
        {
            if (_dispUnderline && _selected)
            {
                this._underline.BackColor = this._underlineclr;
                this._underline.Size = new Size(this.Width, 4);
                this._underline.Location = new Point(0, this.Height - this._underline.Height);
                this._underline.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
                this._underline.VisibleChanged += new EventHandler(this._underline_VisibleChanged);
                this.Controls.Add(this._underline);
            }
            else
            {
                // The strip is removed only when it is a child, so calling this while unselected
                // with no strip shown does nothing.
                if (this.Controls.Contains(this._underline))
                {
                    this._underline.VisibleChanged -= new EventHandler(this._underline_VisibleChanged);
                    this.Controls.Remove(this._underline);
                }
            }
        }

        #region "事件"
        /// <summary>
        /// 按钮鼠标按下事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press applies the selected look every time, even when the button is already
            // selected, and sets the field directly instead of going through Selected.
            this.Image = this._selectedimg;
            if (this._lbl != null)
            {
                this._lbl.Font = this._lbl.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
                this._lbl.ForeColor = this._selectedlblclr;
            }
            this._selected = true;
            ToUnderline();
            base.OnMouseDown(e);
        }

        private void TwoTypeButton_SizeChanged(object sender, EventArgs e)
        {
            this.Adjust();
        }

        private void lbl_SizeChanged(object sender, EventArgs e)
        {
            this.Adjust();
        }

        /// <summary>
        /// The label sits over the button and receives presses on its own area, so this repeats the
        /// selection for those presses. It then calls base.OnMouseDown, which raises the button's
        /// MouseDown with the label's event arguments. Unlike OnMouseDown, it stops early when the
        /// button is already selected.
        /// </summary>
        private void _lbl_MouseDown(object sender, MouseEventArgs e)
        {
            if (this._selected)
            {
                return;
            }
            this.Image = this._selectedimg;
            if (this._lbl != null)
            {
                this._lbl.Font = this._lbl.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
                this._lbl.ForeColor = this._selectedlblclr;
            }
            this._selected = true;
            ToUnderline();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Repaints the strip whenever its visibility changes.
        /// </summary>
        private void _underline_VisibleChanged(object sender, EventArgs e)
        {
            this._underline.Refresh();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region "代码生成的代码"
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

    }
}
