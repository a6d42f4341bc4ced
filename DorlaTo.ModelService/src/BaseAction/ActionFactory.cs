/*
 * Maps a numeric commodity type code to the matching CommidityAction subclass. A new instance is
 * built on each call. Codes other than 1, 2, 3, 24 and 1000 return null, so callers must check the
 * result.
 */
using System;


using DorlaTo.Model.CommidityModel;
using DorlaTo.ICore.Dao;
using DorlaTo.DataAccess;
using DorlaTo.Platform.Core.App;
using DorlaTo.Common.FileHelper;
using DorlaTo.Common.Global;
using DorlaTo.Model.Database;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Model;
using DorlaTo.ModelService.CommidityQueueImp;
using System.Windows.Forms;

namespace DorlaTo.ModelService.BaseAction
{
	public class ActionFactory
	{
		public static CommidityAction CreateCommidityAction(string type)
		{
			// Int64.Parse throws on null or non-numeric text rather than reaching the null
			// default.
			return CreateCommidityAction(Int64.Parse(type));
		}

		public static CommidityAction CreateCommidityAction(long type)
		{
			switch (type)
			{
				case 1:
					return new TeachmatlAction();
				case 2:
					return new MbookAction();
				case 3:
					return new ExcresourceAction();
				case 24:
					return new TeachassAction();
				case 1000:
					return new ProjectModelAction();
				default:
					return null;
			}
		}
	}
}
