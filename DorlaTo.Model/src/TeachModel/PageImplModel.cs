/*
 * Keeps a node's ordered pages and exposes the same list through an IThumbsModelList view, so
 * edits made through either one are seen by both. Each page that is added or inserted gets a
 * delegate that works out its 1-based page number from its current position, so the number follows
 * later moves. Changes made through PageImplModel are reported to the node's project with "1" for
 * added and "-1" for removed; the thumbs view sends no messages.
 */
using System;
using System.Collections.Generic;
using DorlaTo.Common.Extension;
using DorlaTo.Common.ICore;

namespace DorlaTo.Model.TeachModel
{
    public class PageImplModel
    {
        public PageImplModel()
        {
            this.PageList = new List<PageModel>();
            // The view holds this list instance, so if PageList is later replaced, the view still
            // points at the old list.
            ThumbsModelList = new PageThumbsModelList(PageList);
        }

        public IThumbsModelList ThumbsModelList { get; private set; }

        public List<PageModel> PageList { get; set; }

        /// <summary>
        /// Returns a zero-based index, or -1 when the page is not in the list.
        /// </summary>
        public int GetPageIndex(PageModel model)
        {
            return this.PageList.IndexOf(model);
        }

        /// <summary>
        /// Must be set before AddRange, Insert or Remove, because they reach the project through it
        /// to send change messages.
        /// </summary>
        public NodeModel NodeModel { get; set; }

        /// <summary>
        /// 批量增加Nodes
        /// <remarks>自动设置node的AddToBookMethod属性</remarks>
        /// </summary>
        public void AddRange(params PageModel[] models)
        {
            foreach (var m in models)
            {
                // The lambda captures this page and looks up its index on each call, so a page at
                // index 2 reports 3, and then 2 once an earlier page is removed.
                var node = m;
                node.GetPageNumberMehotd = () => PageList.IndexOf(node) + 1;
                PageList.Add(m);
                NodeModel.ProjectModelValue.SendChangeMessage(NodeModel, m, null, "1");
            }
        }

        /// <summary>
        /// 将Node插入到指定的位置
        /// </summary>
        public void Insert(int index, PageModel model)
        {
            model.GetPageNumberMehotd = () => PageList.IndexOf(model) + 1;
            PageList.Insert(index, model);
            NodeModel.ProjectModelValue.SendChangeMessage(NodeModel, model, null, "1");
        }

        /// <summary>
        /// 移除node
        /// </summary>
        public void Remove(PageModel model)
        {
            // The "-1" message is sent even when the page was not in the list, because the result
            // of Remove is ignored.
            PageList.Remove(model);
            NodeModel.ProjectModelValue.SendChangeMessage(NodeModel, model, null, "-1");
        }

        public int Count
        {
            get { return PageList.Count; }
        }

        /// <summary>
        /// 查找指定的PageModel
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <returns></returns>
        public PageModel FindPageByPageNumber(int pageNumber)
        {
            // Page numbers are 1-based, so page 1 maps to index 0; a number below 1 or above Count
            // throws ArgumentOutOfRangeException.
            return this.PageList[pageNumber - 1];
        }

        public int GetPageNumberByFlowNode(PageModel node)
        {
            return PageList.IndexOf(node) + 1;
        }
    }

    /// <summary>
    /// Thumbs-side view over a shared page list; every non-null item passed in must be a PageModel,
    /// or the cast throws InvalidCastException.
    /// </summary>
    public class PageThumbsModelList : IThumbsModelList
    {
        private List<PageModel> pageList;

        public PageThumbsModelList(List<PageModel> pageList)
        {
            this.pageList = pageList;
        }

        public void AddRange(params IThumbsModel[] models)
        {
            foreach (var m in models)
            {
                var node = (PageModel)m;
                node.GetPageNumberMehotd = () => pageList.IndexOf(node) + 1;
                pageList.Add(node);
            }
        }

        public bool Remove(IThumbsModel item)
        {
            return this.pageList.Remove((PageModel)item);
        }

        public IThumbsModel this[int index]
        {
            get { return this.pageList[index]; }
            // Unlike AddRange and Insert, the setter gives the new page no page-number delegate.
            set { this.pageList[index] = (PageModel)value; }
        }

        public void Insert(int index, IThumbsModel item)
        {
            var node = (PageModel)item;
            node.GetPageNumberMehotd = () => pageList.IndexOf(node) + 1;
            pageList.Insert(index, node);
        }


        public int Count
        {
            get { return this.pageList.Count; }
        }
    }
}
