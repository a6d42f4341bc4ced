/*
 * Pairs one Topic with its list of TopIndex entries; the empty constructor leaves both null until
 * they are set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DorlaTo.Model.ServerModel
{
    public class TopicAndIndex
    {
        [JsonProperty("topic")]
        public Topic topic { get; set; }
        [JsonProperty("topindexs")]
        public List<TopIndex> topindexs { get; set; }

        public TopicAndIndex()
        { 
        
        }
    }
}
