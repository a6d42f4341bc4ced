/*
 * Resolves a root folder for commodity temp files from the comidityTempPath app setting. It
 * replaces the $(SystemDir) and $(StartupPath) placeholders, makes the path absolute and creates
 * the folder. The two constructors differ only in where the startup path comes from. The getters
 * build and create <root>\<platform_id>\pages and <root>\<platform_id>\entity for each commodity.
 */
using System;
using DorlaTo.Common.CharHelper;
using System.IO;
using DorlaTo.Model.CommidityModel;

namespace DorlaTo.ModelService.CommidityCrypt
{
	public class DirectoryService
	{
		private string comidityTempPathRoot;
		public DirectoryService()
		{
			comidityTempPathRoot = ConfigAppSettingsHelper.GetStringValue("comidityTempPath", "");
			//变量System作替换
			string env = Environment.GetFolderPath(Environment.SpecialFolder.System);
			// GetDirectoryName takes the parent of the system folder, so C:\Windows\System32 gives
			// C:\Windows.
			string rootDir = string.IsNullOrEmpty(env) ? env : Path.GetDirectoryName(env);
			comidityTempPathRoot = comidityTempPathRoot.Replace("$(SystemDir)", rootDir);
			//变量StartupPath作替换
			env = System.Windows.Forms.Application.StartupPath;
			// The root is the text before the first backslash, so D:\App\bin gives D: and
			// $(StartupPath)\temp becomes D:\temp. A path with no backslash, or one starting with
			// a backslash, leaves the placeholder as written.
			int i = env.IndexOf('\\');
			if (i > 0)
			{
				rootDir = env.Substring(0, i);                      //取到根目录
				comidityTempPathRoot = comidityTempPathRoot.Replace("$(StartupPath)", rootDir);
			}
			//规整路径格式
			DirectoryInfo tmpdi = new DirectoryInfo(comidityTempPathRoot.Length == 0 ? "." : comidityTempPathRoot);
			comidityTempPathRoot = tmpdi.FullName;
			//创建目录
			DorlaTo.Common.FileHelper.FileHelper.CreateDirectoy( comidityTempPathRoot );
		}

		public DirectoryService( string apppath )
		{
			comidityTempPathRoot = ConfigAppSettingsHelper.GetStringValue("comidityTempPath", "");
			//变量System作替换
			string env = Environment.GetFolderPath(Environment.SpecialFolder.System);
			string rootDir = string.IsNullOrEmpty(env) ? env : Path.GetDirectoryName(env);
			comidityTempPathRoot = comidityTempPathRoot.Replace("$(SystemDir)", rootDir);
			//变量StartupPath作替换
			env = apppath;
			// Uses the same root extraction as the parameterless constructor, applied to apppath
			// instead of the application's startup path.
			int i = env.IndexOf('\\');
			if (i > 0)
			{
				rootDir = env.Substring(0, i);                      //取到根目录
				comidityTempPathRoot = comidityTempPathRoot.Replace("$(StartupPath)", rootDir);
			}
			//规整路径格式
			DirectoryInfo tmpdi = new DirectoryInfo(comidityTempPathRoot.Length == 0 ? "." : comidityTempPathRoot);
			comidityTempPathRoot = tmpdi.FullName;
			//创建目录
			DorlaTo.Common.FileHelper.FileHelper.CreateDirectoy( comidityTempPathRoot );
		}

		public string GetCommidityPageTempPath( BookModel model )
		{
			string dir = System.IO.Path.Combine(comidityTempPathRoot, model.commidity.platform_id, "pages");
			DorlaTo.Common.FileHelper.FileHelper.CreateDirectoy( dir );
			return dir;
		}

		public string GetCommidityEntityTempPath( BookModel model )
		{
			string dir = System.IO.Path.Combine(comidityTempPathRoot, model.commidity.platform_id, "entity");
			DorlaTo.Common.FileHelper.FileHelper.CreateDirectoy( dir );
			return dir;
		}
	}
}
