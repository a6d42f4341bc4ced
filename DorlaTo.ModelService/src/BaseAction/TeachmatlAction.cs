/*
 * Handles textbooks: their models live in the shared CommidityQueue textbook list, and their
 * commidity_book rows go through a DAO from the application facade, on top of the base class's
 * storage. An import first decrypts the pages, then writes the database rows, then replaces the
 * textbook's entry in the queue and links its multimedia book. That multimedia book is found in
 * the queue when one exists. Otherwise SetRelationShip creates it as a copy with a fresh id, saves
 * it through the action for its own type, and records its id on the textbook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.DataAccess;
using DorlaTo.Common;
using DorlaTo.Common.Global;
using DorlaTo.Common.FileHelper;
using DorlaTo.Common.SysDicHelper;
using DorlaTo.ModelService.CommidityCrypt;
using DorlaTo.ModelService.CommidityQueueImp;
using DorlaTo.Common.Catelog;
using DorlaTo.BookPack.Do;
using DorlaTo.ICore.Dao;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using System.Windows.Forms;

namespace DorlaTo.ModelService.BaseAction
{
	/// <summary>
	/// Service actions for textbooks; unlike teaching aids their multimedia books keep Father set
	/// to the textbook.
	/// </summary>
	public class TeachmatlAction : CommidityAction
	{
		private ICommidityBookDao CommidityBookDao
		{
			get
			{
				// A new DAO is created on every access.
				return MyApp.Facade.DaoLayer().CreateCommidityBookDao();
			}
		}

		public override void DeleteFromQueue(BookModel model)
		{
			TeachMatlModel tmodel = model as TeachMatlModel;
			CommidityQueue.Instance.TeachMatlModelList.Remove(tmodel);
		}

		public override void DeleteFromDB(BookModel model)
		{
			base.DeleteFromDB(model);
			// The base rows are removed first, then the book row is looked up by the commidity id;
			// when no row is found, nothing more is deleted.
			commidity_book cmbook = FindCommidityEx(model.commidity.id) as commidity_book;
			if (cmbook != null)
			{
				CommidityBookDao.DeleteCommidityBook(cmbook);
			}
		}

		public override void DeleteReleativeCommidity(BookModel model)
		{
			TeachMatlModel tmodel = model as TeachMatlModel;
			MbookAction mbookAction = new MbookAction();
			// The queue is searched only when no multimedia book is cached; if the search finds
			// none either, nothing is deleted.
			if (tmodel.currentMultimediaBookModel == null)
			{
				CommidityQueue.Instance.BuildMultimediaBookModelList(tmodel);
			}
			if (tmodel.currentMultimediaBookModel != null)
			{
				// Unlike the teaching aid version, currentMultimediaBookModel is left set after
				// DeleteAll.
				mbookAction.DeleteAll(tmodel.currentMultimediaBookModel);
			}
		}
		/// <summary>
		/// Left empty on purpose, so the cached multimedia book link survives.
		/// </summary>
		public override void DeleteReleativeMemory(BookModel model)
		{
		}

		public override void ImportData(BookModel model)
		{
			TeachMatlModel tmodel = model as TeachMatlModel;
			// Copies matches to a list first, since removing while enumerating the live list would
			// throw; this keeps one entry per id.
			foreach (TeachMatlModel item in CommidityQueue.Instance.TeachMatlModelList.Where(r => r.commidity.id == tmodel.commidity.id).ToList())
			{
				CommidityQueue.Instance.TeachMatlModelList.Remove(item);
			}
			CommidityQueue.Instance.TeachMatlModelList.Add(tmodel);
			// Runs after the Add so the queue already holds this textbook; it may fill in
			// currentMultimediaBookModel from the queue.
			CommidityQueue.Instance.BuildMultimediaBookModelList(tmodel);
		}

		public override bool ShouldShow()
		{
			//暂且不控制重新下载课本不能看到
			return true;
		}
		public override object FindCommidityEx(string id)
		{
			commidity_book cmbook;
			CommidityBookDao.TryGetCommidityBook(r => r.id == id, out cmbook);
			// Returns whatever TryGetCommidityBook put in cmbook; DeleteFromDB treats null as no
			// row.
			return cmbook;
		}

		public override bool CanOpenCommity(BookModel model)
		{
			// A textbook being downloaded again cannot be opened until the download ends.
			return !(model as TeachMatlModel).ReDownLoading;
		}
		public override void AddDB(BookModel model)
		{
			base.AddDB(model);
			TeachMatlModel tmodel = model as TeachMatlModel;
			var commidityBookDao = CommidityBookDao;
			// Delete-then-add makes a repeat import replace the row rather than duplicate it.
			commidityBookDao.DeleteCommidityBook(tmodel.commidity_book);
			commidityBookDao.AddCommidityBook(tmodel.commidity_book);
		}
		public override void UpdateDB(BookModel model)
		{
			base.UpdateDB(model);
			TeachMatlModel tmodel = model as TeachMatlModel;
			CommidityBookDao.UpdateCommidityBook(tmodel.commidity_book);
		}
		public override void SetRelationShip(BookModel model)
		{			
			TeachMatlModel tmodel = model as TeachMatlModel;
			if (tmodel.currentMultimediaBookModel == null)
			{
				CommidityQueue.Instance.BuildMultimediaBookModelList(tmodel);
				if (tmodel.currentMultimediaBookModel == null)
				{
					MultimediaBookModel mbookmodel = null;
					mbookmodel = CreatMultimediaBook(model);
					// The new book is saved before relation_com_id is set and the textbook is
					// updated, so the stored link always refers to a book already added.
					ActionFactory.CreateCommidityAction(mbookmodel.commidity.com_type).AddDB(mbookmodel);
					tmodel.commidity.relation_com_id = mbookmodel.commidity.id;
					UpdateDB(tmodel);
				}
			}
		}
		public override MultimediaBookModel CreatMultimediaBook(BookModel model)
		{
			TeachMatlModel mbookold = model as TeachMatlModel;
			commidity mbook; commidity_book mbookEx;
			CreatMultimediaBookCore(mbookold, out mbook, out mbookEx);
			// Father ties the multimedia book back to this textbook in memory. The textbook's
			// cover file is copied to the new book's cover path.
			MultimediaBookModel mbBook = new MultimediaBookModel() { commidity = mbook, commidity_book = mbookEx, Father = mbookold };
			FileHelper.CopyFile(mbookold.ConverFullFileName, mbBook.ConverFullFileName);
			mbookold.currentMultimediaBookModel = mbBook;
			return mbBook;
		}
		public void CreatMultimediaBookCore(TeachMatlModel mbookold, out commidity mbook, out commidity_book mbookEx)
		{
			commidity commidityold = mbookold.commidity;
			commidity_book commidity_bookold = mbookold.commidity_book;
			mbook = new commidity();
			mbook.Copy(commidityold);
			mbookEx = new commidity_book();
			mbookEx.Copy(commidity_bookold);
			// A fresh key replaces platform_id. The new commidity and its book row then share one
			// id made from user_platform_id and that key, so the copy never takes the textbook's
			// id.
			mbookEx.platform_id = mbook.platform_id = commidity.GenerateEncKey(null);
			mbookEx.id = mbook.id = commidity.MakeId(mbook.user_platform_id, mbook.platform_id);
			// relation_com_id points the copy back at the textbook, while SetRelationShip makes
			// the textbook point at the copy.
			mbook.relation_com_id = commidityold.id;
			mbook.com_type = (long)commidityType.multimediaBook;
			mbook.shelf_type = (long)commidityShelfType.personal;
			mbook.SetDataSave2ShelfStatus((long)dataSave2ShelfStatus.notSave);
			mbook.com_type_name = SysDicHelper.GetMbookDicName();
			mbook.content_type_name = SysDicHelper.GetMbookDicName();
			mbook.book_in_time = DateTime.Now.ToString("s");
			mbook.modified_time = DateTime.Now.ToString("s");
			mbook.importer = GlobalVariant.Instance.User.account;
			mbook.modifier = GlobalVariant.Instance.User.account;
			// The only difference from the teaching aid version: the copy is named after the
			// textbook with the multimedia book suffix.
			mbook.com_name = GetNewName(mbookold);
		}

		private string GetNewName(TeachMatlModel mbookold)
		{
			// For example, a textbook named 语文 gives a multimedia book named 语文多媒体书.
			return mbookold.commidity.com_name + "多媒体书";
		}

		public override void SetCurrentCommidity(CurrentCommidity currentCommidity, BookModel model)
		{
			TeachMatlModel tmodel = model as TeachMatlModel;
			// Unlike teaching aids, no multimedia book is created here, so this may be null.
			currentCommidity.MultimediaBookModel = tmodel.currentMultimediaBookModel;
			currentCommidity.TeachMatlModel = tmodel;
			currentCommidity.TeachAssModel = null;
		}

		/// <summary>
		/// 新建教材模型：书籍信息与新商品同id
		/// </summary>
		public override BookModel CreateInstance(string com_name)
		{
			TeachMatlModel book = new TeachMatlModel();
			book.commidity_book = new commidity_book();
			// The commidity must exist before the book row copies its id and platform_id, so that
			// both records share them.
			book.commidity = CreateCommidity(com_name, book);
			book.commidity_book.id = book.commidity.id;
			book.commidity_book.platform_id = book.commidity.platform_id;
			book.commidity_book.title = com_name;
			return book;
		}

		public override void ImportFromPath(PubRVariant rVariant)
		{//获取课件后获取数据

			// Unlike teaching aids, every textbook content type has its pages decrypted in place.
			// AddDB then stores the rows before ImportData puts the model in the queue.
			GetSvrCommidity(rVariant.BookModel);
			CommidityDecrypt cd = new CommidityDecrypt();
			cd.DecryptBookPages(rVariant.BookModel, true, null, null);
			AddDB(rVariant.BookModel);
			ImportData(rVariant.BookModel);
		}
	}
}
