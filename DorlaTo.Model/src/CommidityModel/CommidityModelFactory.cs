/*
 * Maps a numeric commodity type to a new book model and gives each created model a fresh extension
 * row from its own CreateCommidityEx.
 */
using DorlaTo.Model.TeachModel;

namespace DorlaTo.Model.CommidityModel
{
    /// <summary>
    /// 按商品类型号创建商品模型
    /// </summary>
    public static class CommidityModelFactory
    {
        /// <summary>
        /// 1 教材，2 多媒体书，3 特色资源，24 教辅，1000 教学工程；其它类型返回 null。
        /// 新模型带一个新的扩展表行。
        /// </summary>
        public static BookModel CreateCommidityModel(long comType)
        {
            BookModel model = Create(comType);
            // An unknown type, e.g. 4, gets null from Create and skips the extension step.
            if (model != null)
            {
                model.CommidityEx = model.CreateCommidityEx();
            }
            return model;
        }

        private static BookModel Create(long comType)
        {
            switch (comType)
            {
                case 1:
                    return new TeachMatlModel();
                case 2:
                    return new MultimediaBookModel();
                case 3:
                    return new ExcResourceModel();
                case 24:
                    return new TeachAssModel();
                case 1000:
                    return new ProjectModel();
                default:
                    return null;
            }
        }
    }
}
