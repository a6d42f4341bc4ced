/*
 * A skin selector that identifies controls by a Markup string and carries the properties to apply
 * to the controls it matches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DorlaTo.Platform.Core.Skin
{
    /// <summary>
    /// 皮肤选择器：Pattern为cClass时Markup是控件类型名，为cName时是控件名
    /// </summary>
    public class CssSelector
    {
        public CssSelector()
        {
            Property = new List<CssSelectorProperty>();
        }

        public selectorType Pattern { get; set; }

        public string Markup { get; set; }

        public List<CssSelectorProperty> Property { get; private set; }

        /// <summary>
        /// 控件的类型或其基类的类型名（短名或全名）等于Markup
        /// </summary>
        public bool IsMarkupType(Control ctrl)
        {
            // A null control or an empty Markup never matches.
            if (ctrl == null || string.IsNullOrEmpty(Markup))
            {
                return false;
            }
            // Walks up the inheritance chain, so Markup "Control" matches every WinForms control
            // and "Button" also matches a Button subclass.
            for (Type type = ctrl.GetType(); type != null; type = type.BaseType)
            {
                if (type.Name == Markup || type.FullName == Markup)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
