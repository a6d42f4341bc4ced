using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Common.Controls.CustomButton
{
    /// <summary>
    /// 图片按钮：按正常、悬停、按下、选中状态绘制对应的图片（铺满控件），不绘制文字。
    /// </summary>
    public class ImageButton : Control
    {
        private Image _normalImage;
        private Image _hoverImage;
        private Image _pushedImage;
        private Image _selectedImage;
        private bool _isSelected;
        private bool _hover;
        private bool _pushed;

        public ImageButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
        }

        /// <summary>
        /// 正常状态图片
        /// </summary>
        [DefaultValue(null)]
        public Image NormalImage
        {
            get { return _normalImage; }
            set { _normalImage = value; Invalidate(); }
        }

        /// <summary>
        /// 鼠标悬停图片
        /// </summary>
        [DefaultValue(null)]
        public Image HoverImage
        {
            get { return _hoverImage; }
            set { _hoverImage = value; Invalidate(); }
        }

        /// <summary>
        /// 鼠标按下图片
        /// </summary>
        [DefaultValue(null)]
        public Image PushedImage
        {
            get { return _pushedImage; }
            set { _pushedImage = value; Invalidate(); }
        }

        /// <summary>
        /// 选中状态图片
        /// </summary>
        [DefaultValue(null)]
        public Image SelectedImage
        {
            get { return _selectedImage; }
            set { _selectedImage = value; Invalidate(); }
        }

        /// <summary>
        /// 是否处于选中状态
        /// </summary>
        [DefaultValue(false)]
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; Invalidate(); }
        }

        /// <summary>
        /// 以代码方式触发一次单击
        /// </summary>
        public void PerformClicked()
        {
            if (Enabled)
            {
                OnClick(EventArgs.Empty);
            }
        }

        /// <summary>
        /// 当前状态要画的图片；缺少该状态的图片时退回正常图片
        /// </summary>
        private Image CurrentImage
        {
            get
            {
                if (_isSelected && _selectedImage != null)
                    return _selectedImage;
                if (Enabled && _pushed && _pushedImage != null)
                    return _pushedImage;
                if (Enabled && (_hover || _pushed) && _hoverImage != null)
                    return _hoverImage;
                return _normalImage;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Image image = CurrentImage;
            if (image != null)
            {
                e.Graphics.DrawImage(image, ClientRectangle);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _hover = false;
            _pushed = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _pushed = true;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _pushed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }
    }
}
