namespace DorlaTo.Platform.ICore
{
    /// <summary>
    /// 无参回调
    /// </summary>
    public delegate void MethodCallback();
}
