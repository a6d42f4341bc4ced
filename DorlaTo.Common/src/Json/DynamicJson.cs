/*
 * Two JavaScriptSerializer converters. DynamicJsonConverter turns a JSON object that is being
 * deserialized as type object into a DynamicJsonObject. DynamicJsonObjectConverter writes a
 * DynamicJsonObject back out as its key/value dictionary. Each converter handles one direction
 * only and throws NotSupportedException for the other.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Web.Script.Serialization; //System.Web.Extensions.dll

namespace DorlaTo.Common.Json
{
	/// <summary>
	/// DynamicJson（和Javascript一样用.语法访问）
	/// </summary>
	class DynamicJsonReference
	{

	}

	public sealed class DynamicJsonConverter : JavaScriptConverter
	{
		public override object Deserialize(
			IDictionary<string, object> dictionary,
			Type type,
			JavaScriptSerializer serializer)
		{
			if (dictionary == null)
				throw new ArgumentNullException("dictionary");

			// Any other requested type gets null from this converter.
			return type == typeof(object) ?
				  new DynamicJsonObject(dictionary) : null;
		}

		public override IDictionary<string, object> Serialize(
			object obj, JavaScriptSerializer serializer)
		{
			throw new NotSupportedException();
		}

		public override IEnumerable<Type> SupportedTypes
		{
			get
			{
				// Only object is listed, matching the single type Deserialize handles.
				return new ReadOnlyCollection<Type>(
					new List<Type>(new[] { typeof(object) }));
			}
		}
	}

	public sealed class DynamicJsonObjectConverter : JavaScriptConverter
	{
		public override object Deserialize(
			IDictionary<string, object> dictionary,
			Type type, JavaScriptSerializer serializer)
		{
			throw new NotSupportedException();
		}

		public override IDictionary<string, object> Serialize(
			object obj, JavaScriptSerializer serializer)
		{
			var result = new Dictionary<string, object>();
			// obj must be a DynamicJsonObject; its entries are copied into a new dictionary, which
			// is what the serializer then writes.
			var dictionary = (obj as DynamicJsonObject).Dictionary;
			foreach (var item in dictionary)
				result.Add(item.Key, item.Value);
			return result;
		}

		public override IEnumerable<Type> SupportedTypes
		{
			get { return new[] { typeof(DynamicJsonObject) }; }
		}
	}




}
