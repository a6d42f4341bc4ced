/*
 * Gives a button four looks (normal, hover, pressed and selected) by swapping its Image and
 * ForeColor. Every setter and mouse handler updates the _hover, _down or _selected flags and then
 * calls ApplyState, which picks the image and font colour of the highest-priority state, with
 * fallbacks. OnForeColorChanged records any ForeColor set from outside to serve as the last
 * fallback. The _applying flag keeps ApplyState's own writes out of that record. Background
 * colours work separately: NormalBackColor goes straight to BackColor and DownBackColor to
 * FlatAppearance.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Common.Controls.CustomButton
{
    /// <summary>
    /// 扩展按钮：正常、悬停、按下、选中四种状态各有图片和文字颜色。
    /// 当前状态的图片作为按钮的 Image 显示（按 ImageAlign、TextImageRelation 与文字排列）。
    /// </summary>
    public class ButtonEx : Button
    {
        private Image _normalImage;
        private Image _hoverImage;
        private Image _downImage;
        private Image _selectedImage;
        private Color _normalBackColor = Color.Empty;
        private Color _downBackColor = Color.Empty;
        private Color _normalFontColor = Color.Empty;
        private Color _hoverFontColor = Color.Empty;
        private Color _downFontColor = Color.Empty;
        private Color _selectedFontColor = Color.Empty;
        /// <summary>
        /// When false, mouse enter and press are ignored, so only the normal or selected look is
        /// shown.
        /// </summary>
        private bool _handleEvent = true;
        private bool _selected;
        private bool _hover;
        private bool _down;
        /// <summary>
        /// True only while ApplyState writes ForeColor, so that write is not taken as a colour set
        /// from outside.
        /// </summary>
        private bool _applying;
        /// <summary>
        /// The last ForeColor set from outside, used when neither the state's colour nor
        /// NormalFontColor is set.
        /// </summary>
        private Color _plainForeColor = Color.Empty;

        #region 图片

        /// <summary>
        /// 正常状态图片
        /// </summary>
        [DefaultValue(null)]
        public Image NormalImage
        {
            get { return _normalImage; }
            set { _normalImage = value; ApplyState(); }
        }

        /// <summary>
        /// 鼠标悬停图片
        /// </summary>
        [DefaultValue(null)]
        public Image HoverImage
        {
            get { return _hoverImage; }
            set { _hoverImage = value; ApplyState(); }
        }

        /// <summary>
        /// 鼠标按下图片
        /// </summary>
        [DefaultValue(null)]
        public Image DownImage
        {
            get { return _downImage; }
            set { _downImage = value; ApplyState(); }
        }

        /// <summary>
        /// 选中状态图片
        /// </summary>
        [DefaultValue(null)]
        public Image SelectedImage
        {
            get { return _selectedImage; }
            set { _selectedImage = value; ApplyState(); }
        }
        #endregion

        #region 颜色

        /// <summary>
        /// 正常背景色（设置后即作为 BackColor）
        /// </summary>
        public Color NormalBackColor
        {
            get { return _normalBackColor; }
            set
            {
                _normalBackColor = value;
                // An empty colour leaves BackColor as it is. ApplyState never changes BackColor,
                // so it stays the same in every state.
                if (!value.IsEmpty)
                    BackColor = value;
            }
        }

        /// <summary>
        /// 按下时的背景色
        /// </summary>
        public Color DownBackColor
        {
            get { return _downBackColor; }
            set
            {
                _downBackColor = value;
                // A flat button paints its pressed background from FlatAppearance; an explicit
                // FlatAppearance.MouseDownBackColor set afterwards still wins.
                if (!value.IsEmpty)
                    FlatAppearance.MouseDownBackColor = value;
            }
        }

        /// <summary>
        /// 正常文字颜色，未设置时用 ForeColor
        /// </summary>
        public Color NormalFontColor
        {
            get { return _normalFontColor; }
            set { _normalFontColor = value; ApplyState(); }
        }

        /// <summary>
        /// 悬停文字颜色
        /// </summary>
        public Color HoverFontColor
        {
            get { return _hoverFontColor; }
            set { _hoverFontColor = value; ApplyState(); }
        }

        /// <summary>
        /// 按下文字颜色
        /// </summary>
        public Color DownFontColor
        {
            get { return _downFontColor; }
            set { _downFontColor = value; ApplyState(); }
        }

        /// <summary>
        /// 选中文字颜色
        /// </summary>
        public Color SelectedFontColor
        {
            get { return _selectedFontColor; }
            set { _selectedFontColor = value; ApplyState(); }
        }
        #endregion

        #region 状态

        /// <summary>
        /// 是否响应鼠标悬停、按下来切换外观；false 时只显示正常或选中外观
        /// </summary>
        [DefaultValue(true)]
        public bool HandleEvent
        {
            get { return _handleEvent; }
            set
            {
                _handleEvent = value;
                // Clears hover and press, so a button switched off while under the mouse does not
                // keep that look.
                if (!value)
                {
                    _hover = false;
                    _down = false;
                }
                ApplyState();
            }
        }

        /// <summary>
        /// 开关模式：true 时每次单击切换 Selected
        /// </summary>
        [DefaultValue(false)]
        public bool Mode { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        [DefaultValue(false)]
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; ApplyState(); }
        }

        /// <summary>
        /// 是否显示为窗体的默认按钮
        /// </summary>
        [DefaultValue(false)]
        public bool IsDefault1
        {
            // Exposes the protected Button.IsDefault, which controls the default-button look.
            get { return IsDefault; }
            set { IsDefault = value; }
        }
        #endregion

        /// <summary>
        /// 按当前状态换上图片和文字颜色
        /// </summary>
        private void ApplyState()
        {
            Image image;
            Color font;
            // Priority is selected, then pressed, then hover, then normal. For example, a selected
            // button under the mouse shows SelectedImage, and a pressed button with no DownImage
            // falls back to HoverImage and then NormalImage.
            if (_selected)
            {
                image = _selectedImage ?? _normalImage;
                font = _selectedFontColor;
            }
            else if (_down)
            {
                image = _downImage ?? _hoverImage ?? _normalImage;
                font = _downFontColor;
            }
            else if (_hover)
            {
                image = _hoverImage ?? _normalImage;
                font = _hoverFontColor;
            }
            else
            {
                image = _normalImage;
                font = _normalFontColor;
            }

            // For example, hover with no HoverFontColor but NormalFontColor set to red gives red.
            // If both are empty, the colour last set from outside is used, and if that is empty
            // too, ForeColor is left unchanged.
            if (font.IsEmpty)
                font = _normalFontColor.IsEmpty ? _plainForeColor : _normalFontColor;

            _applying = true;
            try
            {
                // The reference check avoids reassigning the same Image, and so avoids a repaint,
                // on every mouse event. A null image clears the picture.
                if (!ReferenceEquals(base.Image, image))
                    base.Image = image;
                if (!font.IsEmpty && base.ForeColor != font)
                    base.ForeColor = font;
            }
            finally
            {
                _applying = false;
            }
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            // Remembers the colour set from outside, used when a state has no font colour.
            if (!_applying)
                _plainForeColor = ForeColor;
            base.OnForeColorChanged(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (_handleEvent)
            {
                _hover = true;
                ApplyState();
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Clears both flags whatever HandleEvent is, so a press dragged off the button does
            // not keep the pressed look.
            _hover = false;
            _down = false;
            ApplyState();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button shows the pressed look.
            if (_handleEvent && e.Button == MouseButtons.Left)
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
            // Toggled before base.OnClick, so Click handlers already see the new Selected value.
            // The Selected setter reapplies the look.
            if (Mode)
                Selected = !Selected;
            base.OnClick(e);
        }
    }
}
