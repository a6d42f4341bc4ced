/*
 * Json.NET types for a packageList response: PackagelistModel holds the list, and each Packagelist
 * entry is opt-out. Because of that, every public property of an entry binds by its own name, even
 * without a JsonProperty attribute.
 */
using System.Collections.Generic;
using Newtonsoft.Json;


namespace DorlaTo.Model.NetworkModel
{
    [JsonObject(MemberSerialization.OptIn)]
    public class PackagelistModel
    {
        /// <summary>
        /// 自定义返回资料包租借的信息
        /// </summary>
        [JsonProperty("packageList")]
        public List<Packagelist> packageList { get; set; }
    }
    /// <summary>
    /// 租借内容信息
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class Packagelist
    {
        [JsonProperty("COM_TYPE")]
        public int COM_TYPE { get; set; }

        public string COM_TYPE_NAME { get; set; }

        /// <summary>
        /// Fields without an _ID suffix, such as PHASE, SUBJECT and PUBLISHER, are typed object and
        /// take whatever JSON value arrives without conversion. Each paired _ID field is an int and
        /// defaults to 0 when its key is absent.
        /// </summary>
        public object PHASE { get; set; }

        public int PHASE_ID { get; set; }

        public object GRADE_LEVEL { get; set; }

        public int GRADE_LEVEL_ID { get; set; }

        public object SUBJECT { get; set; }

        public int SUBJECT_ID { get; set; }

        public object PUBLISHER { get; set; }

        public int PUBLISHER_ID { get; set; }

        public object FASCICULE { get; set; }

        public int FASCICULE_ID { get; set; }

        public object BOOK_EDTION { get; set; }

        public int BOOK_EDTION_ID { get; set; }

        /// <summary>
        /// 取得总数
        /// </summary>
        public int BOOK_NUMBER { get; set; }

        /// <summary>
        /// 剩余总数
        /// </summary>
        public int REMAIN_NUMBER { get; set; }

        /// <summary>
        /// 资料包资源ID
        /// </summary>
        public string PACKAGE_ITEM_ID { get; set; }
    }
}
