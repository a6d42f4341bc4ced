/*
 * Server-side commodity record used in list and push replies. It carries the commodity's type and
 * content classification, each category as a display name plus an id. It also holds pricing and
 * size, import, modify and shelf audit fields, download and praise figures, an md5 string and the
 * entity package id and version.
 */
namespace DorlaTo.Model.ServerModel
{
    /// <summary>
    /// 服务器上的商品（sh_GetCommidityBookList、scptBookPush的条目）
    /// </summary>
    public class commitySvr
    {
        public string com_id { get; set; }
        public string com_name { get; set; }
        /// <summary>
        /// com_type, shelf_type, download_times and recommend are plain long, and price a double,
        /// so they can never hold null, unlike the long? fields.
        /// </summary>
        public long com_type { get; set; }
        public string com_type_name { get; set; }
        public long? content_type { get; set; }
        public string content_type_name { get; set; }
        public long? contentgroup_type { get; set; }
        public string contentgroup_type_name { get; set; }
        public long? usergroup_type { get; set; }
        public string usergroup_name { get; set; }
        /// <summary>
        /// Phase, grade, subject, publisher, fascicule and edition each come as a name string plus
        /// an id string.
        /// </summary>
        public string phase { get; set; }
        public string phase_id { get; set; }
        public string grade_level { get; set; }
        public string grade_level_id { get; set; }
        public string subject { get; set; }
        public string subject_id { get; set; }
        public string publisher { get; set; }
        public string publisher_id { get; set; }
        public string fascicule { get; set; }
        public string fascicule_id { get; set; }
        public string book_edtion { get; set; }
        public string book_edtion_id { get; set; }
        public string keywords { get; set; }
        public long shelf_type { get; set; }
        public string filename { get; set; }
        public double price { get; set; }
        public long? size { get; set; }
        public long? format { get; set; }
        public string format_name { get; set; }
        /// <summary>
        /// Times are kept as text, not as date values.
        /// </summary>
        public string book_in_time { get; set; }
        public string modified_time { get; set; }
        public string importer { get; set; }
        public string modifier { get; set; }
        public string shelf_time { get; set; }
        public string shelfer { get; set; }
        public long download_times { get; set; }
        public long recommend { get; set; }
        public long? praise_degree { get; set; }
        public string md5 { get; set; }
        public string remark { get; set; }
        public long? com_order { get; set; }
        public string relation_com_id { get; set; }

        /// <summary>
        /// 实体包id
        /// </summary>
        public string ID_ENTITY { get; set; }

        /// <summary>
        /// 实体包的版本
        /// </summary>
        public string SYS_VERSION_ENTITY { get; set; }
    }
}
