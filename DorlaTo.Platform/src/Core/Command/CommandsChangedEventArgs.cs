/*
 * Event arguments naming a command and whether it was added to or removed from the command table,
 * as raised through MenuCommandsChanged.
 */
using System;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Platform.Core.Command
{
    public class CommandsChangedEventArgs : EventArgs
    {
        public CommandsChangedEventArgs(MenuCommandsChangedType changeType, ICommand command)
        {
            ChangeType = changeType;
            Command = command;
        }

        public MenuCommandsChangedType ChangeType { get; private set; }

        public ICommand Command { get; private set; }
    }
}
