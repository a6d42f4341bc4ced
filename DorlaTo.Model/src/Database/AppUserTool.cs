/*
 * Describes one tool entry in the launcher. Its icon comes either from the file the entry points
 * to or, for system tools, from an image that was assigned to it.
 */
using System.Drawing;

namespace DorlaTo.Model.Database
{
    public class AppUserTool
    {
        /// <summary>
        /// 工具ID，唯一
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 工具呈现文本
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// 路径：如果该工具是系统工具，则此处存放工具类名或Dll名
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// 是否相对路径
        /// </summary>
        public bool IsRelativePath { get; set; }

        public int SortNo { get; set; }

        private System.Drawing.Image _icon = null;
        /// <summary>
        /// 工具图标，如果该工具是系统工具，则此处存放图片的hash或文件的secretkey
        /// </summary>
        public System.Drawing.Image Icon
        {
            get
            {
                // For non-system tools the stored _icon is ignored. The getter extracts the icon
                // linked to Path and makes a new bitmap on every read.
                if (!this.IsSystem)
                {
                    // Path is checked as given and IsRelativePath is not used, so a relative path
                    // resolves against the current directory. A missing file gives null.
                    if (!System.IO.File.Exists(Path))
                        return null;
                    return System.Drawing.Icon.ExtractAssociatedIcon(Path).ToBitmap();
                }
                else
                {
                    return _icon;
                }

            
            }
            set
            {
                // The setter always stores the value, but the getter returns it only while
                // IsSystem is true.
                _icon = value;
            }
        }
        /// <summary>
        /// 是否是系统工具
        /// </summary>
        public bool IsSystem { get; set; }
    }
}
