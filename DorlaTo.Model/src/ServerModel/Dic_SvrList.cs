/*
 * Server reply listing every data-dictionary item. Dic_Svr's fields parallel sys_dic's columns in
 * the same order, with the server's camelCase names.
 */
using System.Collections.Generic;

namespace DorlaTo.Model.ServerModel
{
    /// <summary>
    /// sync_ClientMetaData的应答：全部数据字典项
    /// </summary>
    public class Dic_SvrList
    {
        public List<Dic_Svr> result { get; set; }
    }

    /// <summary>
    /// 服务器的数据字典项（写入sys_dic）
    /// </summary>
    public class Dic_Svr
    {
        /// <summary>
        /// The only non-nullable number, like sys_dic.id.
        /// </summary>
        public long dicID { get; set; }
        public long? parentId { get; set; }
        public string dicName { get; set; }
        public long? dicLevel { get; set; }
        public long? dicOrderBy { get; set; }
        public string dicStatus { get; set; }
        public long? childCount { get; set; }
        public string cascadeDicIds { get; set; }
        /// <summary>
        /// Its neighbours all have a named counterpart in sys_dic.
        /// </summary>
        public string sysAdmin { get; set; }
    }
}
