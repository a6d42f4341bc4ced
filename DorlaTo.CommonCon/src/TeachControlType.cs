/*
 * Base for element types. Each type describes one kind of teach element through its metadata, and
 * it supplies the view and model types plus factories for the control, the model and the model
 * action; subclasses provide these by overriding protected Get methods whose base versions throw.
 * ControlNewBegin resolves the material file, the factories build the control and model, and
 * ControlNewEnd records the control as current so command handlers can reach it. Tool, preview and
 * context windows are fetched on each property read, and context windows come from a per-type
 * cache that DisposedReference empties along with the metadata and the current control.
 */
using System;
using System.Linq;
using DorlaTo.CommonCon;
using DorlaTo.ICore.ITeach;
using DorlaTo.Model.TeachModel;
using DorlaTo.Model.TeachModel.Object;
using DorlaTo.ModelService.TeachAction.ObjectAction;

namespace DorlaTo.CommonCon
{
    public class TeachControlType : ITeachControlType
    {
        static TeachControlType()
        {
            // The static constructor starts font loading on a background task once, when the type
            // is first used, and does not wait for it to finish.
            new System.Threading.Tasks.TaskFactory().StartNew(() => DorlaTo.Common.GDI.FontHelper.Load());
        }
        #region control implement
        /// <summary>
        /// Close the tool window and release the meta data
        /// </summary>
        public virtual void UnloadTeachControlMetaData()
        {
            // ToolWindow calls GetPropertyWindow on every read, so the window closed here is
            // whatever that method returns now; the base returns null, and then nothing is closed.
            if (ToolWindow != null)
            {
                ToolWindow.Close();
            }
            DisposedReference();
        }

        public System.Type ControlType
        {
            get { return GetControlType(); }
        }

        public System.Tuple<bool, string, string> Enable
        {
            get { return EnableControl(); }
        }

        public System.Type ModelType
        {
            get { return GetModelType(); }
        }

        protected virtual System.Type GetControlType()
        {
            throw new System.NotImplementedException("not Implement");
        }

        protected virtual System.Type GetModelType()
        {
            throw new System.NotImplementedException("not Implement");
        }
        #endregion

        #region Toolwiondow

        public ITeachToolWindow ToolWindow
        {
            get
            {
                return GetPropertyWindow();
            }
        }

        public ITeachPreviewToolWindow PreviewToolWindow
        {
            get
            {
                return GetTeachPreviewToolWindow();
            }
        }

        public ITeachContextWindow ContextWindow
        {
            get
            {
                return GetContextWindow();
            }
        }
        #endregion

        #region static
        public System.Func<System.Collections.Generic.List<object>, ITeachControl> ControlNewMethod
        {
            get
            {
                // EnableControl is evaluated on each read, so a change in availability takes
                // effect the next time a factory is requested.
                var enable = this.EnableControl();
                if (enable.Item1)
                {
                    return this.GetControlNewMehtod();
                }
                else
                {
                    // When creation is disabled, the factory builds an error control from the
                    // returned title (Item2) and message (Item3) instead of the real view.
                    return (p) =>
                    {
                        return new DorlaTo.CommonCon.Error.UcError(enable.Item2, enable.Item3) { ControlType = this };
                    };
                }
            }
        }

        public System.Func<DorlaTo.Model.ResModel.ResourceBase, DorlaTo.Model.TeachModel.PageModel, System.Collections.Generic.List<object>, DorlaTo.Model.TeachModel.TeachObjectBase> ModelNewMethod
        {
            get
            {
                return GetModelNewMehtod();
            }
        }

        protected virtual System.Func<System.Collections.Generic.List<object>, ITeachControl> GetControlNewMehtod()
        {
            throw new System.NotImplementedException("not Implement");
        }
        protected virtual System.Func<DorlaTo.Model.ResModel.ResourceBase, DorlaTo.Model.TeachModel.PageModel, System.Collections.Generic.List<object>, DorlaTo.Model.TeachModel.TeachObjectBase> GetModelNewMehtod()
        {
            throw new System.NotImplementedException("not Implement");
        }

