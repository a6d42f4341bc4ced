/*
 * RefreshLayout reflows the books first, and only then does Invalidate repaint the shelf boards at
 * their new positions.
 */
namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 教师书架的书本面板：书城的固定背景面板（画书架隔板），书本增删后重新排列并重画隔板
    /// </summary>
    public class FixedBackgroundFlowLayoutPanelTeacher : DorlaTo.Shop.Control.FixedBackgroundFlowLayoutPanel
    {
        public void RefreshLayout()
        {
            PerformLayout();
            Invalidate();
        }
    }
}
