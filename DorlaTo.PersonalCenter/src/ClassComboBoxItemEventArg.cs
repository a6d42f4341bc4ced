using System;

namespace DorlaTo.PersonalCenter
{
    /// <summary>
    /// 选中（或新建）的班级
    /// </summary>
    public class ClassComboBoxItemEventArg : EventArgs
    {
        /// <summary>
        /// 被点击的按钮（Text为班级名称，Tag为班级号）
        /// </summary>
        public object Sender { get; set; }

        /// <summary>
        /// 班级号
        /// </summary>
        public string Classnum { get; set; }

        /// <summary>
        /// 班级名称
        /// </summary>
        public string Classname { get; set; }
    }
}
