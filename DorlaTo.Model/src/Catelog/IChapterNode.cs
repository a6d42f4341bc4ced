namespace DorlaTo.Model.Catelog
{
    /// <summary>
    /// Shared view of a chapter node by id and name.
    /// </summary>
    public interface IChapterNode
    {
        /// <summary>
        /// 章节id
        /// </summary>
        string NodeId { get; set; }
        /// <summary>
        /// 章节名
        /// </summary>
        string NodeName { get; set; }
    }
}
