/*
 * A command that hands its execution to an event handler supplied at construction. CanExecute
 * reports whether that handler is still present, and disposal drops it, so the handler is the only
 * state that changes after construction.
 */
using System;
using System.ComponentModel.Design;

namespace DorlaTo.Platform.Core.Command
{
    /// <summary>
    /// 以事件处理器执行的命令，由CommandService.RegisterCommandID创建
    /// </summary>
    public class ClickCommand : CommandBase
    {
        private readonly CommandID _id;
        private readonly string _name;
        private EventHandler<CommandContextEventArgs> _execute;

        public ClickCommand(CommandID id, string name, EventHandler<CommandContextEventArgs> execute, object tag)
        {
            _id = id;
            _name = name;
            _execute = execute;
            Tag = tag;
        }

        public override string Name
        {
            get { return _name; }
        }

        public override CommandID CommandID
        {
            get { return _id; }
        }

        public override bool CanExecute()
        {
            return _execute != null;
        }

        /// <summary>
        /// 处理器收到的sender是命令本身
        /// </summary>
        protected override void OnExecute(CommandContext commandContext)
        {
            // Each call builds fresh event args that pair this command with the caller's context,
            // so the handler can set CommandReturnValue on the context the caller still holds.
            _execute(this, new CommandContextEventArgs(this, commandContext));
        }

        protected override void OnDispose()
        {
            // A disposed command no longer executes: CanExecute turns false.
            _execute = null;
        }
    }
}
