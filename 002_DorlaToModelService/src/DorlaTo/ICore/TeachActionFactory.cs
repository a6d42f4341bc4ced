using DorlaTo.Common.Extension;
using DorlaTo.Model;
using DorlaTo.ModelService.ResAction;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;

namespace DorlaTo.ICore
{
    /// <summary>
    /// 教学工程读写的上下文：正在读写的数据集、资源的读取和扩展行PID的生成，交给各DaoAction共用
    /// </summary>
    public class TeachActionFactory
    {
        public TeachActionFactory(DbDatasSerializer dbData)
        {
            DbData = dbData;
            GetResourceDao = new ResourceAction { Factory = this };
        }

        /// <summary>
        /// 读写中的工程数据
        /// </summary>
        public DbDatasSerializer DbData { get; private set; }

        /// <summary>
        /// 从DbData读资源的动作
        /// </summary>
        public ResourceAction GetResourceDao { get; private set; }

        /// <summary>
        /// 还没有PID的模型取一个新的
        /// </summary>
        public T GeneratePID<T>(T dp) where T : DependencyProperty
        {
            if (string.IsNullOrEmpty(dp.PID))
            {
                dp.PID = MyApp.Facade.DaoLayer().CreateDataBaseTools().GenerateEncKey();
            }
            return dp;
        }
    }
}