        public System.Func<IObjectBaseAction> ModelActionNewMehtod
        {
            get
            {
                return this.GetModelActionNewMehtod();
            }
        }
        #endregion

        #region virtual

        protected virtual ITeachToolWindow GetPropertyWindow()
        {
            return null;
        }

        protected virtual ITeachPreviewToolWindow GetTeachPreviewToolWindow()
        {
            return null;
        }

        protected virtual System.Tuple<bool, string, string> EnableControl()
        {
            return Tuple.Create(true, "", "");
        }

        protected virtual ITeachContextWindow GetContextWindow()
        {
            // The default context window is the cached text-area window, shared by every request
            // on this type instance.
            return this.Get<DorlaTo.CommonCon.TextArea.UcTextAreaContextWindow>();
        }

        protected virtual System.Func<IObjectBaseAction> GetModelActionNewMehtod()
        {
            throw new System.NotImplementedException("not Implement");
        }
        #endregion
        public virtual bool CanShow(string material)
        {
            // Example: "Clip.SWF" becomes "swf", which matches only if ExtNames holds exactly
            // "swf", because the entries themselves are not lowered.
            var extName = System.IO.Path.GetExtension(material).ToLower().Replace(".", "");
            var f = from e in TeachControlMetaValue.ExtNames where e == extName select e;
            return f.Count() > 0;
        }

        public ITeachControl CurrentTeachControl
        {
            get { return _currentTeachControl; }
            set
            {
                this._currentTeachControl = value;
                if (value != null && value.View != null)
                {
                    // The handler clears the field only if it still holds this control, so
                    // disposing a control that was already replaced leaves the newer one in place;
                    // each assignment adds another handler.
                    value.View.Disposed += (e, g) =>
                    {
                        if (ReferenceEquals(this._currentTeachControl, value))
                            this._currentTeachControl = null;
                    };
                }

            }
        }
        protected string MaterialFullName { get; set; }


        private System.Collections.Generic.Dictionary<int, Object> m_cache = new System.Collections.Generic.Dictionary<int, Object>();
        public TeachControlMeta TeachControlMetaValue { get; set; }
        private ITeachControl _currentTeachControl;

        public virtual System.Tuple<bool, string> ControlNewBegin()
        {
            // The current MaterialFullName, the display name and the allowed extensions go to
            // GetLocalFileName; an empty or null result reports failure, and the path is returned
            // as the second item.
            MaterialFullName = DorlaTo.Common.FileHelper.FileHelper.GetLocalFileName(MaterialFullName, this.TeachControlMetaValue.DisplayName, this.TeachControlMetaValue.ExtNames);
            return Tuple.Create(!string.IsNullOrEmpty(MaterialFullName), MaterialFullName);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="teachControl"></param>
        public void ControlNewEnd(ITeachControl teachControl)
        {
            CurrentTeachControl = teachControl;
        }
        public virtual void RunApp(ITeachControl teachControl)
        {
        }
        /// <summary>
        /// Load the Mete Data 
        /// </summary>
        public virtual void LoadTeachControlMetaData()
        {
        }
        protected virtual void DisposedReference()
        {
            // Clearing and then nulling the cache makes later Get calls return null and keeps the
            // dispose handlers of cached windows from touching it.
            if (m_cache != null)
            {
                m_cache.Clear();
            }
            this.TeachControlMetaValue = null;
            this.CurrentTeachControl = null;
            m_cache = null;
        }
        /// <summary>
        /// Cache The UiInstall
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        protected T Get<T>() where T : System.Windows.Forms.Control, new()
        {
            if (m_cache == null) return null;
            // Instances are keyed by the hash of the type, which gives one cached control per type
            // T for this control-type object.
            var key = typeof(T).GetHashCode();
            T cachedObject = null;
            if (m_cache.ContainsKey(key))
            {
                cachedObject = m_cache[key] as T;
            }
            else
            {
                cachedObject = new T();
                m_cache.Add(key, cachedObject);
                // A disposed instance removes itself, so the next Get creates a fresh one instead
                // of returning a disposed control.
                cachedObject.Disposed += (e, g) =>
                    {
                        if (m_cache != null)
                            m_cache.Remove(key);
                    };
            }
            return cachedObject;
        }
    }
}
