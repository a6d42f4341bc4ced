/*
 * Carries the input parameter and the output value of one command execution; both are settable, so
 * a handler can replace the parameter or store a result for the caller.
 */
namespace DorlaTo.Platform.Core.Command
{
    /// <summary>
    /// 命令执行上下文：参数与返回值
    /// </summary>
    public class CommandContext
    {
        public CommandContext(CommandService commandService, object commandParameter)
        {
            CommandService = commandService;
            CommandParameter = commandParameter;
        }

        /// <summary>
        /// 发起执行的命令服务，绑定到控件事件时为null
        /// </summary>
        public CommandService CommandService { get; private set; }

        public object CommandParameter { get; set; }

        public object CommandReturnValue { get; set; }
    }
}
