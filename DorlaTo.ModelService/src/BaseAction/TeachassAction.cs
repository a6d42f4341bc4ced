/*
 * Manages teaching-assistance book models (TeachAssModel) for the commodity framework. It keeps
 * them in the shared CommidityQueue list, writes their commidity_book row beside the base
 * commodity row, and links each one to a generated multimedia book copy. Import either moves plain
 * folders or decrypts pages, then stores the model in the database before adding it to memory.
 * Opening content type 470 checks the network and shows a loading dialog on the UI thread. It then
 * hands off to a thread-pool worker that registers school and user data with remote web services
 * and marshals back through the dialog to navigate or report failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.DataAccess;
using DorlaTo.Common;
using DorlaTo.Common.FileHelper;
using DorlaTo.Common.Global;
using DorlaTo.Common.SysDicHelper;
using DorlaTo.ModelService.CommidityCrypt;
using DorlaTo.BookPack.Do;
using DorlaTo.ModelService.CommidityQueueImp;
using DorlaTo.Common.Catelog;
using System.IO;
using DorlaTo.Common.Controls;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.ICore;
using System.Threading;

using System.Drawing;
using Microsoft.Practices.Unity;
using System.Windows.Forms;


namespace DorlaTo.ModelService.BaseAction
{
	public class TeachassAction : CommidityAction
	{
		private delegate void NavtoPageDelegate();
		/// <summary>
		/// Loading dialog created on the UI thread in OpenCommidity; the worker uses it as the
		/// Invoke target to get back onto that thread, so it must exist before VailUserInfo runs.
		/// </summary>
		private OpenBookDlg _loading;
		/// <summary>
		/// Appended as the last pipe-separated field of the string that SetUrl hashes into the
		/// token.
		/// </summary>
		private string keysx = "TOKEN_KEY_PLACEHOLDER";
		/// <summary>
		/// Set by the worker in VailUserInfo, then read and reset to false by NavtoPage on the UI
		/// thread; because it starts false, an open whose calls fail is reported as an error.
		/// </summary>
		private bool issucess = false;
		
		public override void DeleteFromQueue(BookModel model)
		{
			CommidityQueue.Instance.TeachAssModelList.Remove(model as TeachAssModel);
		}

		public override void DeleteFromDB(BookModel model)
		{
			// The base commodity row is removed first; the book row is then looked up by the same
			// commodity id and deleted only if one is found.
			base.DeleteFromDB(model);
			commidity_book cmbook = FindCommidityEx(model.commidity.id) as commidity_book;
			if (cmbook != null)
			{
				DaoFactory.CreateCommidityBookDao(RepositoryType.Remote).DeleteCommidityBook(cmbook);
			}
		}
		public override void DeleteReleativeCommidity(BookModel model)
		{
			TeachAssModel tmodel = model as TeachAssModel;
			MbookAction mbookAction = new MbookAction();
			// If the linked multimedia book isn't loaded yet, the queue is asked to build it; only
			// if one is then present is it deleted in full through MbookAction and the reference
			// cleared.
			if (tmodel.currentMultimediaBookModel == null)
			{
				CommidityQueue.Instance.BuildMultimediaBookModelList(tmodel);
			}
			if (tmodel.currentMultimediaBookModel != null)
			{
				mbookAction.DeleteAll(tmodel.currentMultimediaBookModel);
				tmodel.currentMultimediaBookModel = null;
			}
		}

		public override void DeleteReleativeMemory(BookModel model)
		{
			TeachAssModel tmodel = model as TeachAssModel;
			tmodel.currentMultimediaBookModel = null;
		}


		public override void ImportData(BookModel model)
		{
			CommidityQueue.Instance.TeachAssModelList.Add(model as TeachAssModel);
		}

		public override bool ShouldShow()
		{
			return true;
		}
		public override object FindCommidityEx(string id)
		{
			commidity_book cmbook;
			// Returns whatever TryGetCommidityBook placed in the out variable; its bool result is
			// ignored, so callers must check the returned object for null.
			DaoFactory.CreateCommidityBookDao(RepositoryType.Remote).TryGetCommidityBook(r => r.id == id, out cmbook);
			return cmbook;
		}

		public override bool CanOpenCommity(BookModel model)
		{
			return true;
		}
		public override void AddDB(BookModel model)
		{
			base.AddDB(model);
			TeachAssModel tmodel = model as TeachAssModel;
			var commidityBookDao = DaoFactory.CreateCommidityBookDao(RepositoryType.Remote);
			// The commidity_book row is deleted before it is added, and this runs after base.AddDB
			// has added the base commodity row.
			commidityBookDao.DeleteCommidityBook(tmodel.commidity_book);
			commidityBookDao.AddCommidityBook(tmodel.commidity_book);
		}
		public override void UpdateDB(BookModel model)
		{
			base.UpdateDB(model);
			TeachAssModel tmodel = model as TeachAssModel;
			DaoFactory.CreateCommidityBookDao(RepositoryType.Remote).UpdateCommidityBook(tmodel.commidity_book);
		}
		public override void SetRelationShip(BookModel model)
		{			
			TeachAssModel tmodel = model as TeachAssModel;
			// A link is created only when none is loaded and the queue can't build one. The new
			// multimedia book is saved through the action for its own com_type before this book's
			// relation_com_id is set to its id and saved with UpdateDB, so the stored reference
			// points at a row already written.
			if (tmodel.currentMultimediaBookModel == null)
			{
				CommidityQueue.Instance.BuildMultimediaBookModelList(tmodel);
				if (tmodel.currentMultimediaBookModel == null)
				{
					MultimediaBookModel mbookmodel = null;
					mbookmodel = CreatMultimediaBook(model);
					ActionFactory.CreateCommidityAction(mbookmodel.commidity.com_type).AddDB(mbookmodel);
					tmodel.commidity.relation_com_id = mbookmodel.commidity.id;
					UpdateDB(tmodel);
				}
			}
		}
		public override MultimediaBookModel CreatMultimediaBook(BookModel model)
		{
			TeachAssModel mbookold = model as TeachAssModel;
			commidity mbook; commidity_book mbookEx;
			CreatMultimediaBookCore(mbookold, out mbook, out mbookEx);
			MultimediaBookModel mbBook = new MultimediaBookModel() { commidity = mbook, commidity_book = mbookEx, Father = null };
			// The cover image is copied so the new multimedia book has its own file; the teaching
			// model then points at the new book in memory.
			FileHelper.CopyFile(mbookold.ConverFullFileName, mbBook.ConverFullFileName);
			mbookold.currentMultimediaBookModel = mbBook;
			return mbBook;
		}
		public void CreatMultimediaBookCore(TeachAssModel mbookold, out commidity mbook, out commidity_book mbookEx)
		{
			commidity commidityold = mbookold.commidity;
			commidity_book commidity_bookold = mbookold.commidity_book;
			mbook = new commidity();
			mbook.Copy(commidityold);
			mbookEx = new commidity_book();
			mbookEx.Copy(commidity_bookold);
			// Both new records share one fresh platform_id and an id built from user_platform_id
			// and that platform_id; relation_com_id points back to the source, while
			// SetRelationShip stores the reverse link.
			mbookEx.platform_id = mbook.platform_id = commidity.GenerateEncKey(null);
			mbookEx.id = mbook.id = commidity.MakeId(mbook.user_platform_id, mbook.platform_id);
			mbook.relation_com_id = commidityold.id;
			mbook.com_type = (long)commidityType.multimediaBook;
			mbook.shelf_type = (long)commidityShelfType.personal;
			mbook.SetDataSave2ShelfStatus((long)dataSave2ShelfStatus.notSave);
			mbook.com_type_name = SysDicHelper.GetMbookDicName();
			mbook.content_type_name = SysDicHelper.GetMbookDicName();
			// The "s" format gives sortable local time in the pattern yyyy-MM-ddTHH:mm:ss.
			mbook.book_in_time = DateTime.Now.ToString("s");
			mbook.modified_time = DateTime.Now.ToString("s");
			mbook.importer = GlobalVariant.Instance.User.account;
			mbook.modifier = GlobalVariant.Instance.User.account;
		}

		public override void SetCurrentCommidity(CurrentCommidity currentCommidity, BookModel model)
		{
			TeachAssModel tmodel = model as TeachAssModel;
			// Makes sure a multimedia book link exists before recording it; TeachMatlModel is
			// cleared so only this teaching-assistance model is current beside it.
			if (tmodel.currentMultimediaBookModel == null)
			{
				SetRelationShip(model);
			}
			currentCommidity.MultimediaBookModel = tmodel.currentMultimediaBookModel;
			currentCommidity.TeachAssModel = tmodel;
			currentCommidity.TeachMatlModel = null;
		}
		public override void OpenCommidity(BookModel model)
		{
			// Only content type 470 is opened here; any other content type returns without doing
			// anything.
			if (model.commidity.content_type == 470)
			{
				try
				{
					if (MyApp.NetworkContext.CurrentNetworkState != NetworkStatFlag.NetWorkConnect)
					{
						using (MessageBoxDlg ddd1 = new MessageBoxDlg())
						{
							ddd1.InitialData("打开失败!,请检查网络", "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxDlgIcon.Error);
							ddd1.ShowDialog();
						}
						return;
					}
					// The dialog is shown before the work is queued, because the worker marshals
					// back to the UI thread through it and closes it at the end.
					_loading = new OpenBookDlg("正在加载");
					_loading.StartPosition = FormStartPosition.CenterScreen;
					_loading.Show();
					
					ThreadPool.QueueUserWorkItem(VailUserInfo);
					
				}
				catch (Exception ex)
				{
					// A message naming the remote host resolution failure gets the network-error
					// prompt; any other exception gets the data-format prompt.
					if (ex.Message == "未能解析此远程名称: 'www.coursehost.example'")
					{
						using (MessageBoxDlg ddd1 = new MessageBoxDlg())
						{
							ddd1.InitialData("打开失败!,请检查网络", "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxDlgIcon.Error);
							ddd1.ShowDialog();
						}
					}
					else
					{
						using (MessageBoxDlg ddd1 = new MessageBoxDlg())
						{
							ddd1.InitialData("数据格式不正确!", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Information);
							ddd1.ShowDialog();
						}
					}
				}
			}
		}

		private void NavtoPage()
		{
			// Called from the worker thread, so it re-enters itself through _loading.Invoke, which
			// runs it synchronously on the dialog's UI thread before VailUserInfo goes on to close
			// the dialog.
			if (_loading.InvokeRequired)
			{
				var d = new NavtoPageDelegate(NavtoPage);
				_loading.Invoke(d);
			}
			else
			{
				if (issucess)
				{
					string moduleSXMove = "moduleSXMove";
					// On success, resolves the main view service from the Unity container and
					// triggers the "moduleSXMove" module, then resets issucess so the next open
					// starts from failure.
					MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>().PerformClick(moduleSXMove);
					issucess = false;
				}
				else
				{
					using (MessageBoxDlg ddd1 = new MessageBoxDlg())
					{
						ddd1.InitialData("打开失败！网络异常，请重试", "", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxDlgIcon.Error);
						ddd1.ShowDialog();
					}
				}
			}
		}
		private void VailUserInfo(object obj)
		{
			string message = "";
			// School registration must succeed before user data is sent; if it fails, issucess
			// stays false and NavtoPage shows the error dialog.
			bool flag = this.SXSchoolInfo(ref message);
			if (flag)
			{
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary.Add("uid", GlobalVariant.Instance.User.id);
				dictionary.Add("nickname", GlobalVariant.Instance.User.account);
				dictionary.Add("schoolid", GlobalVariant.Instance.User.org_id);
				dictionary.Add("grade", "1");
				dictionary.Add("class", "1");
				dictionary.Add("avatarid", "101");
				dictionary.Add("expirationtime", GlobalVariant.Instance.User.deadline_end_date.ToString("yyyyMMdd"));
				// utype is "2" when user_type equals 27 and "1" otherwise; expirationtime is the
				// account deadline as eight digits: year, month, day.
				dictionary.Add("utype", (GlobalVariant.Instance.User.user_type == 27L) ? "2" : "1");
				bool flag2 = false;
				// Any exception from the user-info call is swallowed and leaves flag2 false, so
				// the open is reported as failed instead of ending the worker thread.
				try
				{
					flag2 = this.SXUserInfo(dictionary, ref message);
				}
				catch (Exception)
				{
				}
				if (flag2)
				{
					issucess = true;
				}
			}
			try
			{
				NavtoPage();
				// Runs after NavtoPage has returned, since Invoke is synchronous; any exception
				// from navigation or closing is ignored.
				this._loading.Invoke(new MethodInvoker(delegate
				{
					if (this._loading != null)
					{
						this._loading.Close();
					}
				}));
			}
			catch (Exception)
			{
			}
		}
		private bool SXUserInfo(Dictionary<string, string> postvalue, ref string msg)
		{
			bool result = false;
			// Values are sent by position in this order, which differs from the dictionary's
			// insertion order; all eight keys must be present or the indexer throws
			// KeyNotFoundException, which the caller catches.
			string[] value = new string[]
			{
				postvalue["uid"],
				postvalue["utype"],
				postvalue["nickname"],
				postvalue["schoolid"],
				postvalue["grade"],
				postvalue["class"],
				postvalue["avatarid"],
				postvalue["expirationtime"]
			};
			string text = WebServiceHelper.InvokeWebService("http://www.coursehost.example/valtetro/nusoap/Sserver_UserInfo.php", "UserInfo", "CallUserInfo", value).ToString();
			string text2 = text;
			// Reply "1" gives true; "6" also gives true but sets msg; "2" to "5", "7", "8" and "9"
			// set msg and give false; any other reply leaves result false and msg unchanged.
			switch (text2)
			{
				case "1":
					result = true;
					break;
				case "2":
					msg = "uid不合法";
					result = false;
					break;
				case "3":
					msg = "数据表更新失败";
					result = false;
					break;
				case "4":
					msg = "nickname不合法";
					result = false;
					break;
				case "5":
					msg = "schoolid不合法";
					result = false;
					break;
				case "6":
					msg = "avatarid不合法";
					result = true;
					break;
				case "7":
					msg = "grade不合法";
					result = false;
					break;
				case "8":
					msg = "class不合法";
					result = false;
					break;
				case "9":
					msg = "未知情形";
					result = false;
					break;
			}
			return result;
		}
		//陕西打开教材后 传免费学校信息
		private bool SXSchoolInfo(ref string msg)
		{
			bool result = false;
			try
			{
				//1.1 代码定义
				#region 代码定义
				string[] value = new string[]
				{
					"1",
					GlobalVariant.Instance.User.org_id,
					GlobalVariant.Instance.User.org_name
				};
				#endregion
				//1.2 接口调用
				#region 接口调用
				string text = WebServiceHelper.InvokeWebService("http://www.coursehost.example/valtetro/nusoap/Sserver_SchoolInfo.php", " SchoolInfo", "CallSchoolInfo", value).ToString();
				#endregion


				string text2 = text;
				// Replies "1" and "6" give true, with "6" also setting msg; "2", "4" and "9" set
				// msg and give false; any other reply, or any exception from the call, returns
				// false.
				switch (text2)
				{
					case "1":
						result = true;
						break;
					case "2":
						msg = "学校名不合法";
						result = false;
						break;
					case "4":
						msg = "学校ID不合法";
						result = false;
						break;
					case "6":
						msg = "市县ID不合法";
						result = true;
						break;
					case "9":
						msg = "未知情形";
						result = false;
						break;
				}
			}
			catch (Exception ex)
			{

			}
			return result;
		}
		private string SetUrl(Form frm, BookModel model)
		{
			Rectangle desktopBounds = new Rectangle();
			desktopBounds = Screen.GetWorkingArea(frm);
			// The display field is the working-area size as width*height, for example 1920*1040.
			string arg = desktopBounds.Width + "*" + desktopBounds.Height;
			string arg2 = ConvertDateTimeInt(DateTime.Now).ToString();
			string coursecode = GetCoursecode(model);
			// The token is the lowercase MD5 hex of display, 16, course code, user id and time
			// joined by pipes and ending with keysx, e.g. hashing 1920*1040|16|C1|u1|1700000000|
			// followed by keysx.
			return string.Format("http://www.coursehost.example/valtetro/log.php?display={0}&sdk=16&coursecode={1}&uid={2}&time={3}&token={4}", new object[]
					{
						arg,
						coursecode,
						GlobalVariant.Instance.User.id,
						arg2,
						this.MD5Encrypt(string.Concat(new string[]
						{
							arg,
							"|16|",
							coursecode,
							"|",
							GlobalVariant.Instance.User.id,
							"|",
							arg2,
							"|",
							keysx
						}))
					});
		}
		private string GetCoursecode(BookModel model)
		{
			// Reads chapter.xml from the folder of the current chapter path, e.g. a\b\c.html gives
			// a\b\chapter.xml; the course code is the UID of the first catalog entry. A path with
			// no backslash makes Substring throw.
			string chapterPath = model.UserCurrentChapter.Substring(0, model.UserCurrentChapter.LastIndexOf("\\")) + "\\chapter.xml";
			return CatelogHelper.GetInstance().LoadBookCatelogEx(chapterPath)[0].UID;
		}
		//将dateTime对象转化为int(精确到秒)
		public static long ConvertDateTimeInt(System.DateTime time)
		{
			// The 1970 epoch is shifted to local time first, so the result counts seconds from the
			// local-time epoch; integer division by 10,000,000 ticks per second drops fractions,
			// e.g. 95,000,000 ticks after it gives 9.
			DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
			return (long)(time.Ticks - startTime.Ticks) / 10000000;
		}
		public string MD5Encrypt(string pToEncrypt)
		{
			var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			//注意编码UTF8、Unicode等的选择
			var result = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(pToEncrypt));
			StringBuilder strBuilder = new StringBuilder();
			for (var i = 0; i < result.Length; ++i)
			{
				// Each hash byte becomes two lowercase hex digits, so the 16-byte MD5 hash yields
				// a 32-character string.
				strBuilder.AppendFormat("{0:x2}", result[i]);
			}
			return strBuilder.ToString();
		}
		public static string EncodeBase64(byte[] bytes_1)
		{
			try
			{
				// A null array throws ArgumentNullException, which is caught and turned into an
				// empty string.
				return Convert.ToBase64String(bytes_1);
			}
			catch
			{
				return "";
			}
		}
		/// <summary>
		/// 新建教辅模型：书籍信息与新商品同id
		/// </summary>
		public override BookModel CreateInstance(string com_name)
		{
			TeachAssModel book = new TeachAssModel();
			book.commidity_book = new commidity_book();
			book.commidity = CreateCommidity(com_name, book);
			// The book record takes the id and platform_id produced by CreateCommidity, so both
			// records are keyed the same.
			book.commidity_book.id = book.commidity.id;
			book.commidity_book.platform_id = book.commidity.platform_id;
			book.commidity_book.title = com_name;
			return book;
		}

		public override void ImportFromPath(PubRVariant rVariant)
		{
			GetSvrCommidity(rVariant.BookModel);
			// For content types 904, 470 and 1100, the entity and file folders, cover and
			// chapter.xml are moved from the temp packing folder into the commodity resource
			// folder; every other type is decrypted instead.
			if (rVariant.BookModel.commidity.content_type == 904L || rVariant.BookModel.commidity.content_type == 470L || rVariant.BookModel.commidity.content_type == 1100L)
			{
				string resurceCommidityDir = rVariant.BookModel.GetResurceCommidityIDDir();

				string[] tempUserPackingDirEntityFile = new string[] { "entity", "file" };

				foreach (string fileName in tempUserPackingDirEntityFile)
				{
					string entitySourePath = rVariant.TempUserPackingDir + @"\" + fileName;
					string entityTargetePath = resurceCommidityDir + @"\" + fileName;
					// Folders absent from the package are skipped.
					if (Directory.Exists(entitySourePath))
						FileHelper.MovePath_copy_delete(entitySourePath, entityTargetePath);
				}
				FileHelper.MoveFile(Path.Combine(rVariant.TempUserPackingDir, "cover.png"), resurceCommidityDir + @"\cover.png");
				FileHelper.MoveFile(Path.Combine(rVariant.TempUserPackingDir, "database\\chapter.xml"), resurceCommidityDir + @"\chapter.xml");
			}
			else
			{
				CommidityDecrypt cd = new CommidityDecrypt();
				cd.DecryptBookPages(rVariant.BookModel, true, null, null);
			}
			// The model is stored in the database before it is added to the in-memory queue list.
			AddDB(rVariant.BookModel);
			ImportData(rVariant.BookModel);
		}
	}
}
