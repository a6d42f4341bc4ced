/*
 * Carries the data for a page-turn event: the 1-based page index to go to and the ButtonEx that
 * was pressed to request it.
 */
using System;
using DorlaTo.Common.Controls.CustomButton;

namespace DorlaTo.Shop.Control
{
    /// <summary>
    /// 翻页：要去的页码和按下的按钮
    /// </summary>
    public class PageChangedArg : EventArgs
    {
        public PageChangedArg(int index, ButtonEx button)
        {
            Index = index;
            Button = button;
        }

        /// <summary>
        /// 页码（从1开始）
        /// </summary>
        public int Index { get; private set; }

        public ButtonEx Button { get; private set; }
    }
}
