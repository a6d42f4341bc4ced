/*
 * Wraps a publisherList JSON array of MetadataModel entries, the same entry type used for grades
 * and subjects.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class PublisherMetadataModel
    {
        [JsonProperty("publisherList")]
        public List<MetadataModel> publisherList;
    }
}
