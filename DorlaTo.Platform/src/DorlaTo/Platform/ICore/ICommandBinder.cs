using System.ComponentModel;

namespace DorlaTo.Platform.ICore
{
    /// <summary>
    /// 命令绑定器：把某类组件的事件绑定到命令
    /// </summary>
    public interface ICommandBinder
    {
        /// <summary>
        /// 绑定成功返回true；不支持该组件返回false，交给下一个绑定器
        /// </summary>
        bool Bind(ICommand command, IComponent component, string eventName);
    }
}
