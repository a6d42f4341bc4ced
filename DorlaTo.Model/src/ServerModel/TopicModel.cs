namespace DorlaTo.Model.ServerModel
{
    /// <summary>
    /// 章节下的一道题
    /// </summary>
    public class TopicModel : Topic
    {
    }
}
