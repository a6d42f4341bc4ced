/*
 * Reads an unpacked book package's database files into the PubRVariant given to the constructor.
 * Every step reads its paths from that object and writes its results back to it. Excute runs the
 * steps in a fixed order. The commidity step builds rVariant.BookModel, and the extension and
 * resource steps read it, so it must come first. The book.sys and app_user.xml steps log their
 * errors and carry on. The commidity and extension steps log and rethrow. The resource step lets
 * errors pass straight up, which stops the rest of the import.
 */
namespace DorlaTo.BookPack.Service.CustmRead
{
    using DorlaTo.BookPack.Dao;
    using DorlaTo.BookPack.Do;
    using DorlaTo.BookPack.Factory;
    using DorlaTo.BookPack.Interface;
    using DorlaTo.Common.FileHelper;
    using DorlaTo.Common.Global;
    using DorlaTo.Model.CommidityModel;
    using DorlaTo.Model.Database;
    using DorlaTo.Model.ResModel;
    using System;
    using System.IO;
    using System.Reflection;
    using log4net;
    using DorlaTo.Common.Crypto;
    using DorlaTo.BookPack.Crypt;

    public class ImportCoreService
    {
        private static ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private PubRVariant rVariant;

        public ImportCoreService(PubRVariant rVariant)
        {
            this.rVariant = rVariant;
        }

        public bool Validate()
        {
            var succeed = true;
            return succeed;
        }

        public void Excute()
        {
            ReadBooksys();
            ReadAppUser();
            ReadCommidity();
            ReadCommidityEx();
            ReadEntity();
            ReadResources();
            ReadNote();
            ReadPaint();
            ReadBookMark();
        }

        public void ReadBooksys()
        {
            try
            {
                var fileName = Path.Combine(rVariant.TempUserPackingDatabaseDir, "book.sys");
                BooksysDo booksysDo = new BooksysDo();
                // The parsed BooksysDo is not kept anywhere. Any error, including a missing file,
                // is logged at Info level and the import goes on.
                new BooksysXml().FromXml(fileName, booksysDo);
            }
            catch (Exception e)
            {
                _logger.Info("ReadBooksys失败", e);
            }
        }

        public void ReadAppUser()
        {
            var fileName = Path.Combine(rVariant.TempUserPackingDatabaseDir, "app_user.xml");

            // A package without app_user.xml keeps whatever User rVariant already had.
            if (!(new FileInfo(fileName)).Exists)
                return;
            try
            { 
                // A new app_user is assigned before parsing. A parse failure therefore leaves
                // rVariant.User as this new, possibly incomplete object rather than the previous
                // one.
                rVariant.User = new app_user();
                new AppUserXml().FromXml(fileName, this.rVariant.User);
            }
            catch (Exception e)
            {
                _logger.Info("ReadAppUser失败", e);
            }
        }

        private void ReadCommidity()
        {

            try
            {

                var fileName = Path.Combine(rVariant.TempUserPackingDatabaseDir, "commidity.xml");
                commidity comImport = new commidity();

                new CommidityXml().FromXml(fileName, comImport);
         
                //资源Id
                comImport.SettleCommidity_ServerRelId(GlobalVariant.Instance.User.id, comImport.platform_id, comImport.relation_com_id);

                // The model class is picked from the parsed com_type. The resource folder is
                // cleared or created only after the model holds the commidity, because
                // GetResurceCommidityIDDir is called on that model.
                rVariant.BookModel = CommidityModelFactory.CreateCommidityModel(comImport.com_type);
                rVariant.BookModel.commidity = comImport;
                SetCommidityContent(comImport);
                FileHelper.ClearOrCreatePath(rVariant.BookModel.GetResurceCommidityIDDir());
            
            }
            catch (Exception e)
            {
                _logger.Info("ReadCommidity失败", e);
                throw e;
            }
        }

        /// <summary>
        /// Stamps the commidity as a fresh local import, overwriting what the package held. Both
        /// timestamps use the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss, local time). The current
        /// global user's account is recorded as importer and as modifier.
        /// </summary>
        private void SetCommidityContent(commidity comImport)
        {
            comImport.book_in_time = DateTime.Now.ToString("s");
            comImport.modified_time = DateTime.Now.ToString("s");
            comImport.importer = GlobalVariant.Instance.User.account;
            comImport.modifier = GlobalVariant.Instance.User.account;
            comImport.data_status = (int)commidity.CmDataStatus.Normal;
            comImport.SetDataSave2ShelfStatus(commidity.Save2ShelfStatus.SAVE_SUCCESS);
        }

        private void ReadCommidityEx()
        {
            try
            {  
                var fileName = Path.Combine(rVariant.TempUserPackingDatabaseDir, "commidity_book.xml");
                commidity com = rVariant.BookModel.commidity;
                // The reader is chosen from the commidity's com_type, not taken from the
                // rVariant.ReadCommidityEx that ImportService set from the signature's ResMainTyp.
                var reader = DorlaTo.BookPack.Factory.Factory.Instance.CreateReadCommidityEx(com.com_type);
                rVariant.BookModel.CommidityEx = reader.ReadCommidityEx(fileName, com);
            }
            catch (Exception e)
            {
                _logger.Info("ReadCommidityEx 失败", e);
                throw e;
            }
        }

        private void ReadEntity()
        { 
        }

        private void ReadResources()
        {
            // There is no try block here. A failure ends Excute and reaches ImportFile's catch, so
            // ReadNote, ReadPaint and ReadBookMark do not run.
            rVariant.Resources = new ReadResourceCore().ReadResource(rVariant.BookModel, rVariant.TempUserPackingDir);
        }

        public void ReadNote()
        { 
          
        }

        public void ReadPaint()
        { 
            
        }

        public void ReadBookMark()
        {
            var book_mark_file = Path.Combine(rVariant.TempUserPackingDatabaseDir, "book_mark.xml");
            if (!(new FileInfo(book_mark_file)).Exists)
                return;
            
        }
    }
}
