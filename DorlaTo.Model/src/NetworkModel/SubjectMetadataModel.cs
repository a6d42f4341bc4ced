/*
 * Wraps a subjectList JSON array of MetadataModel entries; the list is null when the key is
 * absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SubjectMetadataModel
    {
        [JsonProperty("subjectList")]
        public List<MetadataModel> subjectList;
    }
}
