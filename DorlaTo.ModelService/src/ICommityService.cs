/*
 * Defines the contract for a service that holds loaded commodity models in typed cache lists and
 * tracks the current commodity and a modified flag. It also runs open, delete, update, save,
 * import and export operations on book models. Add, delete, open and update are announced through
 * events carrying CommityEventArgs. Callers reach the teaching bus through SetTeachProjectAction.
 */
using System;
using System.Collections.Generic;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.TeachModel;
using DorlaTo.ModelService.ServiceEventArgs;
using DorlaTo.ICore.Bus;

namespace DorlaTo.ModelService
{
	public interface ICommityService : IDisposable
	{
		#region 缓存相关
		/// <summary>
		/// BookModelList is typed to the base BookModel, while each other cache list holds one
		/// model subclass.
		/// </summary>
		CurrentCommidity CurrentCommidity { get; set; }
		List<BookModel> BookModelList { get; }
		List<TeachAssModel> TeachAssModelList { get; }
		List<TeachMatlModel> TeachMatlModelList { get; }
		List<MultimediaBookModel> MbookModelList { get; }
		List<ExcResourceModel> ExcResourceModelList { get; }
		List<ProjectModel> ProjectModelList { get; }
		#endregion
		/// <summary>
		/// 是否已修改
		/// </summary>
		bool Altered { get; set; }
		bool IsNeedSaveMultimediaBook(string commityId);
		/// <summary>
		/// 设置教材SAVE2SHELF_STATUS为存
		/// </summary>
		/// <param name="commityId"></param>
		bool SetSave2ShelfSignAndNotify(string commityId);
		bool CancelSaveCommidityBook(string commityId);
		/// <summary>
		/// 删除一本书
		/// </summary>
		/// <param name="model"></param>
		bool DeletCommity(BookModel model);
		void DeletCommityFalse(TeachMatlModel model);
		bool UseWhichReader();
		/// <summary>
		/// 打开一本教材或多媒体书
		/// </summary>
		/// <param name="model"></param>
		void OpenCommity(BookModel model);
		BookModel FindCommityByid(string id);
		void DeletCommityFromRecentRead(BookModel model);
		void UpdateCommity(BookModel model);
		bool ShouldShow(BookModel model);
		bool CanOpenCommity(BookModel model);

		event EventHandler<CommityEventArgs> AddCommityHandler;
		event EventHandler<CommityEventArgs> DeletedCommityHandler;
		event EventHandler<CommityEventArgs> OpenCommityHandler;
		event EventHandler<CommityEventArgs> UpdateCommityHandler;

		/// <summary>
		/// Progress reporters are passed as object, so each implementation decides what it accepts;
		/// Save and ImportFile report success as bool.
		/// </summary>
		bool Save(BookModel model, string converFullFileName, string entityFileName, string destFileName, object saveProgress);
		bool ImportFile(string epubFileName, object readProgress);
		/// <summary>
		/// 创建一个关联该教材模型的多媒体书模型
		/// </summary>
		/// <param name="tmodel"></param>
		/// <returns></returns>
		MultimediaBookModel CreatNewMultimediaBook(TeachMatlModel tmodel);
		/// <summary>
		/// 设置一个添加到用户的通用资源的模型
		/// </summary>
		/// <returns></returns>
		ExcResourceModel CreatNewExcResource();
		/// <summary>
		/// 多媒体书打包到文件
		/// </summary>
		/// <param name="model"></param>
		/// <param name="fileName"></param>
		void ExportData(BookModel model, string fileName, object readProgress);
		/// <summary>
		/// Unlike ImportFile, this returns the imported model and takes an extra commidity argument
		/// typed as object.
		/// </summary>
		BookModel ImportFromFile(string fileName, object readProgress, object commidity);
		string HasLocalBook(string platformid);
		void SetTeachProjectAction(ITeachBus teachBus);
	}
}
