/*
 * The contract for a command service that keeps a table of commands, looked up by CommandID or by
 * group GUID, runs them globally with execution events, and binds component events to commands
 * through pluggable binders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using DorlaTo.Platform.Core.Command;

namespace DorlaTo.Platform.ICore
{
    /// <summary>
    /// 命令服务
    /// </summary>
    public interface ICommandService
    {
        event EventHandler<CommandsChangedEventArgs> MenuCommandsChanged;
        event EventHandler<CommandContextEventArgs> CommandExecuting;
        event EventHandler<CommandContextEventArgs> CommandExecuted;

        void AddCommand(ICommand command);
        void RemoveCommand(ICommand command);
        ICommand RegisterCommandID(CommandID commandID, string name, EventHandler<CommandContextEventArgs> execute, object tag = null);
        bool UnRegisterCommandID(CommandID commandID);
        IList<ICommand> FindCommandGroups(Guid guid);
        ICommand FindCommand(CommandID commandID);
        void GlobalInvoke(ICommand command, CommandContext commandContext);
        /// <summary>
        /// This overload takes only a parameter and returns the command's result object, while the
        /// other takes a full context.
        /// </summary>
        object GlobalInvoke(CommandID commandID, object commandParamter = null);
        void BindingCommand(CommandID commandID, IComponent component, string eventname = "Click");
        void AddCommandBinder(ICommandBinder binder);
        void RemoveCommandBinder(ICommandBinder binder);
    }
}
