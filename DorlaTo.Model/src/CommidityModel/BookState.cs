namespace DorlaTo.Model.CommidityModel
{
    /// <summary>
    /// Whether a book is in normal use, deleted, or still being downloaded. The other names are
    /// the ones the callers use for the normal state and for the deleted state.
    /// </summary>
    public enum BookState
    {
        Nomal,
        Deleted,
        /// <summary>
        /// 正在重新下载，尚未完成
        /// </summary>
        NotComple,
        Normal = Nomal,
        Completed = Nomal,
        Finish = Nomal,
        Show = Nomal,
        mounted = Nomal,
        InBookshelf = Nomal,
        整本 = Nomal,
        UnExist = Deleted
    }
}
