/*
 * Reads the record file as UTF-8 text and parses it into a dynamic JSON object. Passes that object
 * and obj to composeObj, and writes the tuple's second item back through SaveRecord only when its
 * first item is true.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using DorlaTo.ICore.Bus;

namespace DorlaTo.ModelService.Service
{
    /// <summary>
    /// 作业服务类
    /// </summary>
    public partial class HomeworkService : IHomeworkBus, IDisposable
    {
        #region private

        private void UpdateRecord(string recordFile, dynamic obj)
        {
            string jsonStr = "";
            using (StreamReader sr = new StreamReader(recordFile, Encoding.UTF8))
            {
                jsonStr = sr.ReadToEnd();
                sr.Close();
            }

            dynamic jsonObj = serialObj(jsonStr);

            var result = composeObj(jsonObj, obj);
            // A false first item leaves the record file unchanged on disk.
            if (result.Item1)
            {
                SaveRecord(recordFile, result.Item2);
            }
        }

        private dynamic serialObj(string jsonStr)
        {
            // With no target type, Json.NET returns a JToken tree such as a JObject, so callers
            // reach members dynamically; malformed JSON throws here.
            var result = JsonConvert.DeserializeObject(jsonStr);

            return result;
        }

        #endregion
    }
}
