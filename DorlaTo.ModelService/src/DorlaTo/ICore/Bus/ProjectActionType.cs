namespace DorlaTo.ICore.Bus
{
    /// <summary>
    /// 教案工程的动作（TeachBus.ProjectAction）
    /// </summary>
    public enum ProjectActionType
    {
        /// <summary>
        /// 新建的工程：加入商品列表
        /// </summary>
        AddNew
    }
}
