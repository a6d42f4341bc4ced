/*
 * Suppresses background painting: the strip background draws nothing, and panel backgrounds are
 * marked handled.
 */
using System.Windows.Forms;

namespace DorlaTo.Core.View
{
    class StatusBarRender : ToolStripRenderer
    {
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
        }

        protected override void OnRenderToolStripPanelBackground(ToolStripPanelRenderEventArgs e)
        {
            e.Handled = true;
        }
    }
}
