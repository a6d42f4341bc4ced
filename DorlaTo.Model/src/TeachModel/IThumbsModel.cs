namespace DorlaTo.Model.TeachModel
{
    /// <summary>
    /// 可在缩略图列表中显示的模型（结点、页面）
    /// </summary>
    public interface IThumbsModel
    {
    }
}
