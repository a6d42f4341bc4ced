/*
 * A process-wide singleton that holds per-reader resource state keyed by reader id: which readers
 * hide their resources and which resource each reader last selected. Resources are rows in the
 * local SQLite store, tied to the resource book's package id and a page index. Import, delete and
 * save all end in ReloadResources, which pushes the rows for the current pages into the reader's
 * local resource manager and raises ReaderChanged. Reader services are looked up through
 * BookReaderManager, so a reader that has not registered them gets empty results rather than
 * errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DorlaTo.Common.Catelog;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Global;
using DorlaTo.DataAccess;
using DorlaTo.ICore.IReader;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.ModelService.Service;
using DorlaTo.Read.ResourceManager;
using DorlaTo.Read.ToolBar.Services;

namespace DorlaTo.Read.Service
{
    /// <summary>
    /// 阅读器上的本地资源：放到页上（导入）、列出当前页的、选中、隐藏或显示、删除、上传。
    /// 资源属于书的多媒体书（没有时属于书本身），文件在用户资源目录下
    /// </summary>
    public class ReaderService
    {
        private static readonly ReaderService _instance = new ReaderService();
        /// <summary>
        /// Readers whose resources are hidden; membership is toggled by DisplayResources.
        /// </summary>
        private readonly HashSet<string> _hidden = new HashSet<string>();
        /// <summary>
        /// Last selected resource per reader, removed when that resource is deleted.
        /// </summary>
        private readonly Dictionary<string, ResourceVo> _selected = new Dictionary<string, ResourceVo>();

        public static ReaderService Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 资源导入到页上之后
        /// </summary>
        public event EventHandler ImportCompleted;

        /// <summary>
        /// 阅读器（参数为readerbz）的资源有了变化：增删、选中、隐藏或显示
        /// </summary>
        public event Action<string> ReaderChanged;

        /// <summary>
        /// 资源所属的书：多媒体书，没有时为教材或教辅
        /// </summary>
        public static BookModel ResourceBook(CurrentCommidity commidity)
        {
            if (commidity == null)
            {
                return null;
            }
            // The multimedia book wins when present, so resources of a book that has one are
            // stored under the multimedia book.
            return (BookModel)commidity.MultimediaBookModel ?? commidity.CurrentMatOrAssModel;
        }

        /// <summary>
        /// 资源文件的完整路径
        /// </summary>
        public static string GetResourceFile(ResourceVo vo)
        {
            // vo.path is relative to the user resource directory.
            return Path.Combine(GlobalVariant.Instance.UserResourceDir, vo.path);
        }

        /// <summary>
        /// 把文件作为资源放到阅读器的pageIndex页上，title不为空时用它作资源标题
        /// </summary>
        public List<ResourceBase> ImportResources(string readerbz, string[] files, int pageIndex, double x, double y, string title)
        {
            IReaderData data = GetReaderData(readerbz);
            BookModel book = data == null ? null : ResourceBook(data.CurrentCommidity);
            // With no reader data, no book or no files, nothing is created and no events fire.
            if (book == null || files == null || files.Length == 0)
            {
                return new List<ResourceBase>();
            }
            // The resource takes the chapter of the first node returned for the page, or an empty
            // id and name when the page has none.
            Charpter[] nodes = data.GetCharpter(pageIndex, false, false);
            ResourceParam param = new ResourceParam
            {
                BookModel = book,
                PageIndex = pageIndex,
                X = x,
                Y = y,
                ChapterId = nodes.Length > 0 ? nodes[0].pid : "",
                ChapterName = nodes.Length > 0 ? nodes[0].NodeName : ""
            };
            // Ensures the book's user resource directory exists before resources are created;
            // CreateDirectory leaves an existing directory as it is.
            Directory.CreateDirectory(book.GetUserResourceDir());
            List<ResourceBase> created = new ResourceService().CreateResources(files, param, null);
            // A given title replaces the title of every created resource, so importing several
            // files with one title gives them all that title. Each change is written back at once.
            if (!string.IsNullOrEmpty(title))
            {
                foreach (ResourceBase res in created)
                {
                    res.res.title = title;
                    DaoFactory.CreateResourceDao(RepositoryType.Sqlite).UpdateResource(res.res);
                }
            }
            // Relisting happens before ImportCompleted, so handlers already see the new resources
            // in the manager.
            ReloadResources(readerbz);
            if (ImportCompleted != null)
            {
                ImportCompleted(this, EventArgs.Empty);
            }
            return created;
        }

        /// <summary>
        /// 书的资源中位于阅读器正显示的页上的，按页和创建时间排序
        /// </summary>
        public List<resource> QureyLocalResources(string readerbz, CurrentCommidity commidity)
        {
            IReaderData data = GetReaderData(readerbz);
            BookModel book = ResourceBook(commidity);
            if (data == null || book == null)
            {
                return new List<resource>();
            }
            // These are the pages the reader shows now, widened to long to match index_id; rows
            // without a page index are dropped.
            HashSet<long> pages = new HashSet<long>(data.Pages.Select(p => (long)p));
            // Ordered by page, then by creation time within a page.
            return DaoFactory.CreateResourceDao(RepositoryType.Sqlite).GetResourceByPackageid(book.commidity.id)
                .Where(r => r.index_id.HasValue && pages.Contains(r.index_id.Value))
                .OrderBy(r => r.index_id).ThenBy(r => r.create_time).ToList();
        }

        public List<ResourceVo> ConvertToVo(IEnumerable<resource> resources)
        {
            // Maps each row with ResourceVo.FromEntity and keeps the order.
            return resources.Select(ResourceVo.FromEntity).ToList();
        }

        /// <summary>
        /// 选中资源：阅读器翻到资源所在的页
        /// </summary>
        public void SelectResource(string readerbz, ResourceVo vo)
        {
            // Replaces any earlier selection for this reader; the reader reacts through
            // ReaderChanged.
            _selected[readerbz] = vo;
            OnReaderChanged(readerbz);
        }

        /// <summary>
        /// 最近选中的资源
        /// </summary>
        public ResourceVo GetSelectedResource(string readerbz)
        {
            ResourceVo vo;
            return _selected.TryGetValue(readerbz, out vo) ? vo : null;
        }

        /// <summary>
        /// 隐藏或重新显示阅读器页上的资源
        /// </summary>
        public void DisplayResources(string readerbz)
        {
            // Toggle: a hidden reader is shown again and a shown one is hidden.
            if (!_hidden.Remove(readerbz))
            {
                _hidden.Add(readerbz);
            }
            OnReaderChanged(readerbz);
        }

        public bool IsHidden(string readerbz)
        {
            return _hidden.Contains(readerbz);
        }

        public void DeleteResource(string readerbz, ResourceVo vo)
        {
            DeleteResource(readerbz, new List<ResourceVo> { vo });
        }

        /// <summary>
        /// 删除资源的记录和文件
        /// </summary>
        public void DeleteResource(string readerbz, List<ResourceVo> list)
        {
            var dao = DaoFactory.CreateResourceDao(RepositoryType.Sqlite);
            foreach (ResourceVo vo in list)
            {
                // Rows are deleted by id alone; the file is removed only when a path is set and
                // the file exists.
                dao.DeleteResource(new resource { id = vo.id });
                if (!string.IsNullOrEmpty(vo.path) && File.Exists(GetResourceFile(vo)))
                {
                    File.Delete(GetResourceFile(vo));
                }
                // The selection is dropped when it is this resource, compared with ==.
                if (GetSelectedResource(readerbz) == vo)
                {
                    _selected.Remove(readerbz);
                }
            }
            // One relist after the whole list, not one per item.
            ReloadResources(readerbz);
        }

        /// <summary>
        /// 按用户设置（私有或公共）上传资源
        /// </summary>
        public int UploadResource(string readerbz, List<ResourceVo> list)
        {
            // "private" gives 4; any other setting uploads as public (3).
            int uploadtype = GlobalVariant.Instance.UserConfig.UploadType == "private" ? 4 : 3;
            // Without a book attribute, grade, subject and phase come from an empty commidity.
            commidity attribute = GlobalVariant.Instance.MbookAttribute ?? new commidity();
            ReadBookServiceHelper helper = new ReadBookServiceHelper(readerbz);
            // Each upload blocks until it finishes, so resources go one at a time. Per-item
            // notices are off and one summary follows; for example, 5 resources with 4 uploaded
            // show 4 succeeded and 1 failed.
            int count = list.Count(vo => helper.UploadResource(vo, uploadtype, vo.userPlatformId, GlobalVariant.Instance.User.org_id,
                attribute.grade_level_id, attribute.subject_id, attribute.phase_id, false));
            new Notification(string.Format("上传完成：{0}个成功，{1}个失败", count, list.Count - count)).Show();
            return count;
        }

        /// <summary>
        /// 重新列出阅读器本地资源管理器中的资源
        /// </summary>
        internal void ReloadResources(string readerbz)
        {
            IReaderData data = GetReaderData(readerbz);
            ILocalResourceManager manager = BookReaderManager.Instance.GetInterface<ILocalResourceManager>(readerbz, FileDefineService.ReaderResSvr);
            // The manager is a WinForms control, and a disposed one is skipped. ReaderChanged
            // still fires even when nothing was relisted.
            if (data != null && manager != null && !((System.Windows.Forms.Control)manager).IsDisposed)
            {
                manager.Resources = ConvertToVo(QureyLocalResources(readerbz, data.CurrentCommidity));
            }
            OnReaderChanged(readerbz);
        }

        private static IReaderData GetReaderData(string readerbz)
        {
            return BookReaderManager.Instance.GetInterface<IReaderData>(readerbz, FileDefineService.ReaderDataSvr);
        }

        private void OnReaderChanged(string readerbz)
        {
            if (ReaderChanged != null)
            {
                ReaderChanged(readerbz);
            }
        }
    }
}
