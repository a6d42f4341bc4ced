/*
 * Search window for public resources that feeds drag and drop into readers. Load and the search
 * button both run Search, which clears the list, queries ResourceSearchService with the trimmed
 * keyword and lists each result with its search record in Tag. Dragging a row stores its title and
 * format, then starts a copy drag carrying a ResourceDownloadInfo marked as a public resource.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;
using DorlaTo.ModelService.ResAction;

namespace DorlaTo.Resource.NetResource
{
    /// <summary>
    /// 网络资源窗口：按关键字检索资源平台的公共资源（每次20条），资源可拖到阅读器的页上；
    /// 记下最近拖出的资源的标题和类型
    /// </summary>
    public class FrmNetRes : Form
    {
        private readonly TextBox _keyword = new TextBox { Dock = DockStyle.Fill };
        private readonly ListView _list = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };

        public FrmNetRes()
        {
            Text = "网络资源";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 480);
            _list.Columns.Add("名称", 260);
            _list.Columns.Add("类型", 80);
            _list.ItemDrag += List_ItemDrag;
            var search = new Button { Text = "搜索", Dock = DockStyle.Right, Width = 60 };
            search.Click += (s, e) => Search();
            var bar = new Panel { Dock = DockStyle.Top, Height = 26 };
            bar.Controls.Add(_keyword);
            bar.Controls.Add(search);
            Controls.Add(_list);
            Controls.Add(bar);
            Load += (s, e) => Search();
        }

        /// <summary>
        /// 最近拖出的资源的标题
        /// </summary>
        public string DragNetResourceTitle { get; private set; }

        /// <summary>
        /// 最近拖出的资源的类型（扩展名）；下载时用作文件扩展名，用过后由下载方清空
        /// </summary>
        public string DragNetResourceType { get; set; }

        private void Search()
        {
            _list.Items.Clear();
            // Only the keyword is filled in; every other filter string is passed empty.
            ResourceSearchResult result = ResourceSearchService.GetPublicResource(1, 20, "", _keyword.Text.Trim(), "", "", "", "", "", "", "");
            // A failed or empty query leaves the list cleared rather than showing old results.
            if (result == null || result._APP_RESULT_LIST == null)
            {
                return;
            }
            foreach (ResourceSearchVo vo in result._APP_RESULT_LIST)
            {
                _list.Items.Add(new ListViewItem(new[] { vo.title, vo.format_name }) { Tag = vo });
            }
        }

        private void List_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ResourceSearchVo vo = (ResourceSearchVo)((ListViewItem)e.Item).Tag;
            // Both values are set before DoDragDrop, which blocks until the drop ends, so a drop
            // target can read them while handling the drop.
            DragNetResourceTitle = vo.title;
            DragNetResourceType = vo.format_name;
            DoDragDrop(new ResourceDownloadInfo { vo = vo, type = ResourceSearchType.PublicRes }, DragDropEffects.Copy);
        }
    }
}
