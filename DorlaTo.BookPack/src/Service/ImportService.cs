/*
 * Imports a packaged book file into a PubRVariant held by each service instance. The package is
 * decrypted to a raw file and unpacked by EPubDiscripFileReader. ImportCoreService then reads it
 * into a book model and resource list, and ImportSettleService settles it into the book's
 * permanent folders. GetCommidity and GetResources return what the last import left in that state.
 * ImportFromFile stops after unpacking and returns the state itself. ImportResourcePackFile adds a
 * resource package to an existing model through ReadResource.
 */
namespace DorlaTo.BookPack.Service
{
    using DorlaTo.BookPack.Crypt;
    using DorlaTo.BookPack.Do;
    using DorlaTo.BookPack.Factory;
    using DorlaTo.BookPack.Service.CustmRead;
    using DorlaTo.BookPack.Service.Settle;
    using DorlaTo.Common.Crypto; 
    using DorlaTo.Common.FileHelper;
    using DorlaTo.Common.Global;
    using DorlaTo.ICore.IBookPack;
    using DorlaTo.Model.CommidityModel; 
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Reflection;
    using log4net;

    public class ImportService : IBookImport, IDisposable
    {
        private static ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private PubRVariant rVariant = new PubRVariant();

        public virtual void Dispose()
        {
        }

        public object GetCommidity()
        {
            return this.rVariant.BookModel;
        }

        public IList<DorlaTo.Model.ResModel.ResourceBase> GetResources()
        {
            return this.rVariant.Resources;
        }

        public bool ImportFile(string epubFileName, object readProgress)
        {
            try
            {
                // Init clears or creates the temporary packing folder first, so files left in it
                // are removed before decryption writes the raw file.
                Init(epubFileName);
                var signInfo = new DecryptService().Excute(epubFileName, rVariant.TempUserPackingRawEpubFileName);
                var readTool = new EPubDiscripFileReader(rVariant);
                readTool.Extract(readProgress);
                // The raw decrypted file is not needed once it has been unpacked.
                FileHelper.DeleteFile(rVariant.TempUserPackingRawEpubFileName);
                rVariant.ReadCommidityEx = DorlaTo.BookPack.Factory.Factory.Instance.CreateReadCommidityEx(signInfo.ResMainTyp);
                var custmRead = new ImportCoreService(rVariant);
                custmRead.Validate();
                custmRead.Excute();
                // Uninit runs only after a full read, since it needs rVariant.BookModel. Any
                // exception in the chain returns false after an Info log.
                Uninit();
                return true;
            }
            catch (Exception e)
            {
                _logger.Info("ReadFile失败", e); 
                return false;
            }
        }

        public IList<DorlaTo.Model.ResModel.ResourceBase> ImportResourcePackFile(DorlaTo.Model.CommidityModel.BookModel bookModel, string packFileName, object readProgress)
        {
            IList<DorlaTo.Model.ResModel.ResourceBase> resources = null;
            try
            {
                resources = new ReadResource().Read(bookModel, packFileName, readProgress);
            }
            catch (Exception e)
            {
                _logger.Info("ImportResourcePackFile失败", e);
                resources = new List<DorlaTo.Model.ResModel.ResourceBase>();
                // Callers get a new Exception that carries only the original message.
                throw new Exception(e.Message);
            }
            return resources;
        }

        private void Init(string epubFileName)
        {
            rVariant.EpubFileName = epubFileName;
            rVariant.TempUserPackingRawEpubFileName = null;
            FileHelper.ClearOrCreatePath(rVariant.TempUserPackingDir);
           
        }
        private void Uninit()
        {
            // The stored size is that of the original package file, not the decrypted copy.
            rVariant.BookModel.commidity.size = new long?(new FileInfo(rVariant.EpubFileName).Length);
            ImportSettleService importSettle = new ImportSettleService(rVariant);
            importSettle.Excute();
        }

        public object ImportFromFile(string epubFileName, object readProgress, bool cryptoed)
        {
            try
            { 
                Init(epubFileName);
                if (cryptoed)
                {
                    var signInfo = new DecryptService().Excute(epubFileName, rVariant.TempUserPackingRawEpubFileName);
                }
                else
                {
                    // An unencrypted file is read in place. It is deleted below only when it was a
                    // decrypted copy, so the caller's own file is kept.
                    rVariant.TempUserPackingRawEpubFileName = epubFileName;
                }
                var readTool = new EPubDiscripFileReader(rVariant);
                readTool.Extract(readProgress);
                if (cryptoed)
                {
                    FileHelper.DeleteFile(rVariant.TempUserPackingRawEpubFileName);
                }
                // Returns the PubRVariant itself, or null on failure. No model is read and no
                // settle step runs here.
                return rVariant;
            }
            catch (Exception e)
            {
                _logger.Info("ReadFile失败", e);
                return null;
            }
        }
    }
}
