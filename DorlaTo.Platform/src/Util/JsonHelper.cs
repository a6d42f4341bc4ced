/*
 * Converts function messages between JSON and FunctionMessage for the page/program bridge:
 * incoming text is read through JObject so every argument can be turned into a string, and
 * outgoing messages are written with JsonConvert. GenerateMessageId gives ids used to match
 * callbacks.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DorlaTo.Platform.Util
{
    /// <summary>
    /// 页面与程序之间的函数消息：页面调程序的方法action（参数arguments），
    /// 有callback时程序把结果以同一id发回页面的callback函数
    /// </summary>
    public class FunctionMessage
    {
        public string id { get; set; }

        public string callback { get; set; }

        public string action { get; set; }

        public object[] arguments { get; set; }
    }

    /// <summary>
    /// 函数消息的JSON读写
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// 读页面发来的消息；参数都按字符串读（程序给页面调用的方法只收字符串）
        /// </summary>
        public static FunctionMessage DeserializeMsg(string json)
        {
            // Throws if the text is not a JSON object.
            var o = JObject.Parse(json);
            // A missing or non-array arguments value gives an empty argument list.
            var args = o["arguments"] as JArray ?? new JArray();
            // String arguments keep their text; anything else becomes its compact JSON, e.g. the
            // number 5 becomes "5" and an object {"a":1} becomes that text.
            return new FunctionMessage
            {
                id = (string)o["id"],
                callback = (string)o["callback"],
                action = (string)o["action"],
                arguments = args.Select(a => (object)(a.Type == JTokenType.String ? (string)a : a.ToString(Formatting.None))).ToArray()
            };
        }

        /// <summary>
        /// 给页面的消息
        /// </summary>
        public static string SerializeMsg(string id, string callback, string action, object[] arguments)
        {
            return JsonConvert.SerializeObject(new FunctionMessage { id = id, callback = callback, action = action, arguments = arguments });
        }

        public static string GenerateMessageId()
        {
            // The N format gives 32 hex digits without hyphens.
            return Guid.NewGuid().ToString("N");
        }
    }
}
