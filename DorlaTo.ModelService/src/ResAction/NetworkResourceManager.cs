/*
 * Shows a list of resources in a grid, one row per entry of an in-memory list, and lets the user
 * drag a row out or click its preview icon. Callers fill the list through Resources, RefreshList,
 * Insert, Delete or Clear, and each of these redraws the grid. Grid row i always shows list entry
 * i, so the mouse handlers index the list with the row index they receive. Column 1 is the preview
 * column. Clicking it raises PreViewEvent, and hovering over it shows a tooltip when the format
 * cannot be previewed. Dragging any other cell starts a drag carrying a ResourceDownloadInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.ModelService.ResAction;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;
using DorlaTo.Common.Res;
using System.Drawing;
using DorlaTo.Common.ResManager;
using DorlaTo.ModelService.ServiceEventArgs;
using DorlaTo.Common.Global;

namespace DorlaTo.ModelService.ResAction
{
    public partial class NetworkResourceManager : UserControl, INetworkResourceManager, IDisposable
    {
        /// <summary>
        /// Decides whether the source column is shown and which ResourceSearchType a dragged row
        /// carries.
        /// </summary>
        private ManagerType visualType;
        private ToolTip tip = new ToolTip();
        /// <summary>
        /// The grid is rebuilt from this list. Resources and RefreshList may store the caller's own
        /// list object here.
        /// </summary>
        private List<ResourceSearchVo> reslist = new List<ResourceSearchVo>();
        /// <summary>
        /// Rows shown run from index 0 through the end of page currentpage, so this count times
        /// currentpage caps the rows drawn.
        /// </summary>
        private int pagesize = 20;
        private int currentpage = 1;
        /// <summary>
        /// Stored for callers only: RefreshGridView never reads it.
        /// </summary>
        private int totalpage = 1;
        /// <summary>
        /// Chooses which empty-list picture RefreshGridView shows.
        /// </summary>
        private NetworkType searchType = NetworkType.NONE;

        public event ResourcePreViewHandler PreViewEvent;

        public ManagerType VisualType
        {
            get
            {
                return visualType;
            }
            set
            {
                // Re-applies column visibility right away, so changing the type at runtime takes
                // effect without a redraw.
                visualType = value;
                ChangeGridViewColumn(visualType);
            }
        }

        public List<ResourceSearchVo> Resources
        {
            get
            {
                return reslist;
            }
            set
            {
                // The reference is stored as given, not copied, so later changes the caller makes
                // to this list appear on the next redraw.
                reslist = value;
                RefreshGridView();
            }
        }

        public int PageSize
        {
            get
            {
                return pagesize;
            }
            set
            {
                // Does not redraw. The new size is used only by the next RefreshGridView.
                pagesize = value;
            }
        }

        public int CurrentPage
        {
            get
            {
                return currentpage;
            }
            set
            {
                currentpage = value;
                RefreshGridView();
            }
        }

        public int Total
        {
            get
            {
                return totalpage;
            }
            set
            {
                totalpage = value;
            }
        }


        /// <summary>
        /// InitializeComponent must run first, because ChangeGridViewColumn touches the source
        /// column that it creates.
        /// </summary>
        public NetworkResourceManager(ManagerType type, NetworkType searchType)
        {
            InitializeComponent();
            this.searchType = searchType;
            visualType = type;
            ChangeGridViewColumn(visualType);
            // Disposing the control also disposes the tooltip. The null check matters because
            // IDisposable.Dispose sets tip to null before it calls Dispose, which raises this
            // event.
            this.Disposed += (s, e) =>
            {
                if (tip != null)
                {
                    tip.Dispose();
                }
            };
        }

        public void Clear()
        {
            // Empties the list in place, so a list handed in through Resources or RefreshList is
            // emptied for its owner too.
            reslist.Clear();
            totalpage = 1;
            currentpage = 1;
            RefreshGridView();
        }

        public void Delete(IList<ResourceSearchVo> list)
        {
            // Matches by resource_id and removes only the first entry with each id. Ids that are
            // not in the list are ignored.
            foreach (ResourceSearchVo vo in list)
            {
                ResourceSearchVo l = reslist.Where(s => s.resource_id == vo.resource_id).FirstOrDefault();
                if (l != null)
                {
                    reslist.Remove(l);
                }
            }
            RefreshGridView();
        }

        public void Insert(IList<ResourceSearchVo> list)
        {
            // An item is added only if no entry has the same id yet, so duplicate ids within the
            // input are also added just once.
            foreach (ResourceSearchVo vo in list)
            {
                ResourceSearchVo l = reslist.Where(s => s.resource_id == vo.resource_id).FirstOrDefault();
                if (l == null)
                {
                    reslist.Add(vo);
                }
            }
            RefreshGridView();
        }

        public void RefreshList(IList<ResourceSearchVo> list)
        {
            // A List<ResourceSearchVo> is kept as it is; any other IList is copied into one.
            reslist = list as List<ResourceSearchVo> ?? new List<ResourceSearchVo>(list);
            RefreshGridView();
        }

        #region 界面控件事件

        private void RefreshGridView()
        {
            // Invoke runs the redraw on the UI thread and waits for it to finish, so the grid is
            // never touched from a worker thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(RefreshGridView));
                return;
            }

            // An empty list shows a centred placeholder picture instead of rows. For example, a
            // 212x243 picture on a 464x594 control is placed at (126,175).
            if (reslist.Count == 0)
            {
                if (searchType == NetworkType.NONE)
                {
                    alarmPic.Width = 212;
                    alarmPic.Height = 243;
                    alarmPic.Location = new Point((this.Width - alarmPic.Width) / 2, (this.Height - alarmPic.Height) / 2);
                    alarmPic.Image = ImageResource.read_resourcemanager_netManager_netres_no;
                }
                else
                {
                    alarmPic.Width = 238;
                    alarmPic.Height = 212;
                    alarmPic.Location = new Point((this.Width - alarmPic.Width) / 2, (this.Height - alarmPic.Height) / 2);
                    alarmPic.Image = ImageResource.read_resourcemanager_netManager_ressearch_no;
                }
                alarmPic.Visible = true;
                alarmPic.BringToFront();
            }
            else
            {
                alarmPic.Visible = false;
            }

            // Rows are cleared and rebuilt from scratch on each call.
            resGridView.Rows.Clear();

            // This is the last index to show. With 45 entries, page 2 and size 20 it is min(44,
            // 39) = 39, so rows 0 to 39 are shown. With 0 entries it is -1 and no rows are added.
            int endposition = reslist.Count <= currentpage * pagesize ? (reslist.Count - 1) : (currentpage * pagesize - 1);

            //遍历对象
            for (int i = 0; i <= endposition; i++)
            {
                resGridView.Rows.Add();

                Common.CustomDataGirdViewCell.TextAndImageCell resCell = resGridView.Rows[i].Cells[resName.Name] as Common.CustomDataGirdViewCell.TextAndImageCell;
                resCell.Value = reslist[i].title;
                if (reslist[i].format_name != null)
                {
                    // The format icon is scaled to 16x16. The default icon is used when the lookup
                    // finds none, and no icon is set when format_name is null.
                    Bitmap bitmap = ResImageHelper.GetInstance().GetImageByFormat(reslist[i].format_name);
                    if (bitmap == null)
                    {
                        bitmap = ImageResource.resourcesimg_default_default;
                    }
                    resCell.Image = new Bitmap(bitmap, new Size(16, 16));
                }

                DataGridViewImageCell preCell = resGridView.Rows[i].Cells[PreView.Name] as DataGridViewImageCell;

                // Uses the same CheckPreview test as the click and hover handlers, so the icon
                // matches what a click will do.
                if (ResourceHelper.CheckPreview(reslist[i].format_name))
                {
                    preCell.Value = ImageResource.read_resourcemanager_netManager_preview;
                }
                else
                {
                    preCell.Value = ImageResource.read_resourcemanager_netManager_unpreview;
                }
                (resGridView.Rows[i].Cells[resType.Name] as DataGridViewTextBoxCell).Value = reslist[i].type_content;
                (resGridView.Rows[i].Cells[source.Name] as DataGridViewTextBoxCell).Value = reslist[i].shiper;
            }
        }

        private void ChangeGridViewColumn(ManagerType type)
        {
            // The source column is hidden only for PUBLIC. Every other type shows it.
            if (type == ManagerType.PUBLIC)
            {
                source.Visible = false;
            }
            else
            {
                source.Visible = true;
            }
        }

        private void NetworkResourceManager_Resize(object sender, EventArgs e)
        {
            // Re-centres the placeholder using its current size, whichever picture it holds.
            alarmPic.Location = new Point((this.Width - alarmPic.Width) / 2, (this.Height - alarmPic.Height) / 2);
        }

        private void resGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only a left press on a data row outside the preview column (index 1) starts a drag.
            // Preview clicks are handled by CellClick.
            if (e.Button == MouseButtons.Left && e.RowIndex > -1 && e.ColumnIndex != 1)
            {
                ResourceDownloadInfo info = new ResourceDownloadInfo();
                info.vo = reslist[e.RowIndex];
                // A ManagerType with no case here leaves info.type as the new object set it.
                switch (visualType)
                {
                    case ManagerType.PUBLIC:
                        info.type = ResourceSearchType.PublicRes;
                        break;
                    case ManagerType.PRIVATE:
                        info.type = ResourceSearchType.PrivateRes;
                        break;
                    case ManagerType.OTHER:
                        info.type = ResourceSearchType.OtherRes;
                        break;
                }

                this.DoDragDrop(info, DragDropEffects.All);
            }
        }

        private void resGridView_DragEnter(object sender, DragEventArgs e)
        {
            // Every drag entering the grid is offered as a copy, whatever its data.
            e.Effect = DragDropEffects.Copy;
        }

        private void resGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Nothing happens without a subscriber, or when the row's format fails CheckPreview.
            if (e.RowIndex > -1 && e.ColumnIndex == 1 && PreViewEvent != null)
            {
                if (ResourceHelper.CheckPreview(reslist[e.RowIndex].format_name))
                {
                    ResourceDownloadInfo info = new ResourceDownloadInfo();
                    info.vo = reslist[e.RowIndex];
                    PreViewEvent(this, new PreViewEventArgs(info));
                }
            }
        }

        private void resGridView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.RowIndex > -1)
            {
                // The previous tooltip is hidden first, so moving onto a previewable row clears
                // the old message.
                tip.Hide(this);
                if (!ResourceHelper.CheckPreview(reslist[e.RowIndex].format_name))
                {
                    tip.Show("此资源类型暂不支持预览", this, this.PointToClient(Cursor.Position));
                }
            }
        }

        #endregion

        #region IDispose成员

        /// <summary>
        /// Explicit implementation: it runs only through an IDisposable reference, drops the
        /// tooltip, the list and the preview subscribers, then disposes the control itself.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (tip != null)
            {
                tip.Dispose();
                tip = null;
            }
            reslist = null;
            PreViewEvent = null;
            // Runs the normal control disposal, which raises Disposed. That handler finds tip
            // already null and skips it.
            this.Dispose();
        }

        #endregion
    }
}
