/*
 * Wraps a gradeList JSON array of MetadataModel entries; the list stays null when the key is
 * absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class GradeMetadataModel
    {
        [JsonProperty("gradeList")]
        public List<MetadataModel> gradeList;
    }
}
