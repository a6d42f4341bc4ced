namespace DorlaTo.Model.TeachModel
{
    /// <summary>
    /// Selection states as string constants whose values equal their name suffixes. Default string
    /// equality is case-sensitive.
    /// </summary>
    public class ObjectSelStatus
    {
        /// <summary>
        /// 未选择
        /// </summary>
        public const string OBJ_SELSTATUS_Original = "Original";

        /// <summary>
        /// 被选中
        /// </summary>
        public const string OBJ_SELSTATUS_Selected = "Selected";

        /// <summary>
        /// 编辑
        /// </summary>
        public const string OBJ_SELSTATUS_Edit = "Edit";
    }
}
