namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 本地数据库表实体的标记接口（每个实现类对应一张同名的表）
    /// </summary>
    public interface IEntity
    {
    }
}
