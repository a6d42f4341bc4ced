/*
 * After an export, deletes the database work folder that ExportService's Init prepared.
 */
namespace DorlaTo.BookPack.Service.Settle
{
    using DorlaTo.BookPack.Do;
    using DorlaTo.Common.FileHelper;

    public class ExportSettleService
    {
        public void Excute()
        {
            FileHelper.DeletePath(PubSVariant.Instance.MbookResDatabaseDir);
        }
    }
}
