using System;

namespace DorlaTo.PersonalCenter.View
{
    /// <summary>
    /// 导航事件参数
    /// </summary>
    public class NavigateEventArg : EventArgs
    {
    }
}
