/*
 * A skin stylesheet made of its own selectors plus linked stylesheets; both lists start empty and
 * are changed only by editing them in place.
 */
using System.Collections.Generic;

namespace DorlaTo.Platform.Core.Skin
{
    /// <summary>
    /// 皮肤样式表：自身的选择器和关联的样式表
    /// </summary>
    public class Css
    {
        public Css()
        {
            Selectors = new List<CssSelector>();
            AssociationCss = new List<Css>();
        }

        public List<CssSelector> Selectors { get; private set; }

        /// <summary>
        /// 关联样式表，先于自身的选择器应用
        /// </summary>
        public List<Css> AssociationCss { get; private set; }
    }
}
