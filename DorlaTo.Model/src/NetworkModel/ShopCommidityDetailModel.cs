/*
 * Opt-in Json.NET mapping of one commodity record whose keys match the field names exactly. Types
 * are mixed: the type codes are long, counters and flags are int, PRICE is double, and IDs, times
 * and names are strings. Numeric fields default to 0 when their key is missing, so a zero cannot
 * be told apart from an absent value.
 */
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ShopCommidityDetailModel
    {
        [JsonProperty("BOOK_EDTION")]
        public string BOOK_EDTION;
        /// <summary>
        /// The ID fields paired with BOOK_EDTION, FASCICULE, GRADE_LEVEL, PHASE, PUBLISHER and
        /// SUBJECT are strings here, whereas Packagelist holds the same keys as int.
        /// </summary>
        [JsonProperty("BOOK_EDTION_ID")]
        public string BOOK_EDTION_ID;
        [JsonProperty("BOOK_IN_TIME")]
        public string BOOK_IN_TIME;
        [JsonProperty("COMMENT_COUNT")]
        public int COMMENT_COUNT;
        [JsonProperty("COM_ID")]
        public string COM_ID;
        [JsonProperty("COM_NAME")]
        public string COM_NAME;
        [JsonProperty("COM_ORDER")]
        public string COM_ORDER;
        /// <summary>
        /// COM_TYPE is a long here while Packagelist declares the same key as int, so the two types
        /// accept different ranges for it.
        /// </summary>
        [JsonProperty("COM_TYPE")]
        public long COM_TYPE;
        [JsonProperty("COM_TYPE_NAME")]
        public string COM_TYPE_NAME;
        [JsonProperty("CONTENTGROUP_TYPE")]
        public long CONTENTGROUP_TYPE;
        [JsonProperty("CONTENTGROUP_TYPE_NAME")]
        public string CONTENTGROUP_TYPE_NAME;
        [JsonProperty("CONTENT_TYPE")]
        public long CONTENT_TYPE;
        [JsonProperty("CONTENT_TYPE_NAME")]
        public string CONTENT_TYPE_NAME;
        [JsonProperty("DATA_MODIFIED_TIME")]
        public string DATA_MODIFIED_TIME;
        [JsonProperty("DOWNLOAD_TIMES")]
        public int DOWNLOAD_TIMES;
        [JsonProperty("ENTITY_PACKAGE_COUNT")]
        public int ENTITY_PACKAGE_COUNT;
        [JsonProperty("FASCICULE")]
        public string FASCICULE;
        [JsonProperty("FASCICULE_ID")]
        public string FASCICULE_ID;
        [JsonProperty("FORMAT")]
        public string FORMAT;
        [JsonProperty("FORMAT_NAME")]
        public string FORMAT_NAME;
        [JsonProperty("GRADE_LEVEL")]
        public string GRADE_LEVEL;
        [JsonProperty("GRADE_LEVEL_ID")]
        public string GRADE_LEVEL_ID;
        [JsonProperty("KEYWORDS")]
        public string KEYWORDS;
        [JsonProperty("PHASE")]
        public string PHASE;
        [JsonProperty("PHASE_ID")]
        public string PHASE_ID;
        [JsonProperty("PRAISE_DEGREE")]
        public string PRAISE_DEGREE;
        [JsonProperty("PRAISE_RATE")]
        public string PRAISE_RATE;
        /// <summary>
        /// PRICE is a double, so sums of prices can carry binary rounding error; for example, 0.1 +
        /// 0.2 does not equal 0.3 exactly.
        /// </summary>
        [JsonProperty("PRICE")]
        public double PRICE;
        [JsonProperty("PUBLISHER")]
        public string PUBLISHER;
        [JsonProperty("PUBLISHER_ID")]
        public string PUBLISHER_ID;
        [JsonProperty("RECOMMEND")]
        public int RECOMMEND;
        /// <summary>
        /// RELATION_COM_ID is a single string; the related records themselves arrive through
        /// relationCommiditys in ShopCommidityDetailAllModel.
        /// </summary>
        [JsonProperty("RELATION_COM_ID")]
        public string RELATION_COM_ID;
        [JsonProperty("REMARK")]
        public string REMARK;
        [JsonProperty("SALE_TYPE")]
        public int SALE_TYPE;
        [JsonProperty("SHELFER")]
        public string SHELFER;
        [JsonProperty("SHELF_TIME")]
        public string SHELF_TIME;
        [JsonProperty("SHELF_TYPE")]
        public int SHELF_TYPE;
        [JsonProperty("SUBJECT")]
        public string SUBJECT;
        [JsonProperty("SUBJECT_ID")]
        public string SUBJECT_ID;
        /// <summary>
        /// SYS_DELETE, like s_STATE, SHELF_TYPE, SALE_TYPE and RECOMMEND, is a bare int; no meaning
        /// for its values is defined here.
        /// </summary>
        [JsonProperty("SYS_DELETE")]
        public int SYS_DELETE;
        [JsonProperty("USERGROUP_NAME")]
        public string USERGROUP_NAME;
        [JsonProperty("USERGROUP_TYPE")]
        public long USERGROUP_TYPE;
        [JsonProperty("s_STATE")]
        public int s_STATE;
        [JsonProperty("s_STATE_OPERATOR")]
        public string s_STATE_OPERATOR;
        [JsonProperty("s_STATE_OPERATOR_NAME")]
        public string s_STATE_OPERATOR_NAME;
        [JsonProperty("s_STATE_TIME")]
        public string s_STATE_TIME;
    }
}
