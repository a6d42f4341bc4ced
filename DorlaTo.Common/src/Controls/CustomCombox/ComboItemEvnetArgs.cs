using System;

namespace DorlaTo.Common.Controls.CustomCombox
{
    /// <summary>
    /// 下拉项事件参数（选中、删除下拉项时）
    /// </summary>
    public class ComboItemEvnetArgs : EventArgs
    {
        public ComboItemEvnetArgs(string id, string text, object tag)
        {
            Id = id;
            Text = text;
            Tag = tag;
        }

        /// <summary>
        /// 下拉项标识
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// 下拉项文字
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// 添加下拉项时附带的对象
        /// </summary>
        public object Tag { get; private set; }
    }
}
