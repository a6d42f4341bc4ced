namespace WeifenLuo.WinFormsUI.AudioVideoCtl
{
    /// <summary>
    /// 视频播放窗口
    /// </summary>
    public class FrmVlcVideoPlayer : FrmVlcPlayerBase
    {
    }
}
