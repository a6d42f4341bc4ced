/*
 * Handles resource commodities held as ExcResourceModel. Each has a commidity row plus a
 * commidity_res_treasure row with the same id, and loaded models are kept in
 * CommidityQueue.ExcResourceModelList. Import either moves unpacked files into the resource folder
 * or decrypts them, then writes both rows and queues the model. Opening either loads a chapter.xml
 * catalog and triggers the reader module, or decrypts the entity and plays it in a player form or
 * opens it with the associated program.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.ICore.Dao;
using DorlaTo.ModelService.CommidityQueueImp;
using DorlaTo.DataAccess;
using DorlaTo.BookPack.Do;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.AudioVideoCtl;
using DorlaTo.Model;
using DorlaTo.ModelService.CommidityCrypt;
using DorlaTo.ModelService.ResAction;
using log4net;
using DorlaTo.Common.Global;
using DorlaTo.Common.Controls;
using System.IO;
using Microsoft.Practices.Unity;
using DorlaTo.Platform.ICore;
using DorlaTo.Common.Catelog;
using DorlaTo.Platform.Core.App;
using System.Linq.Expressions;
using HostView = DorlaTo.Platform.Core.MVVM.FrmViewBase;

namespace DorlaTo.ModelService.BaseAction
{
	public class ExcresourceAction : CommidityAction
	{
        private ILog _logger = LogManager.GetLogger("moduleHomework");

		public override void DeleteFromQueue( BookModel model )
		{
			CommidityQueue.Instance.ExcResourceModelList.Remove( model as ExcResourceModel );
		}

		public override void DeleteFromDB( BookModel model )
		{
			base.DeleteFromDB( model );
			// The treasure row is looked up by the commidity id because CreateInstance gives both
			// rows the same id.
			commidity_res_treasure en = FindCommidityEx(model.commidity.id) as commidity_res_treasure;
			if (en != null)
			{
				ICore.Dao.IExcResourceDao dao = DaoFactory.CreateExcResourceDao(RepositoryType.SQLITE);
				dao.DeleteExcResource(en);
			}
			ResourceAction act = new ResourceAction();
			act.CleanResource(model.commidity.id);
		}


		public override void ImportData( BookModel model )
		{
			ExcResourceModel excbook = model as ExcResourceModel;
			// Nothing here checks for an existing entry. ImportFromPath calls this after AddDB, so
			// the model is queued only once its rows are written.
			CommidityQueue.Instance.ExcResourceModelList.Add( excbook );
		}

		public override void DeleteReleativeCommidity( BookModel model )
		{
		}
		public override void DeleteReleativeMemory( BookModel model )
		{
		}


		public override bool ShouldShow()
		{
			return false;
		}

		static void CloseReaderView( string name )
		{
			HostBase oHost = MyApp.ServiceLocator.GetInstance<IUnityContainer>()
				.Resolve<IHost>(name) as HostBase;
			if (oHost != null)
			{
				HostView oView = oHost.View;
			}
		}

		public override void OpenCommidity( BookModel model )
		{
            ExcResourceModel excResModel = model as ExcResourceModel;
            // chapter.xml is looked for next to the current chapter file: for UserCurrentChapter
            // C:\res\a\p1.html the path is C:\res\a\chapter.xml. The value must contain a
            // backslash, because otherwise LastIndexOf returns -1 and Substring throws.
            string fullPath = excResModel.UserCurrentChapter.Substring(0, excResModel.UserCurrentChapter.LastIndexOf("\\")) + @"\chapter.xml";
            if (File.Exists(fullPath))
            {
                try
                {
                    DorlaTo.Common.Catelog.CatelogHelper oCatelogHelper = CatelogHelper.GetInstance();
                    oCatelogHelper.LoadBookCatelogEx(fullPath);
                    //打开阅读器
                    string readerName = "moduleWeiKeTang";
                    IMainViewService mainView = MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>();

                    CloseReaderView(readerName);
                    // The click target joins the module name and the commodity name with '&',
                    // giving moduleWeiKeTang&<com_name>.
                    mainView.PerformClick(readerName + '&' + model.commidity.com_name);
                }
                catch (Exception ex)
                {
                    // Errors from loading the catalog or triggering the reader are logged and
                    // shown in a modal error dialog, not passed on.
                    _logger.Error(ex);
                    using (MessageBoxDlg msgForm = new MessageBoxDlg())
                    {
                        msgForm.InitialData("数据格式不正确!", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Error);
                        msgForm.ShowDialog();
                    }
                }
            }
            else
            {
                //解密excresource资源
                CommidityDecrypt decrypt = new CommidityDecrypt();
                // Without a chapter.xml the entity is decrypted, and the extension of the returned
                // path decides how it is shown.
                string resPath = decrypt.DecryptExcresourceEntity(model);

                FileInfo fp = new FileInfo(resPath);
                // The extension is lowercased before matching, so Lesson.MP4 gives .mp4 and opens
                // in the video form. List entries keep the leading dot to match
                // FileInfo.Extension.
                if (SheShouOpensAudio.Contains(fp.Extension.ToLower()))
                {
                    FrmVlcAudioPlayer fp_audio = new FrmVlcAudioPlayer();
                    fp_audio.InitialData(resPath);
                    fp_audio.StartPosition = FormStartPosition.CenterParent;
                    fp_audio.ShowDialog();
                    return;
                }
                else if (SheShouOpensVideo.Contains(fp.Extension.ToLower()))
                {
                    FrmVlcVideoPlayer fp_audio = new FrmVlcVideoPlayer();
                    fp_audio.InitialData(resPath);
                    fp_audio.StartPosition = FormStartPosition.CenterParent;
                    fp_audio.ShowDialog();
                    return;
                }

                // Extensions in neither list go to Process.Start, which opens the file with the
                // program the system associates with it.
                System.Diagnostics.Process.Start(resPath);
            }
		}


		static string[] SheShouOpensAudio = new string[] { ".mp3",".wma",".wav",".m4a",".voc",".flac" };
		static string[] SheShouOpensVideo = new string[]{
                ".avi"
                ,".mkv"
                ,".wmv"
                ,".mp4"
                ,".f4v"
                ,".mpg"
                ,".mpeg"
                ,".asf"
                ,".webm"
                ,".mov"
                ,".flv"
                ,".rm"
                ,".rmvb"
                };

		public override object FindCommidityEx( string id )
		{
			commidity_res_treasure byid;
			ICore.Dao.IExcResourceDao dao = DaoFactory.CreateExcResourceDao(RepositoryType.SQLITE);
			// The out value is returned unchanged, and callers treat null as no matching treasure
			// row.
			dao.TryGetExcResource(r => r.id == id, out byid);
			return byid;
		}

		public override bool CanOpenCommity( BookModel model )
		{
			return !model.ReDownLoading;
		}

		public override void AddDB( BookModel model )
		{
			base.AddDB( model );
			ExcResourceModel excbook = model as ExcResourceModel;
			IExcResourceDao dao = DaoFactory.CreateExcResourceDao(RepositoryType.SQLITE);
			// The base call has already written the commidity row synchronously. Deleting the
			// treasure row before adding it lets a repeated import replace the earlier row instead
			// of adding a second one.
			dao.DeleteExcResource(excbook.commidity_res_treasure);
			dao.AddExcResourceBook(excbook.commidity_res_treasure);
		}


		public override void UpdateDB( BookModel model )
		{
			// base.UpdateDB writes the commidity row on a background task, while the treasure row
			// is updated here on the calling thread, so the two writes can finish in either order.
			base.UpdateDB( model );
			ExcResourceModel excbook = model as ExcResourceModel;
			IExcResourceDao dao = DaoFactory.CreateExcResourceDao(RepositoryType.SQLITE);
			dao.UpdateExcResource(excbook.commidity_res_treasure);
		}

		public override void SetCurrentCommidity( CurrentCommidity com, BookModel model )
		{
			ExcResourceModel book = model as ExcResourceModel;
			com.ExcResourceModel = book;
		}

		public override BookModel CreateInstance( string com_name )
		{
			ExcResourceModel book = new ExcResourceModel();
			book.commidity_res_treasure = new commidity_res_treasure();
			// book.commidity is still unset when passed, so CreateCommidity's copy step has no
			// existing record of the model to copy from.
			book.commidity = base.CreateCommidity( com_name, book );
			// Copying id and platform_id ties the treasure row to the commidity row, and
			// FindCommidityEx and DeleteFromDB look it up by that id.
			book.commidity_res_treasure.id = book.commidity.id;
			book.commidity_res_treasure.platform_id = book.commidity.platform_id;
            book.commidity.SetDataSave2ShelfStatus(256L);
			return book;
		}

		public override void ExportData( BookModel model, string fileName, object readProgress )
		{
			throw new NotImplementedException("没有实现该方法！");
		}

		public override void ImportFromPath( PubRVariant rVariant )
		{
			GetSvrCommidity( rVariant.BookModel );
			//老师端带回的作业习题直接简单拷贝
			if (rVariant.BookModel.commidity.content_type == 805 || rVariant.BookModel.commidity.content_type == 806 || rVariant.BookModel.commidity.content_type == 198)
			{
				// Files go into the folder from GetResurceCommidityIDDir: the thumbs folder is
				// moved whole, and cover.png and database\chapter.xml go to its top level.
				string sdir = rVariant.BookModel.GetResurceCommidityIDDir();

				foreach (string subname in new string[] { "thumbs" })
				{
					string dir = rVariant.TempUserPackingDir + "\\" + subname;
					string tdir = sdir + "\\" + subname;
					if (Directory.Exists(dir))
						DorlaTo.Common.FileHelper.FileHelper.MovePath_copy_delete(dir, tdir);
				}
				DorlaTo.Common.FileHelper.FileHelper.MoveFile(System.IO.Path.Combine(rVariant.TempUserPackingDir, "cover.png"), sdir + "\\" + "cover.png");
				DorlaTo.Common.FileHelper.FileHelper.MoveFile(System.IO.Path.Combine(rVariant.TempUserPackingDir, "database\\chapter.xml"), sdir + "\\" + "chapter.xml");
			}
            else {
                CommidityDecrypt decrypt = new CommidityDecrypt();
                decrypt.DecryptExcresourceEntity(rVariant.BookModel,true);
            }
			// AddDB runs before ImportData so both rows exist before the model is queued. This
			// override replaces the base version, which only called AddDB.
			AddDB( rVariant.BookModel );
			ImportData( rVariant.BookModel );
		}
	}
}
