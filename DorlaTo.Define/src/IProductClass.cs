namespace DorlaTo.Define
{
    /// <summary>
    /// 项目环境类标记接口，ProductPrj按分支创建的类都实现它
    /// </summary>
    public interface IProductClass
    {
    }
}
