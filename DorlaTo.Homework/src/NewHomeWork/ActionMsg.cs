/*
 * Builds JSON messages that pair an action name with its arguments. ActionMsg gives that shape as
 * a class, and JsonHelper serializes it from a dictionary with the keys "action" and "arguments"
 * through Json.NET.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


namespace DorlaTo.Homework.NewHomeWork
{
    ///<summary>
    /// 向浏览器中发送的消息的结构体
    ///</summary>
    public class ActionMsg
    {
        public string action { get; set; }
        public object[] arguments { get; set; }
    }

    public class JsonHelper
    {
        /// <summary>
        /// For example, makeEditMsg("addTopic", new[]{"a","b"}) returns
        /// {"action":"addTopic","arguments":["a","b"]}. A string[] argument binds to this overload,
        /// because C# prefers the non-generic match over the generic one.
        /// </summary>
        public string makeEditMsg(string action, string[] args)
        {
            var msg = new Dictionary<string, object>(){
                    {"action",action},
                    {"arguments",args}
                };

            return JsonConvert.SerializeObject(msg);
        }

        /// <summary>
        /// Binds to any argument that is neither string[] nor object[]. The value is serialized as
        /// it is, so the arguments may be an object rather than an array.
        /// </summary>
        public string makeEditMsg<T>(string action, T args)
        {
            var msg = new Dictionary<string, object>(){
                    {"action",action},
                    {"arguments",args}
                };

            return JsonConvert.SerializeObject(msg);
        }

        public string makeEditMsg(string action, object[] args)
        {

            var msg = new Dictionary<string, object>(){
                    {"action",action},
                    {"arguments",args}
                };
            return JsonConvert.SerializeObject(msg);
        }

    }
}
