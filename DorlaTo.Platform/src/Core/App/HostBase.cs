/*
 * Base for module hosts. Subclasses supply Name and GetFormView, and the View property tracks the
 * view it returns. ViewExist stays true from the first access until that form is disposed, and
 * Dispose can close the form at shutdown.
 */
using System;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Platform.Core.App
{
    /// <summary>
    /// 模块宿主基类：子类给出模块名和视图(GetFormView)
    /// </summary>
    public abstract class HostBase : IHost
    {
        private FrmViewBase _trackedView;

        /// <summary>
        /// 模块名称，主界面按此名称打开模块
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// 模块初始化（启动步骤中调用）
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// 创建或返回模块视图
        /// </summary>
        protected abstract FrmViewBase GetFormView();

        /// <summary>
        /// 模块视图；取用后视图存在，直到它被释放
        /// </summary>
        public FrmViewBase View
        {
            get
            {
                FrmViewBase view = GetFormView();
                // A view is tracked only when it differs from the current one, so repeated access
                // never adds a second Disposed handler; an already disposed view is returned but
                // not tracked.
                if (view != null && view != _trackedView && !view.IsDisposed)
                {
                    _trackedView = view;
                    view.Disposed += TrackedView_Disposed;
                    B_ViewExist = true;
                }
                return view;
            }
        }

        private void TrackedView_Disposed(object sender, EventArgs e)
        {
            ((FrmViewBase)sender).Disposed -= TrackedView_Disposed;
            // Only the currently tracked view clears the flag, so an older view disposed later
            // leaves a newer view's state alone.
            if (sender == _trackedView)
            {
                _trackedView = null;
                B_ViewExist = false;
            }
        }

        /// <summary>
        /// 视图存在标志，子类也可自行维护
        /// </summary>
        protected bool B_ViewExist { get; set; }

        /// <summary>
        /// 视图已创建且未释放
        /// </summary>
        public bool ViewExist
        {
            get { return B_ViewExist; }
        }

        /// <summary>
        /// 释放模块：关闭仍存在的视图
        /// </summary>
        public virtual void Dispose()
        {
            // Only the tracked view is disposed; a view never read through View is left alone.
            FrmViewBase view = _trackedView;
            if (view != null && !view.IsDisposed)
            {
                view.Dispose();
            }
        }
    }
}
