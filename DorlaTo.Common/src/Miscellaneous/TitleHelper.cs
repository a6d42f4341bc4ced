using System;
using DorlaTo.Common.CharHelper;

namespace DorlaTo.Common.Miscellaneous
{
    /// <summary>
    /// 标题辅助类，修改程序标题。
    /// </summary>
    public class TitleHelper
    {
        /// <summary>
        /// 修订标题
        /// </summary>
        /// <param name="title"></param>
        public static string ReviseTitle(string title)
        {
            string replaceTitle = GetTitle();
            // Null means no setting or no marker, and the title passed in is kept. An empty string
            // does replace it.
            if (replaceTitle != null)//如果没有进行配置，那么就不进行这种操作。
                title = replaceTitle;

            return title;
        }

        /// <summary>
        /// 获取替换标题。
        /// </summary>
        static string GetTitle()
        {
            try
            {
                string title = ConfigAppSettingsHelper.GetStringValue("mainTitle", "");
                if (string.IsNullOrEmpty(title))
                    return null;

                // Only values that start with the "_valtetro_" marker override the title; any
                // other value is ignored.
                if (!title.StartsWith("_valtetro_"))
                    return null;

                title = title.Substring("_valtetro_".Length);
                // The literal "empty" after the marker gives an empty title, since an empty
                // setting value already means no override.
                if (title == "empty")
                    return string.Empty;
                return title;
            }
            catch
            {
                return null;
            }
        }
    }
}
