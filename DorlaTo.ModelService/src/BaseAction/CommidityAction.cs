/*
 * Defines the shared lifecycle of a stored commodity and its BookModel. Deletion removes files,
 * then the database row, then related data, then the queue entry. Import goes through
 * ImportFromPath into AddDB. Subclasses supply queue handling, lookups and opening, and may
 * override the database steps. CreateCommidity builds a new record for a new model, ImportDbData
 * replays a serialized set of rows, and CryptDir re-encrypts a folder's files in place.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using DorlaTo.Model;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.BookPack.Do;
using DorlaTo.DataAccess;
using DorlaTo.Common.Global;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using log4net;

namespace DorlaTo.ModelService.BaseAction
{
	public abstract class CommidityAction
	{
		/// <summary>
		/// Runs the same steps in the same order as Delete, except the third step calls
		/// DeleteReleativeCommidity instead of DeleteReleativeMemory.
		/// </summary>
		public virtual void DeleteAll( BookModel model )
		{
			DeleteEntity ( model );
			DeleteFromDB( model );
			DeleteReleativeCommidity( model );
			DeleteFromQueue( model );
		}

		/// <summary>
		/// 删除书籍，不删除相关的书籍
		/// </summary>
		/// <param name="model"></param>
		public virtual void Delete( BookModel model )
		{
			DeleteEntity ( model );
			DeleteFromDB( model );
			DeleteReleativeMemory( model );
			DeleteFromQueue( model );
		}

		/// <summary>
		/// Keeps the files and the row and only flags the model as UnExist. The write goes through
		/// UpdateDB, so it may not be stored yet when this returns.
		/// </summary>
		public virtual void DeleteFalse( BookModel model )
		{
			model.BookState = BookState.UnExist;
			UpdateDB( model );
		}

		public virtual void CreateOrClearPath( BookModel model )
		{
			DorlaTo.Common.FileHelper.FileHelper.ClearOrCreatePath( model.GetResurceCommidityIDDir() );
		}

		public virtual void DeleteEntity( BookModel model )
		{
			// The epub sits at UserDir\SignString\<platform_id>.epub, so SignString and
			// commidity.platform_id must be set before deletion.
			string epubFile = Path.Combine(DorlaTo.Common.Global.GlobalVariant.Instance.UserDir, model.SignString, model.commidity.platform_id + ".epub" );
			DorlaTo.Common.FileHelper.FileHelper.DeleteFile( epubFile );
			DorlaTo.Common.FileHelper.FileHelper.DeletePath( model.GetResurceCommidityIDDir() );
		}

		public abstract void DeleteFromQueue( BookModel model );

		public virtual void DeleteFromDB( BookModel model )
		{
			MyApp.Facade.DaoLayer().CreateCommidityDao().DeleteCommidity(model.commidity);
		}

		public abstract void DeleteReleativeCommidity( BookModel model );
		public abstract void DeleteReleativeMemory( BookModel model );

		public virtual void ExportData( BookModel model, string fileName, object readProgress )
		{
			throw new NotImplementedException("没有实现该方法！");
		}

		public virtual void ImportFromPath( PubRVariant rVariant )
		{
			AddDB( rVariant.BookModel );
		}

		public abstract void ImportData( BookModel model );

		public abstract bool ShouldShow();

		public virtual void OpenCommidity( BookModel model )
		{
		}

		public virtual void AddDB( BookModel model )
		{
			var dao = DaoFactory.CreateCommidityDao(RepositoryType.SQLITE);
			dao.AddOrUpdateCommidity( model.commidity );
		}

		/// <summary>
		/// The write runs on a thread-pool task that is never awaited, so this returns at once and
		/// any DAO exception never reaches the caller. Overrides that call base and then write
		/// other tables run those writes alongside this one.
		/// </summary>
		public virtual void UpdateDB( BookModel model )
		{
			Task.Factory.StartNew( () =>
			{
				var dao = DaoFactory.CreateCommidityDao(RepositoryType.SQLITE);
				dao.UpdateCommidity( model.commidity );
			});
		}

		public virtual void UpdateLastReadTime( BookModel model )
		{
			// The "s" format gives a sortable local timestamp of the form yyyy-MM-ddTHH:mm:ss with
			// no zone offset, the same form CreateCommidity writes.
			model.commidity.last_read_time = DateTime.Now.ToString( "s" );
			UpdateDB( model );
		}

		public abstract object FindCommidityEx( string comId );

		public abstract bool CanOpenCommity( BookModel model );

		public abstract void SetCurrentCommidity( CurrentCommidity com, BookModel model );

		public abstract BookModel CreateInstance( string com_name );

		public virtual MultimediaBookModel CreatMultimediaBook( BookModel model )
		{
			return null;
		}

		public virtual void SetRelationShip( BookModel model )
		{
		}

		public virtual commidity CreateCommidity( string com_name, BookModel model )
		{
			commidity com = new commidity();

			com.EmptyObj();

			// Any exception from Copy is swallowed, so a model without a usable commidity still
			// yields a record holding what EmptyObj set. The assignments below overwrite the
			// identity, ownership, type and timestamp fields in either case.
			try
			{
				com.Copy( model.commidity );
			}
			catch
			{
			}
			// A new platform_id is generated even when fields were copied, so the result is a
			// separate record, not an update of the model's record.
			com.platform_id = commidity.GenerateEncKey( null );
			com.user_platform_id = GlobalVariant.Instance.User.id;
			com.MakePid();
			com.com_name = com_name;
			com.com_type = model.com_type;
			com.com_type_name = DorlaTo.Common.SysDicHelper.SysDicHelper.MapId2Name( ( int )model.com_type );
			com.price = 0;
			com.book_in_time = DateTime.Now.ToString( "s" );
			com.modified_time = DateTime.Now.ToString( "s" );
			com.importer = GlobalVariant.Instance.User.account;
			com.modifier = GlobalVariant.Instance.User.account;
			com.sys_version = "3.0.0.0";
			com.download_time = DateTime.Now.ToString( "s" );
			com.download_times = 0;
			com.recommend = 0;
			com.data_status = 0;
			return com;
		}

		/// <summary>
		/// Every row is written with an AddOrUpdate call, so importing the same data again
		/// overwrites rather than duplicates. The calls are separate, so an exception part way
		/// through leaves the earlier rows stored. Every list must be non-null because ForEach is
		/// called on each.
		/// </summary>
		public void ImportDbData( DbDatasSerializer dbdata )
		{
			var commidityDao = DaoFactory.CreateCommidityDao(RepositoryType.SQLITE);
			var cbDao = DaoFactory.CreateCommidityBookDao(RepositoryType.SQLITE);
			var tpDao = DaoFactory.CreateTeachProjectDao(RepositoryType.SQLITE);
			var ResourceDao = DaoFactory.CreateResourceDao(RepositoryType.SQLITE);
			var TeachFlownodeDao = DaoFactory.CreateTeachFlownodeDao(RepositoryType.SQLITE);
			var TeachPageDao = DaoFactory.CreateTeachPageDao(RepositoryType.SQLITE);
			var TeachObjectDao = DaoFactory.CreateTeachObjectDao(RepositoryType.SQLITE);
			var FillDao = DaoFactory.CreateFillDao(RepositoryType.SQLITE);

			commidityDao.AddOrUpdateCommidity( dbdata.commidity );
			tpDao.AddOrUpdateProject( dbdata.teach_project );
			dbdata.teach_flow_nodelist.ForEach( item => TeachFlownodeDao.AddOrUpdateFlownode( item ) );
			dbdata.teach_pagelist.ForEach( item => TeachPageDao.AddOrUpdatePage( item ) );
			dbdata.filllist.ForEach( item => FillDao.AddOrUpdateFill( item ) );
			dbdata.resourcelist.ForEach( item => ResourceDao.AddOrUpdateResource( item ) );
			dbdata.teach_object_propertylist.ForEach( item => TeachObjectDao.AddOrUpdateObject( item ) );
		}

		public void GetSvrCommidity( BookModel modelImport )
		{
		}

		public void CryptDir( string dir )
		{
			if (!System.IO.Directory.Exists(dir)) return;
			var t = Environment.TickCount;
			foreach (string file in Directory.GetFiles( dir ))
			{
				// Each file is renamed to <name>_tmp so Encrypt can write its output under the
				// original name, and the plain copy is deleted afterwards. If Encrypt throws, the
				// _tmp file stays and the loop stops. Only files directly in dir are processed.
				File.Move(file, file+ "_tmp");
				DorlaTo.Common.Crypto.CryptoService encrypt = new DorlaTo.Common.Crypto.CryptoService();
				var s = new DorlaTo.Common.Crypto.SignInfo();
				s.OrgPlatformID = GlobalVariant.Instance.User.org_id;
				s.OrgName = GlobalVariant.Instance.User.org_name;
				s.ResName = file;
				s.ResPlatformID = Guid.NewGuid().ToString();
				s.ResVersion = "0";
				s.CryptoVersion = DorlaTo.Common.ICore.CryptoVersion.Version30;
				s.UserAccount = GlobalVariant.Instance.User.account;
				s.UserPlatformID = GlobalVariant.Instance.User.id;
				s.Tag = "http://valtetro.com/";
				s.ResMainTyp = "tmpSwf";
				encrypt.Encrypt(file + "_tmp", file, s);
				File.Delete(file + "_tmp");
			}
			Platform.Util.TimeStatistic.DumpTimeSpan(t, 1, "加密书页");
		}
	}
}
