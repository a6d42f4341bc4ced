namespace DorlaTo.BlackBord
{
    /// <summary>
    /// 拖动窗口边框改变大小的方向：无、斜角、水平、垂直
    /// </summary>
    public enum MouseDirection
    {
        None,
        Declining,
        Herizontal,
        Vertical
    }
}
