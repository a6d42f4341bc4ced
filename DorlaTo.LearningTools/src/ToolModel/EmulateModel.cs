namespace DorlaTo.LearningTools.ToolModel
{
    /// <summary>
    /// 实验目录中的一个实验
    /// </summary>
    public class EmulateModel
    {
        /// <summary>
        /// 显示名称
        /// </summary>
        public string display { get; set; }

        /// <summary>
        /// 实验文件的完整路径
        /// </summary>
        public string filename { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int index { get; set; }

        /// <summary>
        /// 拖放到页面时的类型
        /// </summary>
        public DragAct Ptype { get; set; }

        /// <summary>
        /// 关键字，没有时为""
        /// </summary>
        public string KeyWord { get; set; }
    }
}
