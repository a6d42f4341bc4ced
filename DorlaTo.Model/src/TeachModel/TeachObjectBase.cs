using System.Drawing;
using DorlaTo.Common.Extension;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;

namespace DorlaTo.Model.TeachModel
{
    /// <summary>
    /// 页面上的教学对象：一个资源(resource 行)加上类型描述、所在页面、位置大小和 Tab 顺序。
    /// Tab 顺序作为名为 TabIndexName 的属性保存在 teach_object_property 中(ObjProptrey)。
    /// </summary>
    public abstract class TeachObjectBase : DependencyProperty
    {
        /// <summary>
        /// Tab 顺序在 teach_object_property 中的属性名
        /// </summary>
        public const string TabIndexName = "TabIndex";

        /// <summary>
        /// 名称、位置和大小取资源行中保存的值
        /// </summary>
        protected TeachObjectBase(TeachControlMeta teachControlMeta, ResourceBase res, PageModel page)
        {
            TeachControlMetaValue = teachControlMeta;
            ResourceModel = res as ResourceModel;
            PageModel = page;
            UseScale = true;
            UseDrag = true;
            if (res != null && res.res != null)
            {
                Name = res.res.title;
                Location = new Point((int)(res.res.x ?? 0), (int)(res.res.y ?? 0));
                Size = new Size((int)(res.res.width ?? 0), (int)(res.res.height ?? 0));
            }
        }

        /// <summary>
        /// 类型描述
        /// </summary>
        public TeachControlMeta TeachControlMetaValue { get; set; }

        /// <summary>
        /// 类型ID
        /// </summary>
        public string ObjTypeID
        {
            get { return TeachControlMetaValue.TypeID; }
        }

        /// <summary>
        /// 对象的资源
        /// </summary>
        public ResourceModel ResourceModel { get; set; }

        /// <summary>
        /// 资源文件的完整路径
        /// </summary>
        public string ResourceFileName
        {
            get { return ResourceModel.GetFullFileName(); }
        }

        /// <summary>
        /// 所在页面
        /// </summary>
        public PageModel PageModel { get; set; }

        /// <summary>
        /// 所在工程
        /// </summary>
        public ProjectModel ProjectModelValue
        {
            get { return PageModel.NodeModelValue.ProjectModelValue; }
        }

        /// <summary>
        /// 所在页的页码
        /// </summary>
        public int PageIndex
        {
            get { return PageModel.PageNumber; }
        }

        public string Name { get; set; }

        public Point Location { get; set; }

        public Size Size { get; set; }

        /// <summary>
        /// 背景色（元素界面绑定）
        /// </summary>
        public Color BackColor { get; set; }

        /// <summary>
        /// 前景色（元素界面绑定）
        /// </summary>
        public Color ForeColor { get; set; }

        /// <summary>
        /// Tab 顺序
        /// </summary>
        public int TabIndex { get; set; }

        /// <summary>
        /// Tab 顺序的属性行，未保存过时为 null
        /// </summary>
        public teach_object_property ObjProptrey { get; set; }

        /// <summary>
        /// 可否缩放
        /// </summary>
        public bool UseScale { get; protected set; }

        /// <summary>
        /// 可否拖动
        /// </summary>
        public bool UseDrag { get; protected set; }

        /// <summary>
        /// 复制对象：newResourceId 为复制出的资源ID，newFillResourceId 为有填充资源的对象复制填充资源所用的ID
        /// </summary>
        public abstract TeachObjectBase Clone(string newResourceId, string newFillResourceId);

        /// <summary>
        /// 把本对象的名称、位置、大小、Tab 顺序和缩放拖动设置复制到 target，
        /// target 的资源换成本对象资源以 newResourceId 复制出的新资源
        /// </summary>
        protected virtual void CloneTo(TeachObjectBase target, string newResourceId, string newFillResourceId)
        {
            target.Name = Name;
            target.Location = Location;
            target.Size = Size;
            target.TabIndex = TabIndex;
            target.UseScale = UseScale;
            target.UseDrag = UseDrag;
            if (ResourceModel != null)
            {
                target.ResourceModel = ResourceModel.Clone(newResourceId) as ResourceModel;
            }
        }
    }
}
