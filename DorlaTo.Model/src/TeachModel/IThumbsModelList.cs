/*
 * Ordered list contract for node and page thumbnails. Position in the list is display order, so
 * Insert and the indexer setter reorder what is shown.
 */
namespace DorlaTo.Model.TeachModel
{
    /// <summary>
    /// 缩略图列表：按显示顺序排列的结点或页面
    /// </summary>
    public interface IThumbsModelList
    {
        void AddRange(params IThumbsModel[] models);

        bool Remove(IThumbsModel item);

        IThumbsModel this[int index] { get; set; }

        void Insert(int index, IThumbsModel item);

        int Count { get; }
    }
}
