/*
 * GetLocalPageIndex adds defaultpageindex minus one, so page 1 with default 5 gives 5;
 * SetReaderPageIndex returns its input unchanged.
 */
namespace DorlaTo.Common.Global
{
    public class PageIndexAdpterHelper
    {
        public static int GetLocalPageIndex(int defaultpageindex, int pageindex)
        {

            pageindex = pageindex + defaultpageindex - 1;
            return pageindex;
        }

        public static int SetReaderPageIndex(int pageindex)
        {
            return pageindex;
        }
    }
}
