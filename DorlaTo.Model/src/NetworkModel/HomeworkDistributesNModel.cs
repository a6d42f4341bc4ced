/*
 * Opt-in Json.NET containers for a distributed-homework response. The outer object holds a result
 * object and its own homeWorkTopicSta list. The result carries a homeWorkTopicSta key of its own,
 * and the two lists are filled independently from their separate JSON locations.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeworkDistributesNModel
    {
        [JsonProperty("result")]
        public HomeworkDistributesResultNModel result;
        [JsonProperty("homeWorkTopicSta")]
        public List<HomeworkTopicStaNModel> homeWorkTopicSta;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class HomeworkDistributesResultNModel
    {
        [JsonProperty("homeWork")]
        public HomeworkNModel homeWork;
        [JsonProperty("homeWorkDistribute")]
        public HomeworkDistributeNModel homeWorkDistribute;
        [JsonProperty("homeWorkSta")]
        public HomeWorkStaNModel homeWorkSta;
        [JsonProperty("classList")]
        public List<HomeworkClassesNModel> classList;
        [JsonProperty("homeWorkTopicSta")]
        public List<HomeworkTopicStaNModel> homeWorkTopicSta;
        [JsonProperty("ontimeMem")]
        public List<HomeworkStudentNModel> ontimeMem;
        [JsonProperty("unfinishedMem")]
        public List<HomeworkStudentNModel> unfinishedMem;
        [JsonProperty("timeoutMem")]
        public List<HomeworkStudentNModel> timeoutMem;
        /// <summary>
        /// attList here holds HomeworkAnnexNModel entries with a string size, not the
        /// HomeworkAttModel entries used by HomeworkCompleteNModel.
        /// </summary>
        [JsonProperty("attList")]
        public List<HomeworkAnnexNModel> attList;
    }
}
