/*
 * Keeps a registry of commands keyed by CommandID, runs them between before and after events, and
 * forwards UI binding to a CommandManager. Commands sit in lists grouped by the Guid part of their
 * CommandID, and within a group the integer ID picks one command, so each (Guid, ID) pair appears
 * at most once. Adding and removing raise MenuCommandsChanged, which the service itself subscribes
 * to for logging. GlobalInvoke takes a command directly or looks one up by ID, builds a
 * CommandContext and returns its return value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using DorlaTo.Platform.ICore;
using log4net;

namespace DorlaTo.Platform.Core.Command
{
    public class CommandService : ICommandService, IDisposable
    {
        #region Member
        /// <summary>
        /// Maps each CommandID Guid to the commands that share it; a group's list is removed once
        /// it becomes empty.
        /// </summary>
        private Dictionary<Guid, List<ICommand>> _commandGroups;
        private CommandManager _commandManager;
        private ILog _logger = LogManager.GetLogger("moduleCore");
        #endregion
        #region Constructor
        public CommandService()
        {
            _commandManager = new CommandManager();
            _commandGroups = new Dictionary<Guid, List<ICommand>>();
            // The service listens to its own change event to log additions and removals; Dispose
            // clears this subscription along with external ones.
            MenuCommandsChanged += new EventHandler<CommandsChangedEventArgs>(CommandService_MenuCommandsChanged);
        }
        #endregion

        /// <summary>
        /// CommandService_MenuCommandsChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CommandService_MenuCommandsChanged(object sender, CommandsChangedEventArgs e)
        {
            switch (e.ChangeType)
            {
                case MenuCommandsChangedType.CommandAdded:
                    {
                        // AddCommand and RemoveCommand always pass the command they handled, so
                        // e.Command is set for both change types.
                        _logger.DebugFormat("add :{0}", e.Command.ToString());
                        break;
                    }
                case MenuCommandsChangedType.CommandRemoved:
                    {
                        _logger.DebugFormat("remove :{0}", e.Command.ToString());
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        #region ICommandService Members
        /// <summary>
        /// MenuCommandsChanged
        /// </summary>
        public event EventHandler<CommandsChangedEventArgs> MenuCommandsChanged;

        /// <summary>
        /// OnCommandsChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnCommandsChanged(object sender, CommandsChangedEventArgs e)
        {
            if (MenuCommandsChanged != null)
            {
                MenuCommandsChanged(sender, e);
            }
        }

        /// <summary>
        /// AddCommand
        /// </summary>
        /// <param name="command"></param>
        public void AddCommand(ICommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            // FindCommand throws NullReferenceException when command.CommandID is null, so every
            // added command needs an ID. A second command with the same Guid and ID is rejected
            // here.
            if (FindCommand(command.CommandID) != null)
            {
                throw new ArgumentException("the command already exists {0}", command.Name);
            }
            // The first command of a Guid creates its group list; later ones are appended in
            // insertion order.
            if (!_commandGroups.ContainsKey(command.CommandID.Guid))
            {
                List<ICommand> list = new List<ICommand>();
                list.Add(command);
                _commandGroups.Add(command.CommandID.Guid, list);
            }
            else
            {
                _commandGroups[command.CommandID.Guid].Add(command);
            }

            OnCommandsChanged(this, new CommandsChangedEventArgs(MenuCommandsChangedType.CommandAdded, command));
        }
        /// <summary>
        /// RemoveCommand
        /// </summary>
        /// <param name="command"></param>
        public void RemoveCommand(ICommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            if (_commandGroups.ContainsKey(command.CommandID.Guid))
            {
                List<ICommand> list = _commandGroups[command.CommandID.Guid];
                // IndexOf matches by Equals. An object that only shares the CommandID of a
                // registered command is not found unless its type makes Equals match, and then
                // nothing is removed and no event fires.
                int index = list.IndexOf(command);
                if (-1 != index)
                {
                    // The command is disposed before it leaves the list, so its Disposed handlers
                    // run while it is still registered.
                    command.Dispose();
                    list.RemoveAt(index);
                    if (list.Count == 0)
                    {
                        _commandGroups.Remove(command.CommandID.Guid);
                    }
                    OnCommandsChanged(this, new CommandsChangedEventArgs(MenuCommandsChangedType.CommandRemoved, command));
                }
            }
        }
        /// <summary>
        /// RegisterCommandID
        /// </summary>
        /// <param name="commandID"></param>
        /// <param name="name"></param>
        /// <param name="execute"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        public ICommand RegisterCommandID(CommandID commandID, string name, EventHandler<CommandContextEventArgs> execute, object tag = null)
        {
            if (commandID == null)
            {
                throw new NullReferenceException("CommandID is null");
            }
            if (execute == null)
            {
                throw new NullReferenceException("execute is null");
            }
            // Registration goes through AddCommand, so a duplicate Guid and ID throws there before
            // any command is returned.
            ICommand cmd = new ClickCommand(commandID, name, execute, tag);
            AddCommand(cmd);
            return cmd;
        }
        /// <summary>
        /// UnRegisterCommandID
        /// </summary>
        /// <param name="commandID"></param>
        /// <returns></returns>
        public bool UnRegisterCommandID(CommandID commandID)
        {
            if (commandID == null)
            {
                throw new NullReferenceException("CommandID is null");
            }
            // An ID with no registered command gives false rather than an exception.
            ICommand cmd = FindCommand(commandID);
            if (cmd == null)
            {
                return false;
            }
            RemoveCommand(cmd);
            return true;
        }
        /// <summary>
        /// FindCommandGroups
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public IList<ICommand> FindCommandGroups(Guid guid)
        {
            // The indexer throws KeyNotFoundException for a Guid with no commands. The read-only
            // wrapper shows later adds and removes made to that group's list.
            return _commandGroups[guid].AsReadOnly();
        }
        /// <summary>
        /// FindCommand
        /// </summary>
        /// <param name="commandID"></param>
        /// <returns></returns>
        public ICommand FindCommand(CommandID commandID)
        {
            if (commandID == null)
            {
                throw new NullReferenceException("commandID is null");
            }
            return FindCommand(commandID.Guid, commandID.ID);
        }
        /// <summary>
        /// FindCommand
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        protected ICommand FindCommand(Guid guid, int id)
        {
            if (_commandGroups.ContainsKey(guid))
            {
                List<ICommand> list = _commandGroups[guid];
                if (list != null)
                {
                    // Linear scan, so the cost grows with the number of commands sharing the Guid.
                    foreach (ICommand cmd in list)
                    {
                        if (cmd.CommandID.ID == id)
                        {
                            return cmd;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// CommandExecuting
        /// </summary>
        public event EventHandler<CommandContextEventArgs> CommandExecuting;
        /// <summary>
        /// CommandExecuted
        /// </summary>
        public event EventHandler<CommandContextEventArgs> CommandExecuted;
        /// <summary>
        /// GlobalInvoke
        /// </summary>
        /// <param name="command"></param>
        /// <param name="commandContext"></param>
        public virtual void GlobalInvoke(ICommand command, CommandContext commandContext)
        {
            if (command == null)
            {
                throw new NullReferenceException("command is null");
            }
            if (commandContext == null)
            {
                throw new NullReferenceException("commandContext is null");
            }

            // If a CommandExecuting handler disposes the command, Execute is skipped, but
            // CommandExecuted still fires with the same context.
            if (CommandExecuting != null)
            {
                CommandExecuting(this, new CommandContextEventArgs(command, commandContext));
            }
            if (!command.IsDisposed)//防止执行了这个命令，把模块关掉
            {
                // For CommandBase commands, Execute may do nothing (CanExecute false or already
                // running) and swallows exceptions, so CommandExecuted follows either way.
                command.Execute(commandContext);
            }
            if (CommandExecuted != null)
            {
                CommandExecuted(this, new CommandContextEventArgs(command, commandContext));
            }
        }
         /// <summary>
        /// GlobalInvoke
        /// </summary>
        /// <param name="commandID"></param>
        /// <param name="commandParamter"></param>
        /// <returns></returns>
        public virtual object GlobalInvoke(CommandID commandID, object commandParamter = null)
        {
            if (commandID == null)
            {
                throw new NullReferenceException("CommandID is null");
            }
            // The context is created before the lookup, so an unknown CommandID is not an error.
            // No events fire, and the context's initial return value comes back.
            CommandContext commandContext = CreateCommandContext(commandParamter);
            ICommand cmd = FindCommand(commandID);
            if (cmd != null)
            {
                GlobalInvoke(cmd, commandContext);
            }
            return commandContext.CommandReturnValue;
        }
        /// <summary>
        /// CreateCommandContext
        /// </summary>
        /// <param name="commandParamter"></param>
        /// <returns></returns>
        private CommandContext CreateCommandContext(object commandParamter)
        {
            // Each context gets this service as its first argument, alongside the caller's
            // parameter.
            return new CommandContext(this, commandParamter);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Nulling the manager turns BindingCommand, AddCommandBinder and
                // RemoveCommandBinder into no-ops after disposal. Registered commands are dropped
                // without being disposed.
                _commandManager = null;
                _commandGroups.Clear();
                MenuCommandsChanged = null;
                CommandExecuting = null;
                CommandExecuted = null;
            }
        }
        #endregion
        #region 使用命令模式

        /// <summary>
        /// BindingCommand
        /// </summary>
        /// <param name="commandID"></param>
        /// <param name="component"></param>
        /// <param name="eventname"></param>
        public void BindingCommand(CommandID commandID, System.ComponentModel.IComponent component, string eventname = "Click")
        {
            ICommand cmd = FindCommand(commandID);
            // FindCommand throws on a null commandID before this check, while an unknown ID is
            // simply ignored. eventname defaults to Click.
            if (_commandManager != null && cmd != null)
            {
                _commandManager.Bind(cmd, component, eventname);
            }
        }
        /// <summary>
        /// AddCommandBinder
        /// </summary>
        /// <param name="binder"></param>
        public void AddCommandBinder(ICommandBinder binder)
        {
            // Binders can be added only until the service is disposed.
            if (_commandManager != null)
            {
                _commandManager.Binders.Add(binder);
            }
        }
        /// <summary>
        /// RemoveCommandBinder
        /// </summary>
        /// <param name="binder"></param>
        public void RemoveCommandBinder(ICommandBinder binder)
        {
            if (_commandManager != null)
            {
                _commandManager.Binders.Remove(binder);
            }
        }
        #endregion
    }
}
