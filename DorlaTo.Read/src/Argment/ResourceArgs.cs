/*
 * Event data classes for the local resource list and the media type choice; each stores the single
 * value given to its constructor and exposes it read-only.
 */
using System;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel.Vo;

namespace DorlaTo.Read.Argment
{
    /// <summary>
    /// 本地资源是否已全部勾选
    /// </summary>
    public class SelectedAllArgs : EventArgs
    {
        public SelectedAllArgs(bool selectedAll)
        {
            SelectedAll = selectedAll;
        }

        /// <summary>
        /// LocalResourceManager sets this true only when its list is non-empty and every resource
        /// is checked.
        /// </summary>
        public bool SelectedAll { get; private set; }
    }

    /// <summary>
    /// 选中的本地资源
    /// </summary>
    public class SelectedResourceArgs : EventArgs
    {
        public SelectedResourceArgs(ResourceVo resource)
        {
            Resource = resource;
        }

        public ResourceVo Resource { get; private set; }
    }

    /// <summary>
    /// 要管理（打开、上传、删除、修改）的本地资源
    /// </summary>
    public class ManageResourceArgs : EventArgs
    {
        public ManageResourceArgs(ResourceVo resource)
        {
            Resource = resource;
        }

        /// <summary>
        /// LocalResourceManager raises this on a double-click of the selected row, while
        /// SelectedResourceArgs follows a plain selection.
        /// </summary>
        public ResourceVo Resource { get; private set; }
    }

    /// <summary>
    /// 修改后的资源
    /// </summary>
    public class ResourceVoArgs : EventArgs
    {
        public ResourceVoArgs(ResourceVo resource)
        {
            Resource = resource;
        }

        public ResourceVo Resource { get; private set; }
    }

    /// <summary>
    /// 选中的媒体类型（字典项，id为-1表示全部）
    /// </summary>
    public class MediatypeChangedArgs : EventArgs
    {
        public MediatypeChangedArgs(sys_dic dic)
        {
            Dic = dic;
        }

        public sys_dic Dic { get; private set; }
    }
}
