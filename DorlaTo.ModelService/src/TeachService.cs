/*
 * Acts as the teaching bus. It creates teaching object models and their actions through a lazily
 * built TeachControlTypeFactory, opens projects and courseware by sending global navigation
 * commands, and raises ProjectAction for the active project. The constructor registers the
 * instance with CommityService. TeachContext is never filled here, so it must be set from outside
 * before OpenProject or SendProjectActon runs, since both read its ActivieProject. Dispose drops
 * the factory, the context and the event subscribers.
 */
using System;
using System.Windows.Forms;

using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Common;
using DorlaTo.ICore.Bus;
using DorlaTo.ICore.ITeach;
using DorlaTo.ICore.Command;
using DorlaTo.ICore.UI;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.TeachModel;
using DorlaTo.ModelService.Service;

namespace DorlaTo.ModelService
{
    public class TeachService : ITeachBus, IDisposable
    {
        private ITeachControlTypeFactory _teachControlTypeFactory;
        private ITeachContext _teachContext;
        public TeachService()
		{
            // CommityService gets this instance as soon as it is constructed, before TeachContext
            // has been set.
            CommityService.Instance.SetTeachProjectAction(this);
		} 
     
        private ITeachUI TeachUI
        {
            get
            {
                return MyApp.Facade.UILayer().TeachUI;
            }
        }
        /// <summary>
        /// 教案控件类型工厂
        /// </summary>
        public ITeachControlTypeFactory TeachControlTypeFactory
        {
            get
            {
                // The factory is built on first use. After Dispose clears the field, the next
                // access builds a new one.
                if (_teachControlTypeFactory == null)
                {
                    _teachControlTypeFactory = new TeachControlTypeFactory();
                }
                return _teachControlTypeFactory;
            }
        }
        /// <summary>
        /// 教案工程上下文
        /// </summary>
        public ITeachContext TeachContext
        {
            get
            {
                return _teachContext;
            }
            set
            {
                // Nothing here checks the value. A null context makes OpenProject and
                // SendProjectActon throw.
                _teachContext = value;
            }
        }
        /// <summary>
        /// 当前正在打印
        /// </summary>
        public bool IsPrinting { get; set; }
        #region ITeachBus 成员

        /// <summary>
        /// 创建控件
        /// </summary>
        /// <param name="controlTypeID"></param>
        /// <param name="res"></param>
        /// <param name="page"></param>
        /// <param name="paramters"></param>
        /// <returns></returns>
        public TeachObjectBase CreateObjectModel(string controlTypeID, ResourceBase res, PageModel page, params object[] paramters)
        {
            // paramters are passed through unchanged, and the factory decides what model the id
            // yields.
            return TeachControlTypeFactory.ModelInstanceNew(controlTypeID, res, page, paramters);
        }
        public IObjectBaseAction CreateObjectModelAction(string controlID)
        {
            return TeachControlTypeFactory.ModelActionInstanceNew(controlID);
        }
        /// <summary>
        /// 打开项目
        /// </summary>
        public ProjectModel OpenProject(string prjId)
        {
            // Returns whatever TeachContext.ActivieProject holds once GlobalInvoke returns; prjId
            // only travels in the command. A null TeachContext throws here.
            MyApp.CommandService.GlobalInvoke(StandardCommands.AppNavigate.Teach, prjId);
            return this.TeachContext.ActivieProject;
        }

        public void OpenCourseware(string prjId)
        {
            MyApp.CommandService.GlobalInvoke(StandardCommands.AppNavigate.Courseware, prjId);
        }

        /// <summary>
        /// 创建项目
        /// </summary>
        public ProjectModel CreateProject()
        {
            return null;
        }
        /// <summary>
        /// 关闭当前项目
        /// </summary>
        public void CloseProject()
        {
 
        }
        /// <summary>
        /// 保存项目
        /// </summary>
        /// <returns></returns>
        public bool SaveProject()
        {
            return true;
        }
   
        /// <summary>
        ///  把控件控件的Extname转成REsourceType
        /// </summary>
        /// <param name="name"></param>
        public ITeachControlType ExtName2ITeachControlType(string name)
        {
            return TeachControlTypeFactory.ExtName2ITeachControlType(name);
        }

        #endregion

        #region IService 成员

        public event Action<ProjectModel, ProjectActionType> ProjectAction;
        public void SendProjectActon(ProjectActionType actionType)
        {
            // With no subscribers nothing happens. With subscribers, a null TeachContext throws on
            // the next line.
            if (this.ProjectAction != null)
            {
                this.ProjectAction(TeachContext.ActivieProject, actionType);
            }
        }

        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
            // Clearing these references means a later access to TeachControlTypeFactory builds a
            // fresh factory, while TeachContext stays null until set again.
            this._teachControlTypeFactory = null;
            this._teachContext = null;
            if (this.ProjectAction != null)
            {
                // Setting the event to null removes every subscribed handler at once.
                this.ProjectAction = null;
            }
        }

        #endregion
    }
}
