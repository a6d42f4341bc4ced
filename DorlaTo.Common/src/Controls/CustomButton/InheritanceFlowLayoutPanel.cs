using System.Windows.Forms;

namespace DorlaTo.Common.Controls.CustomButton
{
    /// <summary>
    /// 放在基窗体上、供派生窗体继承使用的流式布局面板（标题栏按钮区）。
    /// </summary>
    public class InheritanceFlowLayoutPanel : FlowLayoutPanel
    {
    }
}
