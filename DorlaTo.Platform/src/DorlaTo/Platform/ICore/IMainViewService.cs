using System;
using System.Windows.Forms;

namespace DorlaTo.Platform.ICore
{
    /// <summary>
    /// 主窗体服务
    /// </summary>
    public interface IMainViewService
    {
        void SetNetWorkState(int online);

        /// <summary>
        /// 按模块名打开模块（名称后可带"?参数"或"&amp;参数"）
        /// </summary>
        void PerformClick(string name);

        /// <summary>
        /// 关闭模块视图
        /// </summary>
        void CloseModuleView(Form view);

        /// <summary>
        /// 模块视图全屏/还原
        /// </summary>
        void FuLLForm(Form view, bool fullScreen);

        /// <summary>
        /// 切换模块视图前触发（当前视图，目标视图）
        /// </summary>
        event Func<Form, Form, bool> HostChanging;
    }
}
