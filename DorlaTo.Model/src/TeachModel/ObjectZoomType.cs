namespace DorlaTo.Model.TeachModel
{
    /// <summary>
    /// Zoom modes as plain int codes 0, 1 and 2. This is not an enum, so nothing limits a value to
    /// these three.
    /// </summary>
    public class ObjectZoomType
    {
        /// <summary>
        /// 原度比（原度）
        /// </summary>
        public const int OBJ_ZOOMTYPE_Original = 0;

        /// <summary>
        /// 等比缩放
        /// </summary>
        public const int OBJ_ZOOMTYPE_Equalratios = 1;

        /// <summary>
        /// 全比缩放
        /// </summary>
        public const int OBJ_ZOOMTYPE_Full = 2;
    }
}
