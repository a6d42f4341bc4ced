/*
 * Paged search response: the result items, the total count, the page number and the rows per page,
 * plus an operation result code.
 */
namespace DorlaTo.Model.Database
{
    public class ResourceSearchResult
    {
        public int _APP_RESULT_OPT_CODE { get; set; }
        public ResourceSearchVo[] _APP_RESULT_LIST { get; set; }
        public int _APP_RESULT_COUNT { get; set; }
        public int _APP_P_NO { get; set; }
        public int _APP_P_ROW_SIZE { get; set; }
    }
}
