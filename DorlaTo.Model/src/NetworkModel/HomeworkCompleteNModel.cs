/*
 * Json.NET containers for a completed-homework response. HomeworkCompleteNModel gathers the
 * homework, the submission, the statistics and several lists, and HomeworkAttModel describes each
 * attList entry. Both are opt-in, and any list absent from the JSON stays null rather than empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeworkCompleteNModel
    {
        [JsonProperty("homeWork")]
        public HomeworkNModel homeWork;
        [JsonProperty("homeWorkComplete")]
        public HomeworkAnswerNModel homeWorkComplete;
        [JsonProperty("homeWorkSta")]
        public HomeWorkStaNModel homeWorkSta;
        [JsonProperty("classList")]
        public List<HomeworkClassesNModel> classList;
        [JsonProperty("homeWorkTopicSta")]
        public List<HomeworkTopicStaNModel> homeWorkTopicSta;
        /// <summary>
        /// ontimeMem, unfinishedMem and timeoutMem are three independent lists of the same type; an
        /// entry's group is given only by which list holds it.
        /// </summary>
        [JsonProperty("ontimeMem")]
        public List<HomeworkStudentNModel> ontimeMem;
        [JsonProperty("unfinishedMem")]
        public List<HomeworkStudentNModel> unfinishedMem;
        [JsonProperty("timeoutMem")]
        public List<HomeworkStudentNModel> timeoutMem;
        [JsonProperty("attList")]
        public List<HomeworkAttModel> attList;
    }

    [JsonObject(MemberSerialization.OptIn)]
    public class HomeworkAttModel
    {
        [JsonProperty("attId")]
        public string attId;
        [JsonProperty("completeId")]
        public string completeId;
        [JsonProperty("filename")]
        public string filename;
        [JsonProperty("relativeUrl")]
        public string relativeUrl;
        [JsonProperty("size")]
        public int size;
        [JsonProperty("title")]
        public string title;
    }
}
