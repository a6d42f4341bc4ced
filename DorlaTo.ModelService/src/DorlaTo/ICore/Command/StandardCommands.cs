/*
 * CommandIDs for global navigation commands. Every command shares one group Guid and differs only
 * by its number, so a new command needs a number not yet used in that group.
 */
using System;
using System.ComponentModel.Design;

namespace DorlaTo.ICore.Command
{
    /// <summary>
    /// 全局命令（MyApp.CommandService.GlobalInvoke），处理的模块按这些CommandID登记
    /// </summary>
    public static class StandardCommands
    {
        /// <summary>
        /// Shared by every command below; the numbers 1 and 2 tell them apart.
        /// </summary>
        private static readonly Guid NavigateGroup = new Guid("6c1f3c52-8f0e-4b6a-9d7e-2a4f5b1e7c11");

        /// <summary>
        /// 界面导航：参数为工程id
        /// </summary>
        public static class AppNavigate
        {
            /// <summary>
            /// 打开教案工程授课
            /// </summary>
            public static readonly CommandID Teach = new CommandID(NavigateGroup, 1);

            /// <summary>
            /// 打开教案工程编辑课件
            /// </summary>
            public static readonly CommandID Courseware = new CommandID(NavigateGroup, 2);
        }
    }
}
