namespace DorlaTo.Common.ICore
{
    /// <summary>
    /// 各模块的对象工厂（以IObjectFactory登记在模块的工厂名下，如"BusFactory"）
    /// </summary>
    public interface IObjectFactory
    {
    }
}
