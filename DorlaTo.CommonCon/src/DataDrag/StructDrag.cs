namespace DorlaTo.CommonCon.DataDrag
{
    /// <summary>
    /// 拖放时传递的数据（实验目录中为实验文件的路径）
    /// </summary>
    public struct StructDrag
    {
        public object Data { get; set; }
    }
}
