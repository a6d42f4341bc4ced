using System;
using System.ComponentModel.Design;
using DorlaTo.Platform.Core.Command;

namespace DorlaTo.Platform.ICore
{
    /// <summary>
    /// 命令
    /// </summary>
    public interface ICommand : IDisposable
    {
        /// <summary>
        /// 唯一ID
        /// </summary>
        CommandID CommandID { get; }

        /// <summary>
        /// 名称
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 当前是否可用
        /// </summary>
        bool Enabled { get; }

        bool CanExecute();

        /// <summary>
        /// 执行命令
        /// </summary>
        void Execute(CommandContext commandContext);

        bool IsDisposed { get; }
    }
}
