/*
 * An empty class with only a parameterless constructor and no members or state.
 */
namespace DorlaTo.Platform.Core.Event
{
    /// <summary>
    /// 应用程序消息集合（MyApp.MessageCollection），由AppBase创建
    /// </summary>
    public class EventAggregator
    {
        public EventAggregator()
        {
        }
    }
}
