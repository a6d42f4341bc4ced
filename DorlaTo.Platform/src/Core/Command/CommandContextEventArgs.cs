/*
 * Event arguments that pair the command being executed with its execution context, as passed to
 * command handlers and the service's execution events.
 */
using System;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Platform.Core.Command
{
    public class CommandContextEventArgs : EventArgs
    {
        public CommandContextEventArgs(ICommand command, CommandContext commandContext)
        {
            Command = command;
            CommandContext = commandContext;
        }

        public ICommand Command { get; private set; }

        public CommandContext CommandContext { get; private set; }
    }
}
