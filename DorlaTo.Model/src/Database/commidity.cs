/*
 * Book or goods record. Its ids are composite strings made by joining a user id and a platform or
 * server id with an underscore, and its data_status packs several independent flags into one
 * nullable long. Each Set method rewrites one bit field and keeps the others. Each Get method
 * masks its field out, and each Is method compares that result with the field's "set" value.
 * SettleCommidity and its variant fill in the ids and rebuild id, SetCommidityContent stamps
 * import times and resets the status of a newly downloaded item, and Copy and EmptyObj overwrite
 * the properties of this instance in place.
 */
using System;
using System.Linq;
using EmitMapper;
using System.Linq.Expressions;
using DorlaTo.Common;

namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 商品表（Model层）
    /// </summary>
    public class commidity : IEntity
    {
        /// <summary>
        /// 复制一个commidity对象
        /// </summary>
        /// <param name="com"></param>
        public void Copy(commidity com)
        {
            // EmitMapper copies every matching member of com onto this instance. The caller keeps
            // its own reference, and the contents become those of com.
            var maper = ObjectMapperManager.DefaultInstance.GetMapper<commidity, commidity>();
            maper.Map(com, this);
        }

        /// <summary>
        /// 清空属性值
        /// </summary>
        public void EmptyObj()
        {
            // Every property is reset to an empty string, zero or null. Afterwards IsValidId is
            // false and IsEmptyBook is true. ID_ENTITY is not in this list and keeps its value.
            this.id = String.Empty;// 商品ID
            this.platform_id = String.Empty;// 平台ID
            this.relation_com_id = String.Empty;// 关联资源ID
            this.com_name = String.Empty;// 商品名称
            this.com_type = 0;// 商品类型
            this.com_type_name = String.Empty;// 商品类型名称
            this.content_type = 0;// 内容类型
            this.content_type_name = String.Empty;// 内容类型名称
            this.usergroup_type = 0;// 用户群体
            this.usergroup_name = String.Empty;// 用户群体名称
            this.contentgroup_type = 0;// 内容群体
            this.contentgroup_type_name = String.Empty;// 内容群体名称
            this.phase = String.Empty;// 学段
            this.phase_id = String.Empty;// 学段ID
            this.grade_level = String.Empty;// 年级
            this.grade_level_id = String.Empty;// 年级ID
            this.subject = String.Empty;// 科目
            this.subject_id = String.Empty;// 科目ID
            this.publisher = String.Empty;// 出版商
            this.publisher_id = String.Empty;// 出版商ID
            this.fascicule = String.Empty;// 分册
            this.fascicule_id = String.Empty;// 分册ID
            this.book_edtion = String.Empty;// 版本
            this.book_edtion_id = String.Empty;// 版本ID
            this.keywords = String.Empty;// 内容关键字
            this.shelf_type = 0;// 上架类型
            this.filename = String.Empty;// 文件名
            this.price = 0.00;// 商品价格
            this.size = 0;// 大小
            // The cover becomes null, not an empty array.
            this.cover = null;// 封面 二进制存放
            this.format = 0;// 存放格式 1:传统图书 2:纯电子图书 3:其他格式
            this.format_name = String.Empty;// 存放格式名称
            this.book_in_time = String.Empty; // 入库时间
            this.modified_time = String.Empty;// 最近修改时间
            this.importer = String.Empty;// 入库人
            this.modifier = String.Empty;// 最近修改人
            this.shelf_time = String.Empty;// 上架时间
            this.shelfer = String.Empty;// 上架人
            this.sys_version = String.Empty;// 版本
            this.download_times = 0;// 下载次数
            this.recommend = 0;// 推荐
            this.praise_degree = 0;// 好评度
            this.md5 = String.Empty;// 值MD5
            this.remark = String.Empty;// 备注
            this.com_order = 0;// 图书排序
            this.user_platform_id = String.Empty;// 用户平台表id
            this.licensed_path = String.Empty;// LiCenSED字段
            this.validate_text = String.Empty;// 验证文本
            this.imported_time = String.Empty;// 入库时间,这里的时间是作为库中的显示时间的
            this.last_read_time = String.Empty;//最后阅读时间,这里的时间是作为最近阅读中的显示时间的
            this.last_read_pageindex = 0; // 最后阅读的页索引
            this.download_time = String.Empty;//下载时间，更新时间
            this.update_time = String.Empty;//下载时间，更新时间
            // A value of 0 clears every flag: not deleted, not packed, not registered, not
            // uploaded, and on the shelf, because the shelf field treats 0 as on the shelf.
            this.data_status = 0;//按位存放数据状态。0始状态即是保存在书架上
        }

        /// <summary>
        /// 设置或清空图书在e书包中的数据删除状况
        /// </summary>
        /// <param name="deleteStatus"></param>
        public void SetDataDeleteStatus(long deleteStatus)
        {
            // Keeps every bit outside the low four bits and replaces those four with deleteStatus
            // masked to 0x000F. A null data_status counts as 0. Example: data_status 0x0110 with
            // deleteStatus 1 gives 0x0111, and deleteStatus 0x12 stores only 2.
            this.data_status = (this.data_status.GetValueOrDefault() & ~0x000FL) | (deleteStatus & 0x000F);
        }

        /// <summary>
        /// 返回图书在e书包中的数据删除状态，
        /// 这个数据代表了图书的在系统中的主要状态，一般返回值有0和1两个值
        /// </summary>
        /// <returns></returns>
        public long GetDataDeleteStatus()
        {
            // Returns the low four bits, 0 to 15. A null data_status gives 0.
            return (this.data_status.GetValueOrDefault() & 0x000F);
        }

        /// <summary>
        /// 返回图书是否为删除状态
        /// </summary>
        /// <returns></returns>
        public bool IsDataDeleted()
        {
            // Only exactly 1 counts as deleted. Any other nonzero value in the field, such as 2,
            // returns false.
            return GetDataDeleteStatus() == 1;
        }

        /// <summary>
        /// 设置或清空图书在e书包中的数据压缩状态
        /// 这个数据代表了图书的在系统中的主要状态
        /// </summary>
        /// <param name="packStatus"></param>
        public void SetDataPackStatus(long packStatus)
        {
            // Only bit 0x10 of packStatus is used, so the caller must pass 16 to mark the item
            // packed. Passing 1 is masked to 0 and clears the flag. All other bits of data_status
            // are kept.
            this.data_status = (this.data_status.GetValueOrDefault() & ~0x0010L) | (packStatus & 0x0010);
        }

        /// <summary>
        /// 返回e书包中的图书的数据压缩状态
        /// 这个数据代表了图书的在系统中的主要状态的一种，一般返回值有0和16两个值
        /// </summary>
        /// <returns></returns>
        public long GetDataPackStatus()
        {
            // The result is 0 or 16, never 1.
            return (this.data_status.GetValueOrDefault() & 0x0010);
        }
        /// <summary>
        /// 返回图书是否有被压缩
        /// </summary>
        /// <returns></returns>
        public bool IsDataPacked()
        {
            return GetDataPackStatus() == 16;
        }

        /// <summary>
        /// 设置e书包中的图书的数据是否保存在书架上
        /// </summary>
        /// <param name="save2shelfStatus"></param>
        public void SetDataSave2ShelfStatus(long save2shelfStatus)
        {
            // This uses the four bits 0x0F00 without shifting, so marking the item as off the
            // shelf takes a value such as 0x0100. Passing 1 is masked away and leaves the item on
            // the shelf.
            this.data_status = (this.data_status.GetValueOrDefault() & ~0x0F00L) | (save2shelfStatus & 0x0F00);
        }

        /// <summary>
        /// 获取图书数据是否保存在书架上
        ///  0:在书架上 1:不在书架上
        /// </summary>
        /// <returns></returns>
        public long GetDataSave2ShelfStatus()
        {
            // The masked bits are returned unshifted. 0 means on the shelf, and any other result
            // is a multiple of 0x100 up to 0x0F00.
            return this.data_status.GetValueOrDefault() & 0x0F00;
        }
        /// <summary>
        /// 标题：图书是否保存在书架上
        /// </summary>
        /// <returns></returns>
        public bool IsDataSaved2Shelf()
        {
            // Any nonzero shelf field counts as not saved. A null or zero data_status therefore
            // reads as on the shelf.
            return GetDataSave2ShelfStatus() == 0;
        }


        /// <summary>
        /// 设置或清空图书在e书包中的数据注册状态
        /// 这个数据代表了图书的在系统中的主状态之一
        /// </summary>
        /// <param name="registStatus"></param>
        public void SetDataRegistStatus(long registStatus)
        {
            // Only bit 0x20 is used. Pass 32 to set the registered flag; any value with that bit
            // clear removes it. Other bits are kept.
            this.data_status = (this.data_status.GetValueOrDefault() & ~0x0020L) | (registStatus & 0x0020);
        }

        /// <summary>
        /// 返回e书包中的图书的数据注册状态,
        /// 这个数据代表了图书的在系统中的主要状态的一种，一般返回值有0和32两个值
        /// </summary>
        /// <returns></returns>
        public long GetDataRegistStatus()
        {
            return (this.data_status.GetValueOrDefault() & 0x0020);
        }
        /// <summary>
        /// 返回图书是否被注册
        /// </summary>
        /// <returns></returns>
        public bool IsDataRegisted()
        {
            // Registered means the masked value is exactly 32.
            return GetDataRegistStatus() == 32;
        }

        /// <summary>
        /// 设置或清空图书在e书包中的数据上传状态
        /// 这个数据代表了图书的在系统中的主要状态
        /// </summary>
        /// <param name="uploadStatus"></param>
        public void SetDataUploadStatus(long uploadStatus)
        {
            // Only bit 0x40 is used. For example, data_status 0x0021 with uploadStatus 64 becomes
            // 0x0061, and uploadStatus 0 turns it back into 0x0021.
            this.data_status = (this.data_status.GetValueOrDefault() & ~0x0040L) | (uploadStatus & 0x0040);
        }

        /// <summary>
        /// 返回e书包中的图书的数据上传状态，
        /// 这个数据代表了图书的在系统中的主要状态的一种，一般返回值有0和64两个值
        /// </summary>
        /// <returns></returns>
        public long GetDataUploadStatus()
        {
            return (this.data_status.GetValueOrDefault() & 0x0040);
        }
        /// <summary>
        /// 返回图书是否已经上传
        /// </summary>
        /// <returns></returns>
        public bool IsDataUploaded()
        {
            return GetDataUploadStatus() == 64;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public commidity(){}

        /// <summary>
        /// 判断商品名是否是图书
        /// </summary>
        /// <returns></returns>
        public bool IsBook()
        {
            // com_type 1 is a book and 2 is the type IsMbook checks for. Any other code makes both
            // checks false.
            return com_type == 1;
        }

        /// <summary>
        /// 判断商品是否微课
        /// </summary>
        /// <returns></returns>
        public bool IsMbook()
        {
            return com_type == 2;
        }

        /// <summary>
        /// 判断是否有关联的平台ID
        /// </summary>
        /// <returns></returns>
        public bool HasComRelationComId()
        {
            // Both null and empty count as having no relation id.
            return !String.IsNullOrEmpty(relation_com_id);
        }

        /// <summary>
        /// 判断id是不是可用
        /// </summary>
        /// <returns></returns>
        public bool IsValidId()
        {
            // An id is usable whenever it is not null or empty. Its composite user_platform format
            // is not checked.
            return !String.IsNullOrEmpty(id);
        }

        /// <summary>
        /// 判断图书是不是空对象
        /// </summary>
        /// <returns></returns>
        public bool IsEmptyBook()
        {
            // Emptiness depends only on the id, so an object with other fields filled in but no id
            // still counts as empty.
            return !IsValidId();
        }

        /// <summary>
        /// 组合id字符串
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="platformId"></param>
        /// <returns></returns>
        public static string MakeId(string userId, string platformId)
        {
            // The parts are joined with the underscore in ID_CONNECTION. For example, MakeId("u1",
            // "p9") gives "u1_p9". A null part becomes empty text, so MakeId(null, "p9") gives
            // "_p9".
            return userId + ID_CONNECTION + platformId;
        }

        /// <summary>
        /// 生成平台上的资源id
        /// </summary>
        /// <returns></returns>
        public string MakePid()
        {
            // Reads user_platform_id and platform_id, so both must be set first. The combined id
            // is stored in id and also returned.
            this.id = MakeId(this.user_platform_id, this.platform_id);
            return this.id;
        }

        /// <summary>
        /// 根据各种基本信息，设定commidity的各项信息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="plantformId"></param>
        /// <param name="relationComId"></param>
        public void SettleCommidity(string userId, string plantformId, string relationComId)
        {
            this.user_platform_id = userId;
            this.platform_id = plantformId;
            // Stored as passed in. When it comes from SettleCommidity_ServerRelId it is already in
            // the local userId_serverId form.
            this.relation_com_id = relationComId;//在具体处理中将做进一步修正

            // This must run after the assignments above, because MakePid builds id from the user
            // and platform ids just stored.
            MakePid();
        }

        /// <summary>
        /// 根据各种基本信息，设定commidity的各项信息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="plantformId"></param>
        /// <param name="serverRelationComId"></param>
        public void SettleCommidity_ServerRelId(string userId, string plantformId, string serverRelationComId)
        {
            // Stays empty when there is no server relation id, so a missing relation is stored as
            // an empty string rather than as "userId_".
            string relComId = string.Empty;

            if (!String.IsNullOrEmpty(serverRelationComId))
                relComId = MakeId(userId, serverRelationComId);

            SettleCommidity(userId, plantformId, relComId);
        }

        /// <summary>
        /// 从placeform格式的id中提取呈现服务器的id
        /// </summary>
        /// <returns></returns>
        public static string GetServerRelId_FromRelativePlatformId(string relationComId)
        {
            if (string.IsNullOrEmpty(relationComId))
                return string.Empty;

            // The characters of ID_CONNECTION are used as separators, and the result is accepted
            // only when there are exactly two parts. Example: "u1_p9" gives "p9", but "u1_p_9"
            // splits into three parts and gives an empty string, so ids that contain an underscore
            // do not come back out.
            string[] subs = relationComId.Split(ID_CONNECTION.ToArray());
            if (subs.Length != 2)
                return string.Empty;

            return subs[1];
        }
        /// <summary>
        /// 从placeform格式的id中提取用户
        /// </summary>
        /// <returns></returns>
        public static string GetUserId_FromRelativePlatformId(string relationComId)
        {
            if (string.IsNullOrEmpty(relationComId))
                return string.Empty;

            // Follows the same two-part rule as the server-id extractor but returns the first
            // part. For example, "u1_p9" gives "u1", and null, empty or three-part input gives an
            // empty string.
            string[] subs = relationComId.Split(ID_CONNECTION.ToArray());
            if (subs.Length != 2)
                return string.Empty;

            return subs[0];
        }
        /// <summary>
        /// 获取对称加密算法密钥
        /// </summary>
        /// <param name="keySeek">密钥种子</param>
        /// <returns></returns>
        public static string GenerateEncKey(string keySeek = null)
        {
            // A given seed is only lowercased and stripped of hyphens. Without a seed, a new GUID
            // is used, and its 36-character text becomes 32 lowercase hex digits.
            string s = keySeek;
            if (string.IsNullOrEmpty(s))
            {
                s = Guid.NewGuid().ToString();
            }

            return s.ToLower().Replace("-", "");
        }

        /// <summary>
        /// 根据服务器的RelationComId设置平台的RelationComId
        /// </summary>
        /// <param name="serverRelationComId"></param>
        public void RelationComId_Platform2Local(string userId, string serverRelationComId)
        {
            // Reverses RelationComId_Local2Platform by putting userId and the underscore in front
            // of the server id.
            this.relation_com_id = MakeId(userId, serverRelationComId);
        }

        /// <summary>
        /// 将Commidity的RelationComId中的userid设置为空，从而形成与呈现服务器交互的服务器ID
        /// 通过上述处理，将形成交呈现服务器交互的服务器ID
        /// </summary>
        /// <returns></returns>
        public void RelationComId_Local2Platform()
        {
            // Keeps only the part after the underscore. If relation_com_id is empty or does not
            // split into exactly two parts, it becomes an empty string and the old value is lost.
            this.relation_com_id = GetServerRelId_FromRelativePlatformId(this.relation_com_id);
        }


        /// <summary>
        /// 设置Commidity的属性，主要用于外部的从网上下载然后下载内容
        /// </summary>
        /// <param name="_importer"></param>
        /// <param name="userid"></param>
        public void SetCommidityContent(string _importer, string userid)
        {
            // Each timestamp uses the sortable "s" format in local time. DateTime.Now is read
            // separately for each field, so fields set across a second boundary can differ by one
            // second.
            this.book_in_time = System.DateTime.Now.ToString("s");//入库时间
            this.modified_time = System.DateTime.Now.ToString("s");//最后修改时间
            // The chained assignment gives both importer and modifier the value of _importer.
            this.importer = this.modifier = _importer;//入库人
            this.user_platform_id = userid;//用户平台id
            // Clears all status flags at once, so any earlier deleted, packed, registered or
            // uploaded marks are dropped.
            this.data_status = 0;
            this.download_time = System.DateTime.Now.ToString("s");// 下载时间（同入库时间）
            this.imported_time = System.DateTime.Now.ToString("s");// 入库时间
            // data_status is already 0, so this keeps the shelf field at 0, which is the on-shelf
            // state.
            this.SetDataSave2ShelfStatus(0);
        }

        /// <summary>
        /// 商品数据状态（data_status 的初值）
        /// </summary>
        public enum CmDataStatus
        {
            /// <summary>
            /// 正常：未删除，保存在书架上
            /// </summary>
            Normal = 0
        }

        /// <summary>
        /// 保存到书架状态（data_status 的 0x0F00 位）
        /// </summary>
        public static class Save2ShelfStatus
        {
            /// <summary>
            /// 已保存在书架上
            /// </summary>
            public const long SAVE_SUCCESS = 0x0000;
        }

        /// <summary>
        /// The separator used by MakeId and by the two id splitters. Changing it changes the format
        /// of every composite id built from here on.
        /// </summary>
        private static readonly string ID_CONNECTION = "_";
        /// <summary>
        /// When built by MakePid, this holds user_platform_id and platform_id joined by the
        /// underscore.
        /// </summary>
        public string id { get; set; }// 商品ID
        public string platform_id { get; set; }// 平台ID
        /// <summary>
        /// Either empty or in the local "userId_serverId" form. RelationComId_Local2Platform cuts
        /// it down to the server part.
        /// </summary>
        public string relation_com_id { get; set; }// 关联资源ID
        public string com_name { get; set; }// 商品名称
        public long com_type { get; set; }// 商品类型
        public string com_type_name { get; set; }// 商品类型名称
        public Int64? content_type { get; set; }// 内容类型
        public string content_type_name { get; set; }// 内容类型名称
        public Int64? usergroup_type { get; set; }// 用户群体
        public string usergroup_name { get; set; }// 用户群体名称
        public Int64? contentgroup_type { get; set; }// 内容群体
        public string contentgroup_type_name { get; set; }// 内容群体名称
        public string phase { get; set; }// 学段
        public string phase_id { get; set; }// 学段ID
        public string grade_level { get; set; }// 年级
        public string grade_level_id { get; set; }// 年级ID
        public string subject { get; set; }// 科目
        public string subject_id { get; set; }// 科目ID
        public string publisher { get; set; }// 出版商
        public string publisher_id { get; set; }// 出版商ID
        public string fascicule { get; set; }// 分册
        public string fascicule_id { get; set; }// 分册ID
        public string book_edtion { get; set; }// 版本
        public string book_edtion_id { get; set; }// 版本ID
        public string keywords { get; set; }// 关键字
        public long shelf_type { get; set; }// 上架类型
        public string filename { get; set; }// 文件名
        public double price { get; set; }// 商品价格
        public Int64? size { get; set; }// 大小
        public byte[] cover { get; set; }// 封面 二进制存放
        public Int64? format { get; set; }// 存放格式 1:传统图书 2:纯电子图书 3:其他格式
        public string format_name { get; set; }// 存放格式名称
        public string book_in_time { get; set; }// 入库时间
        public string modified_time { get; set; }// 最近修改时间
        public string importer { get; set; }// 入库人
        public string modifier { get; set; }// 最近修改人
        public string shelf_time { get; set; }// 上架时间
        public string shelfer { get; set; }// 上架人
        public string sys_version { get; set; }// 版本
        public long download_times { get; set; }// 下载次
        public long recommend { get; set; }// 推荐
        public Int64? praise_degree { get; set; }// 好评度
        public string md5 { get; set; }// 值MD5
        public string remark { get; set; }// // 备注
        public Int64? com_order { get; set; }// 图书排序
        public string user_platform_id { get; set; }// 用户平台表id
        public string licensed_path { get; set; }// LiCenSED字段
        public string validate_text { get; set; }// 验证文本
        public string imported_time { get; set; }// 入库时间
        public string last_read_time { get; set; }//最后阅读时间
        public Int64? last_read_pageindex { get; set; }//最后阅读的页索引
        public string download_time { get; set; }//下载时间
        public string update_time { get; set; }//更新时间
        /// <summary>
        /// Bit layout used by the Set, Get and Is methods: 0x000F deletion, 0x0010 packed, 0x0020
        /// registered, 0x0040 uploaded, 0x0F00 shelf. A null value reads as 0.
        /// </summary>
        public Int64? data_status { get; set; }//按位存放数据状态。0始状态即是保存在书架上
        public string ID_ENTITY { get; set; }//实体ID
    }
}
