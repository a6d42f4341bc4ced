/*
 * Declares what callers can do with local commodities: read the current selection and the per-type
 * lists, look up, open, update, delete, import, export and create commodities, check whether they
 * can be opened or shown, and subscribe to the add, delete, open and update events. Import methods
 * take an untyped progress object, and ImportFromFile takes an untyped commodity object that it
 * may use in place of the package's own data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DorlaTo.Common.Crypto;
using DorlaTo.ModelService.ServiceEventArgs;
using DorlaTo.Model.TeachModel;


namespace DorlaTo.ModelService.Service
{
    public interface ICommityService
    {
        DorlaTo.Model.CommidityModel.CurrentCommidity CurrentCommidity { get; set; } //设置当前操作的对象属性
        List<DorlaTo.Model.CommidityModel.BookModel> BookModelList { get; } //我购买的电子教材
        List<DorlaTo.Model.CommidityModel.TeachMatlModel> TeachMatlModelList { get; } //同步的教材对象 可以打开
        List<DorlaTo.Model.CommidityModel.MultimediaBookModel> MbookModelList { get; } //电子白板
        List<DorlaTo.Model.CommidityModel.ExcResourceModel> ExcResourceModelList { get; } //拓展资源
        List<DorlaTo.Model.CommidityModel.TeachAssModel> TeachAssModelList { get; } //教学辅助
        List<ProjectModel> ProjectModelList { get; }
        /// <summary>
        /// Tells whether the multimedia book with this id needs saving.
        /// </summary>
        bool IsNeedSaveMultimediaBook(string commityId);
        /// <summary>
        /// Marks the commodity with this id as saved to the shelf and notifies listeners.
        /// </summary>
        bool SetSave2ShelfSignAndNotify(string commityId);
        bool CancelSaveCommidityBook(string commityId);
        DorlaTo.Model.CommidityModel.BookModel FindCommityByid(string id);
        bool DeletCommity(DorlaTo.Model.CommidityModel.BookModel model);
        void DeletCommityFalse(DorlaTo.Model.CommidityModel.TeachMatlModel model);
        void OpenCommity(DorlaTo.Model.CommidityModel.BookModel model);
        void DeletCommityFromRecentRead(DorlaTo.Model.CommidityModel.BookModel model);
        void UpdateCommity(DorlaTo.Model.CommidityModel.BookModel model);
        bool Save(DorlaTo.Model.CommidityModel.BookModel model, String converFullFileName, String entityFileName,String destFileName,object saveProgress);
        
        /// <summary>
        /// 导入加密过的商品文件
        /// 现在加密过的商品文件从版本 4.0.0.1392开始，升级之前的是不用解密数据直接就入库的。
        /// </summary>
        /// <param name="epubFileName"></param>
        /// <returns></returns>
        bool ImportFile(String epubFileName, object readProgress);//导入商品数据

        /// <summary>
        /// 导出书籍
        /// </summary>
        /// <param name="model"></param>
        /// <param name="fileName"></param>
        /// <param name="readProgress"></param>
        void ExportData(DorlaTo.Model.CommidityModel.BookModel model, string fileName, object readProgress);
        /// <summary>
        /// 仅用于导入01010101.txt
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="readProgress"></param>
        /// <param name="commidity"></param>
        /// <returns></returns>
        DorlaTo.Model.CommidityModel.BookModel ImportFromFile(string fileName, object readProgress, object commidity);//导入商品数据
        DorlaTo.Model.CommidityModel.MultimediaBookModel CreatNewMultimediaBook(DorlaTo.Model.CommidityModel.TeachMatlModel tmodel);//创建一个属于教材的多媒体教材
        DorlaTo.Model.CommidityModel.ExcResourceModel CreatNewExcResource();//创建一个新的教学资源，
        bool CanOpenCommity(DorlaTo.Model.CommidityModel.BookModel model);
        /// <summary>
        /// Reads the signature from the given package and clears the local commodity that matches
        /// it, returning the signature that was read.
        /// </summary>
        SignInfo ClearCommidityAccordEntityFile(string epubFileName);
        event EventHandler<CommityEventArgs> AddCommityHandler;
        event EventHandler<CommityEventArgs> DeletedCommityHandler;
        event EventHandler<CommityEventArgs> OpenCommityHandler;
        event EventHandler<CommityEventArgs> UpdateCommityHandler;    
        /// <summary>
        /// Looks for a complete local book file for the platform id and returns its path, or null
        /// if none is found.
        /// </summary>
        string HasLocalBook(string  platformid);
        /// <summary>
        /// Declared on the interface so callers can release the service without casting to
        /// IDisposable.
        /// </summary>
        void  Dispose();
        bool ShouldShow(DorlaTo.Model.CommidityModel.BookModel model);
        /// <summary>
        /// Tells whether the current work has been changed; callers can set it as well as read it.
        /// </summary>
        bool Altered { get; set; }
        /// <summary>
        /// Chooses between two readers for the current material or teaching aid.
        /// </summary>
        bool UseWhichReader();
    }
}
