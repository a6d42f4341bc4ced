/*
 * Rebuilds the micro-classroom catalogue from the resource that is currently open. AddControl
 * disposes any previous panel, loads the chapter list for the book's current chapter, and adds one
 * cell list per top-level unit to a scrolling panel. RefreshControl only repeats this, so it must
 * be called whenever the current resource changes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.Bookshelf.BDWX;
using DorlaTo.Common.Catelog;
using DorlaTo.Model.CommidityModel;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.MVVM;

namespace DorlaTo.Bookshelf.MicroClassroomTeacher
{
    /// <summary>
    /// 微课室主窗体：当前打开的视频课堂资源的目录（chapter.xml），每个单元一行视频；
    /// 伴读视频（内容类型198）用伴读的单元列表
    /// </summary>
    public class WeiKeTangFrm : FrmViewBase
    {
        private UCPanertMain _content;

        public WeiKeTangFrm()
        {
            Name = "微课堂";
            Text = "微课堂";
            AddControl();
        }

        /// <summary>
        /// 按当前资源重新建立目录
        /// </summary>
        public void RefreshControl()
        {
            AddControl();
        }

        private void AddControl()
        {
            if (_content != null)
            {
                Controls.Remove(_content);
                _content.Dispose();
            }
            // Works on a clone of the current commodity, so the cell lists hold a copy. The
            // resource model is cast to BookModel, and the cast throws if it is any other type.
            CurrentCommidity current = CommityService.Instance.CurrentCommidity.Clone();
            BookModel book = (BookModel)current.ExcResourceModel;
            // Cleared before the null check, so a refresh with no book keeps no reference to the
            // disposed panel.
            _content = null;
            // 还没有打开视频课堂资源时没有目录
            if (book == null)
            {
                return;
            }
            List<Charpter> cps = CatelogHelper.GetInstance().LoadBookCatelogEx(book.UserCurrentChapter);
            VideoPlayConfig config = new VideoPlayConfig();

            _content = new UCPanertMain { Dock = DockStyle.Fill, AutoScroll = true };
            _content._TitleTip = new ToolTip();
            _content.txt = new TextBox { Width = 0, Height = 0, TabStop = false };
            _content.Controls.Add(_content.txt);
            foreach (Charpter unit in cps.Where(c => c.parentid == "-1"))
            {
                List<Charpter> cells = cps.Where(c => c.parentid == unit.pid).ToList();
                // A unit with no children becomes its own single cell, so every unit still gets a
                // row.
                if (cells.Count == 0)
                {
                    cells.Add(unit);
                }
                Control list = book.commidity.content_type == 198
                    ? (Control)new UCBDWXCellList(0, cells, current, unit.label, config, _content)
                    : new UCCelllist(0, cells, current, unit.label, config, _content);
                list.Dock = DockStyle.Top;
                // Docking follows reverse z-order. Bringing each new Top list to the front docks
                // it after the earlier ones, which is why it ends up beneath them.
                _content.Controls.Add(list);
                // 后加的单元排在下面
                list.BringToFront();
            }
            Controls.Add(_content);
            // Brought to front so this Fill panel is docked after any other docked controls on the
            // form and takes only the space left over.
            _content.BringToFront();
        }
    }
}
