/*
 * Wraps a string-keyed dictionary, such as a deserialized JSON object, so dynamic code can read
 * its entries as properties. Each read goes through TryGetMember, which passes the value to Wrap,
 * so a nested dictionary comes back wrapped and an ArrayList comes back as a list of wrapped
 * items, one level at a time, only when read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace DorlaTo.Common.Json
{
    /// <summary>
    /// 用.语法读取JSON对象的成员；嵌套的对象和数组同样包装
    /// </summary>
    public sealed class DynamicJsonObject : DynamicObject
    {
        public DynamicJsonObject(IDictionary<string, object> dictionary)
        {
            Dictionary = dictionary;
        }

        public IDictionary<string, object> Dictionary { get; private set; }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // The lookup uses the dictionary's own key comparer; returning false lets the runtime
            // binder report an unknown member.
            if (!Dictionary.TryGetValue(binder.Name, out result))
            {
                return false;
            }
            result = Wrap(result);
            return true;
        }

        private static object Wrap(object value)
        {
            var dictionary = value as IDictionary<string, object>;
            if (dictionary != null)
            {
                return new DynamicJsonObject(dictionary);
            }
            // Only ArrayList is converted, and into a new List<object>, so changes to that list do
            // not reach the dictionary.
            var list = value as ArrayList;
            if (list != null)
            {
                return list.Cast<object>().Select(Wrap).ToList();
            }
            return value;
        }
    }
}
