/*
 * Saves a book model and its resources as a packaged, encrypted book file. Init puts the inputs on
 * the PubSVariant singleton and prepares its database folders. The build, descriptor and
 * encryption services take no arguments and run in that order after Init. Uninit then records the
 * output file's size and removes the database folder.
 */
namespace DorlaTo.BookPack.Service
{
    using DorlaTo.BookPack.Do;
    using DorlaTo.BookPack.Service.Crypt;
    using DorlaTo.ICore.IBookPack;
    using DorlaTo.Model.CommidityModel;
    using System;
    using System.Collections;
    using System.Reflection;
    using log4net;
    using DorlaTo.BookPack.Service.CustmBuild;
    using DorlaTo.BookPack.Service.Settle;

    public class ExportService : IBookExport, IDisposable
    {
        private static ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
      
        public bool Save(object _bookModel, IList resources, string converFileName, string entityFileName, string destFileName, object saveProgress)
        {
            try
            {
                BookModel bookModel = _bookModel as BookModel;
                // A model of another type returns false without logging or changing anything.
                if (bookModel == null)
                {
                    return false;
                }
                // The local content version is raised before building, so it stays raised even if
                // a later step fails.
                bookModel.IncreaseLocalContentVersion();
                this.Init(bookModel, resources, converFileName, entityFileName, destFileName);
                BuildCoreService service = new BuildCoreService();
                service.Excute();
                EPubDiscripFileBuilder builder = new EPubDiscripFileBuilder();
                builder.Build();
                EncryptService service2 = new EncryptService();
                service2.Excute();
                // Uninit reads the length of the finished output file, so it must run after
                // encryption. On any exception it is skipped, the database folder stays, and false
                // is returned after an Info log.
                this.Uninit();
                return true;
            }
            catch (Exception exception)
            {
                _logger.Info("保存多媒体包失败", exception);
                return false;
            }
        }

        public bool PackResource(IList resources, string destFileName, object saveProgress)
        {
            try
            {
                new BuildResource().Pack(resources, destFileName, saveProgress);
                return true;
            }
            catch (Exception exception)
            {
                _logger.Info("打包资源失败 " + exception.Message);
                return false;
            }
        }

        private void Init(BookModel bookModel, IList resources, string converFileName, string entityFileName, string destFileName)
        {
            PubSVariant instance = PubSVariant.Instance;
            instance.BookModel = bookModel;
            instance.Resources = resources;
            instance.ConverFileName = converFileName;
            instance.EntityFileName = entityFileName;
            instance.MbookEpubFileName = destFileName;
            // The database folder is emptied or created fresh, and its resource subfolder is then
            // created inside it.
            DorlaTo.Common.FileHelper.FileHelper.ClearOrCreatePath(PubSVariant.Instance.MbookResDatabaseDir);
            DorlaTo.Common.FileHelper.FileHelper.CreateDirectoy(PubSVariant.Instance.MbookResDatabaseResDir);
        }

        private void Uninit()
        {
            // Marks the commidity as saved to the shelf, then takes its size from the written
            // output file.
            PubSVariant.Instance.BookModel.commidity.SetDataSave2ShelfStatus(DorlaTo.Model.Database.commidity.Save2ShelfStatus.SAVE_SUCCESS);
            PubSVariant.Instance.BookModel.commidity.size = new long?(new System.IO.FileInfo(PubSVariant.Instance.MbookEpubFileName).Length);
            ExportSettleService service = new ExportSettleService();
            service.Excute();
        }

        public virtual void Dispose()
        {

        }
    }
}
