/*
 * Event data carrying one page number; ReaderPageCtrl fills it with its index after clamping.
 */
using System;

namespace DorlaTo.Read.Argment
{
    /// <summary>
    /// 翻到的页（从1起）
    /// </summary>
    public class PageChangeArgs : EventArgs
    {
        public PageChangeArgs(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }
}
