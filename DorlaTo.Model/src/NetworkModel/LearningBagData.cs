/*
 * Types that Json.NET fills from a learning-bag reply: LearningBagData holds an array of Datalist
 * items, one Pagedata block and an array of Subjectlist entries, plus the int
 * _APP_RESULT_OPT_CODE. The classes only carry public auto-properties, with no methods or
 * validation. No JsonProperty attributes rename anything, so each JSON key must match a property
 * name. A key missing from the reply leaves its property at the default: null for arrays, strings
 * and objects, and 0 for numbers.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    /// <summary>
    /// With OptOut, all public properties are filled by
    /// deserialization.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class LearningBagData
    {
        /// <summary>
        /// This is null when the key is absent or is JSON null, so a caller looping over it needs a
        /// null check.
        /// </summary>
        public Datalist[] dataList { get; set; }
        public Pagedata pageData { get; set; }
        public Subjectlist[] subjectList { get; set; }
        public int _APP_RESULT_OPT_CODE { get; set; }
    }
    /// <summary>
    /// 分页信息
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class Pagedata
    {
        public int _APP_P_NO { get; set; }
        public int[] _APP_P_L_NO { get; set; }
        public int _APP_P_COUNT { get; set; }
        public int _APP_RESULT_COUNT { get; set; }
        public int _APP_P_ROW_SIZE { get; set; }
    }
    /// <summary>
    /// 资料包信息
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class Datalist
    {
        #region start const
        public string file_id { get; set; }
        public string title { get; set; }
        public string file_url { get; set; }
        public string url_flag { get; set; }
        public string subject { get; set; }
        public int subject_id { get; set; }
        public string phase { get; set; }
        public int phase_id { get; set; }
        public string grade_level { get; set; }
        public int grade_level_id { get; set; }
        public string publisher { get; set; }
        public int publisher_id { get; set; }
        public string book_code { get; set; }
        public string book_id { get; set; }
        public string book_name { get; set; }
        public string chapter_code { get; set; }
        public string chapter_id { get; set; }
        public string chapter_name { get; set; }
        /// <summary>
        /// Time is a long number, not text.
        /// </summary>
        public long send_time { get; set; }
        /// <summary>
        /// size is an int, so a number above int.MaxValue in the reply makes Json.NET throw rather
        /// than truncate the value.
        /// </summary>
        public int size { get; set; }
        public int s_creator { get; set; }
        public string s_creator_name { get; set; }
        public int s_state { get; set; }
        public string target_class_id { get; set; }
        public string target_class { get; set; }
        public string target_group_id { get; set; }
        public string target_group { get; set; }
        public int target_user_id { get; set; }
        public string target_user { get; set; }
        public string rel_homework_id { get; set; }
        public string rel_homework_title { get; set; }
        public int source_type { get; set; }
        public string source_file_id { get; set; }
        #endregion end const
    }

    /// <summary>
    /// 科目列表
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class Subjectlist
    {
        /// <summary>
        /// Json.NET falls back to case-insensitive name matching, so a key written as subject or
        /// SUBJECT fills this property.
        /// </summary>
        public string SUBJECT { get; set; }
        public int SUBJECT_ID { get; set; }
    }   
}
