namespace DorlaTo.Common.Extension
{
    /// <summary>
    /// 可保存扩展属性的模型基类：PID 为该对象在扩展表(table_extension)中的行ID；
    /// MontiorEnable 为全局的修改监视开关（打开时模型的修改才发出修改消息）
    /// </summary>
    public abstract class DependencyProperty
    {
        /// <summary>
        /// 修改监视开关，所有模型共用
        /// </summary>
        public static bool MontiorEnable { get; set; }

        /// <summary>
        /// 扩展表中的行ID，未保存过时为 null
        /// </summary>
        public string PID { get; set; }
    }
}
