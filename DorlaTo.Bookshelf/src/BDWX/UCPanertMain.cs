/*
 * Base user control for video module views, holding a shared TextBox and ToolTip plus a virtual
 * InitanlControl hook that is empty here for subclasses.
 */
using System.Windows.Forms;

namespace DorlaTo.Bookshelf.BDWX
{
    /// <summary>
    /// 视频模块主要的基类
    /// </summary>
    public partial class UCPanertMain : UserControl
    {
        /// <summary>
        /// 用来和collect或者pagenum进行交互
        /// </summary>
        public TextBox txt;

        public ToolTip _TitleTip;

        public UCPanertMain()
        {
            InitializeComponent();
        }

        public virtual void InitanlControl(FormWindowState _FrmWindowState, ToolTip tiptitle)
        {
        }
    }
}
