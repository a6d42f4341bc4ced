/*
 * Holds the skin table keyed by skin name and the current theme name, and raises ThemeChanging
 * after each real change of the name. The new name is already stored when handlers run, so they
 * read it from ThemeName.
 */
using System;
using System.Collections.Generic;

namespace DorlaTo.Platform.Core.Skin
{
    /// <summary>
    /// 皮肤上下文（MyApp.ThemeContext）：皮肤表与当前主题
    /// </summary>
    public class ThemeContext
    {
        private string _themeName;

        public ThemeContext()
        {
            Skins = new Dictionary<string, Css>();
        }

        /// <summary>
        /// 皮肤名 → 样式表
        /// </summary>
        public IDictionary<string, Css> Skins { get; private set; }

        /// <summary>
        /// 当前主题；改变时触发ThemeChanging，各窗体重新应用皮肤
        /// </summary>
        public string ThemeName
        {
            get { return _themeName; }
            set
            {
                // Setting the same name again does nothing, so handlers are not called twice; the
                // comparison is ordinal and case-sensitive.
                if (_themeName == value)
                {
                    return;
                }
                _themeName = value;
                // Copying the delegate first means an unsubscribe between the null check and the
                // call cannot cause a null call.
                EventHandler handler = ThemeChanging;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler ThemeChanging;
    }
}
