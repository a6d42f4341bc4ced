namespace DorlaTo.ICore.UI
{
    /// <summary>
    /// 教学模块的界面服务（UIFacade.TeachUI）
    /// </summary>
    public interface ITeachUI
    {
    }
}
