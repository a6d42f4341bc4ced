using System;

namespace DorlaTo.ICore.IReader
{
    /// <summary>
    /// 网络资源窗口：拖出的网络资源的标题和类型
    /// </summary>
    public interface INetResource
    {
        /// <summary>
        /// 显示窗口，窗口关闭时调用handler
        /// </summary>
        void ShowForm(EventHandler handler = null);

        void HideForm();

        string Text { get; }

        /// <summary>
        /// 最近拖出的资源标题
        /// </summary>
        string ResTitle { get; }

        /// <summary>
        /// 最近拖出的资源类型（扩展名，不带点），下载时用它作文件扩展名
        /// </summary>
        string ResType { get; set; }
    }
}
