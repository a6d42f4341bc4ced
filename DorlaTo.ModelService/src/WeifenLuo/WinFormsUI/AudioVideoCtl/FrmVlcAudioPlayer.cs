namespace WeifenLuo.WinFormsUI.AudioVideoCtl
{
    /// <summary>
    /// 音频播放窗口
    /// </summary>
    public class FrmVlcAudioPlayer : FrmVlcPlayerBase
    {
    }
}
