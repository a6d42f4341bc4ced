/*
 * Json.NET binding for an rs array of PasswordProtectedQuestion entries, each an int id (0 if
 * absent) and a question string; only the entry type is opt-in.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DorlaTo.Model.ServerModel
{
    public class ProtectedQuestions
    {
        [JsonProperty("rs")]
        public List<PasswordProtectedQuestion> rs { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class PasswordProtectedQuestion
    {
        [JsonProperty("id")]
        public int id { get; set; }
        [JsonProperty("question")]
        public string question { get; set; }
    }
}
