using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Common.Controls.CustomButton
{
    /// <summary>
    /// 图片按钮：图片模式下按正常、悬停、按下、选中、禁用状态显示对应图片，文字居中绘制在图片上；
    /// 单击时把DialogResult交给所在窗体
    /// </summary>
    public class PictureButton : PictureBox
    {
        private Image _normalImage;
        private Image _hoverImage;
        private Image _downImage;
        private Image _selectedImage;
        private Image _disenabledImage;
        private bool _mode;
        private bool _selected;
        private bool _hover;
        private bool _down;

        public PictureButton()
        {
            SizeMode = PictureBoxSizeMode.StretchImage;
        }

        [DefaultValue(null)]
        public Image NormalImage
        {
            get { return _normalImage; }
            set { _normalImage = value; ApplyState(); }
        }

        [DefaultValue(null)]
        public Image HoverImage
        {
            get { return _hoverImage; }
            set { _hoverImage = value; ApplyState(); }
        }

        [DefaultValue(null)]
        public Image DownImage
        {
            get { return _downImage; }
            set { _downImage = value; ApplyState(); }
        }

        [DefaultValue(null)]
        public Image SelectedImage
        {
            get { return _selectedImage; }
            set { _selectedImage = value; ApplyState(); }
        }

        [DefaultValue(null)]
        public Image DisenabledImage
        {
            get { return _disenabledImage; }
            set { _disenabledImage = value; ApplyState(); }
        }

        /// <summary>
        /// 图片模式：true时按状态换图片，false时只显示正常图片
        /// </summary>
        [DefaultValue(false)]
        public bool Mode
        {
            get { return _mode; }
            set { _mode = value; ApplyState(); }
        }

        [DefaultValue(false)]
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; ApplyState(); }
        }

        [DefaultValue(DialogResult.None)]
        public DialogResult DialogResult { get; set; }

        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        private void ApplyState()
        {
            Image image = _normalImage;
            if (_mode)
            {
                if (!Enabled)
                    image = _disenabledImage ?? _normalImage;
                else if (_selected)
                    image = _selectedImage ?? _normalImage;
                else if (_down)
                    image = _downImage ?? _hoverImage ?? _normalImage;
                else if (_hover)
                    image = _hoverImage ?? _normalImage;
            }
            if (!ReferenceEquals(Image, image))
                Image = image;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            ApplyState();
            base.OnEnabledChanged(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _hover = true;
            ApplyState();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _hover = false;
            _down = false;
            ApplyState();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _down = true;
                ApplyState();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _down = false;
            ApplyState();
            base.OnMouseUp(e);
        }

        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            if (form != null && DialogResult != DialogResult.None)
                form.DialogResult = DialogResult;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (!string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(pe.Graphics, Text, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
