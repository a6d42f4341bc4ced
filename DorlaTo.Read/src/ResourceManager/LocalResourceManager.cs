/*
 * Lists one reader's local resources twenty per page in a checkbox ListView. Checks live in a set
 * of ResourceVo kept apart from the list items, so they survive paging and are reapplied on each
 * refill; RefreshGrid rebuilds the visible page from _resources and that set. A _filling flag
 * marks refills so ListView events raised while items are added neither alter the set nor reach
 * subscribers. User actions come out as three events: check changes report whether all are
 * checked, selection reports one resource, and a double-click asks to manage one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.ICore.IReader;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.Read.Argment;
using DorlaTo.Read.Delegate;
using DorlaTo.Read.Service;
using DorlaTo.Read.ToolBar.Services;

namespace DorlaTo.Read.ResourceManager
{
    /// <summary>
    /// 阅读器当前页上的本地资源：分页列出，可勾选（跨页保留），单击选中资源，双击管理资源
    /// </summary>
    public class LocalResourceManager : UserControl, ILocalResourceManager
    {
        /// <summary>
        /// 每页的资源数
        /// </summary>
        public const int PageSize = 20;

        private readonly ListView _list = new ListView();
        /// <summary>
        /// Always a subset of _resources, since Resources trims it and SelectedAllResource rebuilds
        /// it, which keeps the all-checked count test valid; membership follows ResourceVo
        /// equality.
        /// </summary>
        private readonly HashSet<ResourceVo> _checked = new HashSet<ResourceVo>();
        private List<ResourceVo> _resources = new List<ResourceVo>();
        private readonly string _readerbz;
        private int _currentPage = 1;
        private bool _filling;

        public event SelectedAllResourceEventHandler SelectedAll;
        public event SelectedResourceEventHandler SelectedResource;
        public event ManageResourceEventHandler ManageResource;

        /// <summary>
        /// 列出阅读器readerbz当前页上的资源，从列表的第pageIndex页（超出时为最后一页）开始
        /// </summary>
        public LocalResourceManager(LocalManagerType type, string readerbz, int pageIndex)
        {
            _readerbz = readerbz;
            _list.Dock = DockStyle.Fill;
            _list.View = System.Windows.Forms.View.Details;
            _list.CheckBoxes = true;
            _list.FullRowSelect = true;
            _list.MultiSelect = false;
            _list.HideSelection = false;
            _list.Columns.Add("名称", 220);
            _list.Columns.Add("类型", 80);
            _list.Columns.Add("页码", 60);
            _list.ItemChecked += List_ItemChecked;
            _list.SelectedIndexChanged += List_SelectedIndexChanged;
            _list.DoubleClick += List_DoubleClick;
            Controls.Add(_list);

            // Without reader data for readerbz the list stays empty and the control still builds
            // with one page.
            IReaderData data = BookReaderManager.Instance.GetInterface<IReaderData>(readerbz, FileDefineService.ReaderDataSvr);
            if (data != null)
            {
                _resources = ReaderService.Instance.ConvertToVo(ReaderService.Instance.QureyLocalResources(readerbz, data.CurrentCommidity));
            }
            // Clamps the requested page: asking for page 5 of 2 opens page 2.
            _currentPage = Math.Max(1, Math.Min(pageIndex, PageCount));
            RefreshGrid();
        }

        /// <summary>
        /// 全部资源；换列表时去掉已不在列表中的勾选
        /// </summary>
        public List<ResourceVo> Resources
        {
            get { return _resources; }
            set
            {
                _resources = value ?? new List<ResourceVo>();
                // Drops checks on resources that have left the list.
                _checked.IntersectWith(_resources);
                // Only the upper bound needs fixing; both values are already at least 1.
                _currentPage = Math.Min(_currentPage, PageCount);
                RefreshGrid();
            }
        }

        /// <summary>
        /// 页数，没有资源时为1
        /// </summary>
        public int PageCount
        {
            // Rounds up: 45 resources give (45+19)/20 = 3 pages, and 0 resources give 0, raised to
            // 1.
            get { return Math.Max(1, (_resources.Count + PageSize - 1) / PageSize); }
        }

        /// <summary>
        /// 当前页（从1起，限制在1到PageCount之间）
        /// </summary>
        public int CurrentPage
        {
            get { return _currentPage; }
            set
            {
                _currentPage = Math.Max(1, Math.Min(value, PageCount));
                RefreshGrid();
            }
        }

        /// <summary>
        /// 勾选的资源（各页的）
        /// </summary>
        public List<ResourceVo> GetSelectedResource()
        {
            // The result follows list order, not the order in which items were checked.
            return _resources.Where(r => _checked.Contains(r)).ToList();
        }

        /// <summary>
        /// 勾选或取消勾选全部资源
        /// </summary>
        public void SelectedAllResource(bool selected)
        {
            // SelectedAll is not raised here, because the refill runs with _filling set.
            _checked.Clear();
            if (selected)
            {
                _checked.UnionWith(_resources);
            }
            RefreshGrid();
        }

        /// <summary>
        /// 重新列出当前页
        /// </summary>
        public void RefreshGrid()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(RefreshGrid));
                return;
            }
            // The flag makes any ItemChecked or selection events raised while items are cleared
            // and added be ignored, so the check set is not rewritten.
            _filling = true;
            _list.BeginUpdate();
            _list.Items.Clear();
            // Page 3 with 45 resources shows items 41 to 45 (Skip 40, Take 20).
            foreach (ResourceVo vo in _resources.Skip((_currentPage - 1) * PageSize).Take(PageSize))
            {
                // indexId is shown plus one, so 0 displays as page 1.
                ListViewItem item = new ListViewItem(new[] { vo.title, vo.resTypeName, (vo.indexId + 1).ToString() });
                item.Tag = vo;
                item.Checked = _checked.Contains(vo);
                _list.Items.Add(item);
            }
            _list.EndUpdate();
            _filling = false;
        }

        private void List_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_filling)
            {
                return;
            }
            ResourceVo vo = (ResourceVo)e.Item.Tag;
            if (e.Item.Checked)
            {
                _checked.Add(vo);
            }
            else
            {
                _checked.Remove(vo);
            }
            if (SelectedAll != null)
            {
                // Reports true only for a non-empty list with every resource checked.
                SelectedAll(this, new SelectedAllArgs(_resources.Count > 0 && _checked.Count == _resources.Count));
            }
        }

        private void List_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_filling || _list.SelectedItems.Count == 0 || SelectedResource == null)
            {
                return;
            }
            SelectedResource(this, new SelectedResourceArgs((ResourceVo)_list.SelectedItems[0].Tag));
        }

        private void List_DoubleClick(object sender, EventArgs e)
        {
            if (_list.SelectedItems.Count == 0 || ManageResource == null)
            {
                return;
            }
            ManageResource(this, new ManageResourceArgs((ResourceVo)_list.SelectedItems[0].Tag));
        }
    }
}
