/*
 * Subject name and ID pair, bound through JsonProperty under the default opt-out mode.
 */
using Newtonsoft.Json;

namespace DorlaTo.Model.NetworkModel
{
    public class SubjectInfo
    {
        [JsonProperty("subjectName")]
        public string subjectName { get; set; }

        [JsonProperty("subjectID")]
        public string subjectID { get; set; }
    }
}
