/*
 * Supplies the shared behaviour for commands. Subclasses provide a name, a CommandID, a CanExecute
 * test and the OnExecute body, and Execute wraps that body with the enabled check, a re-entrance
 * guard and logging. Enabled caches the last CanExecute result, so PropertyChanged is raised only
 * when the answer changes. Dispose raises Disposed, runs the OnDispose hook and sets IsDisposed,
 * which CommandService checks before invoking.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq.Expressions;
using DorlaTo.Platform.ICore;
using log4net;

namespace DorlaTo.Platform.Core.Command
{
    public abstract class CommandBase : ICommand, INotifyPropertyChanged, IDisposable
    {
        #region 成员
        /// <summary>
        /// Cached CanExecute result, kept only so Enabled can tell when the answer changed.
        /// </summary>
        private bool enabled;
        private bool isExecuting;
        private ILog _logger = LogManager.GetLogger("moduleCore");
        #endregion

        #region 名称
        public abstract bool CanExecute();
        public abstract string Name { get; }
        #endregion
        #region  唯一ID
        /// <summary>
        /// CommandID
        /// </summary>
        public abstract CommandID CommandID { get; }
        #endregion
        #region 中间
        /// <summary>
        /// OnExecute
        /// </summary>
        /// <param name="commandContext"></param>
        protected abstract void OnExecute(CommandContext commandContext);
        #endregion
        #region 自定义标签
        public object Tag { get; set; }
        #endregion
        #region ICommand Members
        public bool Enabled
        {
            get
            {
                // CanExecute is re-evaluated on every read. For example, with the cache false and
                // CanExecute now true, the cache flips to true and one PropertyChanged for Enabled
                // is raised.
                if (enabled != CanExecute())
                {
                    enabled = !enabled;
                    OnPropertyChanged(() => Enabled);
                }
                return enabled;
            }
        }
        public void Execute(CommandContext commandContext)
        {
            if (!CanExecute()) return;
            // isExecuting belongs to this instance, so this blocks only a call on the same command
            // made while its OnExecute is still running, such as a handler that triggers the
            // command again.
            if (IsExecuting)
            {
                _logger.ErrorFormat("执行命令-{0}没通过,有其它命令正在执行; params:{1};", ToString(), commandContext.CommandParameter == null ? "void" : commandContext.CommandParameter.ToString());
                return;
            }
            isExecuting = true;

            try
            {
                // Exceptions from OnExecute are logged and not rethrown, so the caller sees a
                // normal return.
                OnExecute(commandContext);
                _logger.DebugFormat("执行命令-{0}; params:{1}; retValue:{2}", ToString(), commandContext.CommandParameter == null ? "null" : commandContext.CommandParameter.ToString(), commandContext.CommandReturnValue == null ? "void" : commandContext.CommandReturnValue.ToString());
            }
            catch (Exception ex)
            {
                _logger.ErrorFormat("执行命令-{0}; params:{1}; Exception:{2}-{3}", ToString(), commandContext.CommandParameter == null ? "void" : commandContext.CommandParameter.ToString(), ex.ToString(), ex.StackTrace);
            }
            finally
            {
                // Reset in finally so a failed run does not leave the command blocked.
                isExecuting = false;
            }

        }
        public bool IsExecuting
        {
            get { return isExecuting; }
        }
        #endregion
        #region INotifyPropertyChanged Members
        protected void OnPropertyChanged<T>(Expression<Func<T>> action)
        {
            string propertyName = GetPropertyName(action);
            OnPropertyChanged(propertyName);
        }
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                eventHandler(this, e);
            }
        }
        private static string GetPropertyName<T>(Expression<Func<T>> action)
        {
            // The lambda body must be a member access such as () => Enabled; any other expression
            // fails this cast.
            var expression = (MemberExpression)action.Body;
            string propertyName = expression.Member.Name;
            return propertyName;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region tostring
        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Null-conditional access lets a command with no CommandID print an empty Guid and ID.
            return string.Format("command<[Text:{0}],[Guid:{1}],[ID:{2}]>", Name, CommandID?.Guid, CommandID?.ID);
        }
        #endregion
        #region IDisposable Members
        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Nothing checks IsDisposed here, so each call raises Disposed and runs OnDispose
            // again.
            if (Disposed != null)
            {
                Disposed(this, null);
            }
            OnDispose();
            IsDisposed = true;
        }
        /// <summary>
        /// OnDispose
        /// </summary>
        protected virtual void OnDispose()
        {
        }
        public event EventHandler Disposed;
        public bool IsDisposed { get; private set; }
        #endregion
    }
}
