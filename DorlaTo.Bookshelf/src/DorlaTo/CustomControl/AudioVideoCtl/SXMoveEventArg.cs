/*
 * Carries the address of the new page as event data when the animation player window moves to
 * another page.
 */
using System;

namespace DorlaTo.CustomControl.AudioVideoCtl
{
    /// <summary>
    /// 动漫播放窗口中换了页面：新页面的地址
    /// </summary>
    public class SXMoveEventArg : EventArgs
    {
        public SXMoveEventArg(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }
    }
}
