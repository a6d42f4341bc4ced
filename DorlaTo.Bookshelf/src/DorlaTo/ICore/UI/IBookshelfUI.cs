using DorlaTo.Model.CommidityModel;

namespace DorlaTo.ICore.UI
{
    /// <summary>
    /// 书架模块的界面服务，由书架模块注册到界面层（MyApp.Facade.UILayer()）
    /// </summary>
    public interface IBookshelfUI
    {
        /// <summary>
        /// 从书架上的电子课本中选一本备课用，取消时返回null
        /// </summary>
        BookModel SelectTeachBook();

        /// <summary>
        /// 选一个本地书籍包加入书架
        /// </summary>
        void ImportBook();
    }
}
