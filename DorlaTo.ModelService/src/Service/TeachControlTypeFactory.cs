/*
 * Discovers teaching control types through MEF and builds controls, models and model actions by
 * control type id. LoadAllTeachControlTypeMetaData composes the parts from one assembly in the bin
 * folder into TeachControlType and loads each type's metadata. UnLoadAllTeachControlTypeMetaData
 * disposes their windows and clears the array. Every lookup walks TeachControlType, so Load must
 * run before any lookup, and again after an Unload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.ICore.ITeach;
using System.ComponentModel.Composition.Hosting;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.TeachModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;
using DorlaTo.Platform.Core.App;
using DorlaTo.Common.Global;
using System.IO;
using DorlaTo.Platform.Extensions;

namespace DorlaTo.ModelService.Service
{
    /// <summary>
    /// 教学类型管理器
    /// </summary>
    public class TeachControlTypeFactory : ITeachControlTypeFactory
    {

        /// <summary>
        /// Filled by ComposeParts in LoadAllTeachControlTypeMetaData; it is null before loading and
        /// after unloading.
        /// </summary>
        [ImportMany]
        public Lazy<ITeachControlType, IControlTypeID>[] TeachControlType { get; private set; }


        #region ITeachControlTypeFactory 成员

        /// <summary>
        /// 实例化出控件
        /// </summary>
        /// <param name="controlID">控件类型</param>
        /// <param name="material">素材</param>
        /// <param name="paramters">参数</param>
        /// <returns>教学控件</returns>
        public ITeachControl ControlInstanceNew(string controlID, string material, params object[] paramters)
        {            
			controlID.Require("controlID").NotEmpty();
            controlID.Require("material").NotEmpty();

            // An unknown id gets null from the lookup and is reported as an unregistered control
            // type.
            ITeachControlType teachControlType = this.FindControlTypeByID(controlID);
            if (teachControlType == null)
            {
                throw new Exception("此控件类型还没有注册");
            }
            // The control type decides whether it can display this material; if it cannot,
            // creation stops with an exception that names both the material and the control.
            if (!teachControlType.CanShow(material))
            {
                throw new Exception(string.Format("此{0}素材无法用{1}控件展示!", material, controlID));
            }
            // A null params array stays null; otherwise the arguments are copied into a new list
            // for the type's factory method.
            var param = (paramters == null)
                ? null
                : new List<object>(paramters);
            var controlInstance = teachControlType.ControlNewMethod(param);
            // 设置控件法其所属的教学控件值
            controlInstance.View.SetTeachControl(controlInstance);

            return controlInstance;
        }


        /// <summary>
        /// Uses the same lookup and argument handling as ControlInstanceNew, but builds the
        /// teaching model for a resource and page instead of a control, with no material check.
        /// </summary>
        public TeachObjectBase ModelInstanceNew(string controlID, ResourceBase res, PageModel page, params object[] paramters)
        {
            controlID.Require("controlID").NotEmpty();
            ITeachControlType teachControlType = this.FindControlTypeByID(controlID);
            if (teachControlType == null)
            {
                throw new Exception("此控件类型还没有注册");
            }
            var param = (paramters == null)
                ? null
                : new List<object>(paramters);
            return teachControlType.ModelNewMethod(res, page, param);
        }


        /// <summary>
        /// 实例化出控件的模型操作
        /// </summary>
        /// <param name="controlID">控件类型ID</param>
        /// <returns>教学模型动作</returns>
        public IObjectBaseAction ModelActionInstanceNew(string controlID)
        {
            // Unlike the other two factory methods, this one does not check the id for empty
            // before the lookup.
            ITeachControlType teachControlType = this.FindControlTypeByID(controlID);
            if (teachControlType == null)
            {
                throw new Exception("此控件类型还没有注册");
            }           
            return teachControlType.ModelActionNewMehtod();
        }

        #endregion


        #region ITeachControlTypeFactory 成员

        /// <summary>
        /// 创建教学类型管理器
        /// </summary>
        public void LoadAllTeachControlTypeMetaData()
        {
            // A non-null array means composition has already run, so repeated calls do nothing.
            if (TeachControlType != null)
            {
                return;
            }
            // Scans the bin folder only for the one assembly named after the application type;
            // type "X" loads "X.DorlaTo.CommonCon.dll".
            var container = new CompositionContainer(
                new DirectoryCatalog(MyApp.Instance.MapFilePath("bin"), GlobalVariant.Instance.ApplicationTypeName + ".DorlaTo.CommonCon.dll"));
            container.ComposeParts(this);
            // Reading Value creates each control type instance before its metadata is loaded.
            foreach (var lazy in TeachControlType)
            {
                lazy.Value.LoadTeachControlMetaData();
            }
        }


        public void UnLoadAllTeachControlTypeMetaData()
        {
            if (TeachControlType == null)
            {
                return;
            }
            // Each type's context, preview and tool windows are disposed when present, and then
            // its metadata is unloaded. Clearing the array afterwards lets a later Load compose
            // again.
            foreach (var lazy in TeachControlType)
            {
                if (lazy.Value.ContextWindow != null)
                {
                    lazy.Value.ContextWindow.Dispose();
                }
                if (lazy.Value.PreviewToolWindow != null)
                {
                    lazy.Value.PreviewToolWindow.Dispose();
                }
                if (lazy.Value.ToolWindow != null)
                {
                    lazy.Value.ToolWindow.Dispose();
                }                
                lazy.Value.UnloadTeachControlMetaData();
            }
            this.TeachControlType = null;
        }


        public ITeachControlType[] GetAllTeachControlType()
        {
            // Creates every control type instance that has not been created yet.
            return this.TeachControlType.Select(item => item.Value).ToArray();
        }

        #endregion


        #region 私有方法
        private ITeachControlType FindControlTypeByID(string controlID)
        {

            ITeachControlType findTeachControlType = null;
            foreach (var lazy in TeachControlType)
            {

                // Matching uses export metadata, so only the matching type is instantiated, and
                // the first match wins.
                if (lazy.Metadata.ControlTypeID == controlID)
                {
                    findTeachControlType = lazy.Value;
                    break;
                }
            }
            return findTeachControlType;
        }

        #endregion

        /// <summary>
        /// 通过文件后缀找到相应的教学控件类型
        /// </summary>
        /// <param name="name">文件后缀</param>
        /// <returns></returns>
        public ITeachControlType ExtName2ITeachControlType(string name)
        {
            // A name containing a dot is reduced to its extension, and both forms are lower-cased
            // without dots: "Lesson.PPT" and "PPT" both become "ppt".
            string extName = name.Contains(".") ? System.IO.Path.GetExtension(name).ToLower().Replace(".", "") : name.ToLower();

            foreach (var lazy in TeachControlType)
            {
                // The first type that lists the extension wins.
                if (lazy.Value.TeachControlMetaValue.ExtNames.Contains(extName))
                {
                    return lazy.Value;
                }
            }
            return null;
        }
        /// <summary>
        /// 检测创建控件的类型
        /// </summary>
        /// <param name="contractName">控件ID</param>
        /// <returns></returns>
        public ITeachControlType FindITeachControlTypeByContractName(string contractName)
        {
            foreach (var lazy in TeachControlType)
            {
                // Unlike FindControlTypeByID, this compares the TypeID in each instance's metadata
                // value, so it creates each type instance it checks.
                if (lazy.Value.TeachControlMetaValue.TypeID == contractName)
                {
                    return lazy.Value;
                }
            }
            return null;
        }
        
    }
}
