/*
 * A page of a teaching project, wrapping its teach_page row, its background fill and the list of
 * objects on it. The page number is computed by a delegate that the containing list installs, so
 * PageNumber is 0 until then. ImagePath reads and writes the row's thumbnail name directly.
 */
using System;
using System.Collections.Generic;
using DorlaTo.Common.Extension;
using DorlaTo.Model.Database;

namespace DorlaTo.Model.TeachModel
{
    /// <summary>
    /// 教学工程中的一页：teach_page 表行、背景填充和页上的对象
    /// </summary>
    public class PageModel : DependencyProperty, IThumbsModel
    {
        public PageModel()
        {
            Teach_page = new teach_page();
            FillModel = new FillModel();
            Objects = new List<TeachObjectBase>();
        }

        public teach_page Teach_page { get; set; }

        /// <summary>
        /// 背景填充
        /// </summary>
        public FillModel FillModel { get; set; }

        /// <summary>
        /// 页上的对象
        /// </summary>
        public List<TeachObjectBase> Objects { get; private set; }

        /// <summary>
        /// 所属结点
        /// </summary>
        public NodeModel NodeModelValue { get; set; }

        /// <summary>
        /// 计算页码的方法，由所在的页面列表设置
        /// </summary>
        public Func<int> GetPageNumberMehotd { get; set; }

        /// <summary>
        /// 页码（从1开始），不在页面列表中时为0
        /// </summary>
        public int PageNumber
        {
            // The delegate is evaluated on every read, so the number follows reordering without
            // being stored.
            get { return GetPageNumberMehotd == null ? 0 : GetPageNumberMehotd(); }
        }

        /// <summary>
        /// 缩略图文件（teach_page.thumbFileName）
        /// </summary>
        public string ImagePath
        {
            // Goes straight to the row, so a write changes the value kept in teach_page.
            get { return Teach_page.thumbFileName; }
            set { Teach_page.thumbFileName = value; }
        }
    }
}
