/*
 * Wraps Json.NET to read a JSON string into a typed object and to build edit messages shaped as
 * {"action": action, "arguments": args}.
 */
using System;
using System.Collections.Generic;
using DorlaTo.Common.Json;
using Newtonsoft.Json;

namespace DorlaTo.Common.Json
{
	/// <summary>
	/// JSON生成和解析工具
	/// 用到的第三方组件：
	/// 1、Json.NET
	/// 放入外部引用
	/// </summary>
	public class JsonHelper
	{
		public static T GetObjectByJson<T>(string jsonstring)
		{
			return (JsonConvert.DeserializeObject<T>(jsonstring));
		}
		// 返回编辑消息
		public string makeEditMsg(string action, string[] args)
		{
			// With a string[] argument this overload wins over the generic one, since C# prefers
			// the non-generic match; all three overloads produce the same JSON shape.
			return JsonConvert.SerializeObject(new Dictionary<string, Object>()
				{
					{"action", action},
					{"arguments", args}
				});
		}
		// 返回编辑消息。
		public string makeEditMsg<T>(string action, T args)
		{
			return JsonConvert.SerializeObject(new Dictionary<string, Object>()
				{
					{"action", action},
					{"arguments", args}
				});
		}
		//string,数据1 
		//Object[],数据源.
		// 返回编辑消息
		public string makeEditMsg(string action, object[] args)
		{
			return JsonConvert.SerializeObject(new Dictionary<string, Object>()
				{
					{"action", action},
					{"arguments", args}
				});
		}
	}
}
