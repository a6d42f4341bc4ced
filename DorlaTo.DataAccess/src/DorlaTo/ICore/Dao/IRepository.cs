namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 单表仓储接口
    /// </summary>
    public interface IRepository<T> where T : class
    {
        /// <summary>
        /// 附加实体
        /// </summary>
        void Attach(T entity);

        /// <summary>
        /// 分离实体
        /// </summary>
        void Detach(T entity);

        /// <summary>
        /// 保存更改
        /// </summary>
        void SaveChanges();
    }
}
