using DorlaTo.Model.NetworkModel;

namespace DorlaTo.Model.ServerModel
{
    /// <summary>
    /// 教材的一个章节（章节id、级别、名称、上级、起止页）
    /// </summary>
    public class TEXTBOOK_CHAPTER : ShopCommidityBookChapters
    {
    }
}
