namespace DorlaTo.ICore.Bus
{
    /// <summary>
    /// 作业业务接口（实现：HomeworkService）
    /// </summary>
    public interface IHomeworkBus
    {
    }
}
