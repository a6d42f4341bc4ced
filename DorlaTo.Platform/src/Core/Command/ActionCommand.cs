/*
 * Adapts a name, an optional CommandID and a pair of delegates into a CommandBase command.
 * CanExecute calls the enabled delegate, and OnExecute calls the execute delegate, ignoring the
 * command context.
 */
using System;
using System.ComponentModel.Design;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Platform.Core.Command
{
    public class ActionCommand : CommandBase
    {
        #region 成员
        private readonly Func<bool> enabled;
        private readonly Action execute;
        private readonly string _name;
        private readonly CommandID _id;
        #endregion
        #region 构造
        /// <summary>
        /// Leaves CommandID null. CommandService.AddCommand passes the id to FindCommand, which
        /// throws on null, so a command built this way cannot be added to a CommandService.
        /// </summary>
        public ActionCommand(string name, Func<bool> enabled, Action execute)
        {
            this._name = name;
            this.enabled = enabled;
            this.execute = execute;
        }
        public ActionCommand(CommandID id, string name, Func<bool> enabled, Action execute, object tag)
        {
            this._id = id;
            this._name = name;
            Tag = tag;
            this.enabled = enabled;
            this.execute = execute;
        }
        public ActionCommand(CommandID id, string name, Action execute, object tag)
        {
            this._id = id;
            this._name = name;
            Tag = tag;
            // Without an enabled delegate the command can always execute.
            this.enabled = () =>
                {
                    return true;
                };
            this.execute = execute;
        }
        #endregion
        #region CommandBase Members
        public override string Name
        {
            get { return _name; }
        }
        public override CommandID CommandID
        {
            get { return _id; }
        }
        protected override void OnExecute(CommandContext commandContext)
        {
            execute();
        }
        public override bool CanExecute()
        {
            return enabled();
        }
        #endregion
    }
}
