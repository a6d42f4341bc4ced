/*
 * Models a teaching project as a book-type commodity whose extension record is a teach_project,
 * and holds the flow of nodes and a default fill. Pages and nodes report edits through
 * SendChangeMessage, which raises PropertyChanging and sets IsDirty only while monitoring is on.
 * The cover image comes from the first page of the first flow node. MontiorEnable is a static
 * flag, so switching it on one project affects everything else that reads it.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using DorlaTo.Common.Extension;
using DorlaTo.Common.FileHelper;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;

namespace DorlaTo.Model.TeachModel
{
    public class ProjectModel: DorlaTo.Model.CommidityModel.BookModel, INotifyPropertyChanged
    {
        private teach_project _teach_project;
        public ProjectModel()
        {
            this.commidity.com_type = 1000L;
            this.Teach_project = new DorlaTo.Model.Database.teach_project();
            this.FlowImpl = new FlowImplModel();
            this.FlowImpl.ProjectModel = this;
            this.DefaultFillModel = new FillModel();
        }

        public override object CreateCommidityEx()
        {
            return new DorlaTo.Model.Database.teach_project();
        }

        public override void Copy(commidity com, object comEx)
        {
            // The extension values are copied into the existing Teach_project, so comEx must be a
            // teach_project or the cast throws.
            base.Copy(com, comEx);
            this.Teach_project.Copy((DorlaTo.Model.Database.teach_project)comEx);
        }

        public override BookModel Clone()
        {
            var result = new ProjectModel();
            // The clone's constructor has already created a new FlowImpl and DefaultFillModel
            // before Copy runs.
            result.Copy(commidity, CommidityEx);
            return result;
        }

        public string MakeCoverFile()
        {
            var firstPageThumb = GetFirstPageThumb();
            // When there is no first page image, that null or empty value is returned and no file
            // is copied.
            if (string.IsNullOrEmpty(firstPageThumb))
            {
                return firstPageThumb;
            }
            FileHelper.CopyFile(firstPageThumb, ConverFullFileName);
            return ConverFullFileName;
        }

        public string GetFirstPageThumb()
        {
            if (FlowImpl.ThumbsModelList.Count == 0)
            {
                return string.Empty;
            }

            // An item that is not a NodeModel gives null here, and reading PageImpl then throws
            // NullReferenceException.
            var node = FlowImpl.ThumbsModelList[0] as NodeModel;
            if (node.PageImpl.Count == 0)
            {
                return string.Empty;
            }

            return node.PageImpl.PageList[0].ImagePath;
        }

        public FlowImplModel FlowImpl { get; set; }

        public FillModel DefaultFillModel { get; set; }

        public int FlowNodeTotal { get { return FlowImpl.Count; } }

        /// <summary>
        /// Setting a value that is not a teach_project stores null, and the next Teach_project read
        /// may then call InitCommidityEx.
        /// </summary>
        public override object CommidityEx
        {
            get
            {
                return Teach_project;
            }
            set
            {
                Teach_project = value as teach_project;
            }
        }

        #region Change Event

        public event Action<NodeModel, PageModel, TeachObjectBase, string> PropertyChanging;

        /// <summary>
        /// Pages send markers such as "1" for added and "-1" for removed; while monitoring is off,
        /// no event is raised and IsDirty stays as it was.
        /// </summary>
        public void SendChangeMessage(NodeModel node, PageModel page, TeachObjectBase obj, string propertyName)
        {
            if (MontiorEnable)
            {
                if (PropertyChanging != null)
                {
                    PropertyChanging(node, page, obj, propertyName);
                }
                
                IsDirty = true;
            }
        }

        #endregion

        #region implement BaseModel
        public override string SignString
        {
            get { return "ucl"; }
        }

        public DorlaTo.Model.Database.teach_project Teach_project 
        {
            get
            {
                // Lazy load: the first read with no record calls InitCommidityEx with this
                // project, then returns whatever the field holds, which may still be null.
                if (_teach_project == null && InitCommidityEx != null)
                    InitCommidityEx(this);

                return _teach_project;
            }
            set { _teach_project = value; }
        }

        #endregion

        #region 是否修改过

        public bool IsDirty { get; set; }

        #endregion

        #region 模板...

        /// <summary>
        /// Kept in the record's page_prefix field, so reading it can trigger the lazy load of
        /// Teach_project.
        /// </summary>
        public string TemplateNmae
        {
            get { return Teach_project.page_prefix; }
            set { Teach_project.page_prefix = value; }
        }

        #endregion

        #region INotifyPropertyChanged 成员

        /// <summary>
        /// 依赖属性的事件
        /// </summary>
        public event PropertyChangedEventHandler Property_Changed;

        /// <summary>
        /// 当依赖属性发生改变时调用该方法
        /// </summary>
        /// <param name="property">依赖属性的名字</param>
        protected virtual void OnPropertyChanged(Expression<Func<object>> property)
        {
            // Like SendChangeMessage, this does nothing while monitoring is off.
            if (MontiorEnable && Property_Changed != null)
            {
                // 触发事件
                Property_Changed.Notify(property);
            }
        }
        #endregion

        public bool MontiorEnable
        {
            get { return DorlaTo.Common.Extension.DependencyProperty.MontiorEnable; }
            set { DorlaTo.Common.Extension.DependencyProperty.MontiorEnable = value; }
        }
    }
}
