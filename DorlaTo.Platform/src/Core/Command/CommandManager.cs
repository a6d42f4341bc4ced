/*
 * Connects component events to commands. Bind first offers the request to each custom binder in
 * order and stops at the first that accepts it. Otherwise it looks the event up by reflection and
 * attaches an EventBinding whose handler runs the command with the event's sender as parameter.
 * Each binding stays attached until the command is disposed and the event fires once more.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Platform.Core.Command
{
    /// <summary>
    /// 把组件的事件绑定到命令：事件触发时执行命令，参数为事件的sender
    /// </summary>
    public class CommandManager
    {
        public CommandManager()
        {
            Binders = new List<ICommandBinder>();
        }

        /// <summary>
        /// 自定义绑定器，按加入顺序先于默认的反射绑定尝试
        /// </summary>
        public IList<ICommandBinder> Binders { get; private set; }

        /// <summary>
        /// 绑定组件事件（如"Click"）到命令
        /// </summary>
        public void Bind(ICommand command, IComponent component, string eventName)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }
            foreach (ICommandBinder binder in Binders)
            {
                if (binder.Bind(command, component, eventName))
                {
                    return;
                }
            }
            // This lookup finds only public events; an unknown name throws ArgumentException.
            EventInfo eventInfo = component.GetType().GetEvent(eventName);
            if (eventInfo == null)
            {
                throw new ArgumentException(string.Format("{0} has no event {1}", component.GetType().Name, eventName), "eventName");
            }
            new EventBinding(command, component, eventInfo).Attach();
        }

        /// <summary>
        /// 一次绑定；命令释放后的第一次事件会解除绑定
        /// </summary>
        private class EventBinding
        {
            private readonly ICommand _command;
            private readonly object _component;
            private readonly EventInfo _eventInfo;
            private Delegate _handler;

            public EventBinding(ICommand command, object component, EventInfo eventInfo)
            {
                _command = command;
                _component = component;
                _eventInfo = eventInfo;
            }

            public void Attach()
            {
                // The private OnEvent becomes a delegate of the event's exact handler type;
                // parameter contravariance lets this fit any handler taking an object and an
                // EventArgs-derived argument, such as MouseEventHandler.
                MethodInfo method = typeof(EventBinding).GetMethod("OnEvent", BindingFlags.Instance | BindingFlags.NonPublic);
                // The delegate is kept so that exactly this instance can be removed later.
                _handler = Delegate.CreateDelegate(_eventInfo.EventHandlerType, this, method);
                _eventInfo.AddEventHandler(_component, _handler);
            }

            private void OnEvent(object sender, EventArgs e)
            {
                if (_command.IsDisposed)
                {
                    _eventInfo.RemoveEventHandler(_component, _handler);
                    return;
                }
                // The context gets no command service, which marks the execution as started from a
                // control event.
                _command.Execute(new CommandContext(null, sender));
            }
        }
    }
}
