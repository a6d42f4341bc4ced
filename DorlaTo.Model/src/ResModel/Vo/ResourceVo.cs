/*
 * Value object that mirrors one resource database row with camel-case public fields, defaulting
 * strings to empty and alpha to 1. It converts to and from XML through VoConvert, which reflects
 * over these fields. It converts to and from the resource entity field by field, mapping the three
 * bools to 1 or 0 and back. Because element names must equal field names, renaming a field changes
 * the XML it writes and reads.
 */
using DorlaTo.Model.Database;

namespace DorlaTo.Model.ResModel.Vo
{
    using System.Xml.Linq;

    public partial class ResourceVo : ValueObject
    {
        #region start const
        /// <summary>
        /// Each public field becomes one XML child element. A field added here must be a string,
        /// int, bool or double for ConvertToVo to read it back.
        /// </summary>
        public string id = "";
		public string commidityId = "";
		public string commidityPlatformId = "";
		public string bookName = "";
		public int indexId;
		public string chapterId = "";
		public string chapterName = "";
		public string title = "";
		public string filename = "";
		/// <summary>
		/// formatName and resFormat start as "test" rather than empty. resFormat becomes res_format
		/// in ToEntity, and "test" matches none of ResourceModelFactory's cases.
		/// </summary>
		public string formatName = "test";
		public string resFormat = "test";
		public double size;
        public double x, y, width, height, rotation;
        public int layer;
        /// <summary>
        /// alpha starts at 1 while every other number starts at 0.
        /// </summary>
        public double alpha = 1;
        public bool isLocked;
		public string attributes = "";
        public bool isDefOpen;
        public string description = "";
        public bool isHotzone;
		public string path = "";
		public string resType = "";
		public string resTypeName = "";
		public string createTime = "";
		public string lastChangeTime = "";
		public string userPlatformId = "";
		public string resContentType = "";
		public string resContentTypeName = "";
		public string resMediaType = "";
		public string resMediaTypeName = "";
		public string parentid = "";
		public string adaptiveType = "";
        #endregion end const

        public ResourceVo()
		{
            // "resource" is the only root name ConvertToVo turns back into a ResourceVo.
            tableName = "resource";
        }

        public XElement ToXml()
        {
            return VoConvert.ConvertToXml(this);
        }

        public ResourceVo FromXml(XElement root)
        {
            // Returns a new object rather than filling this one. Null comes back for a null root,
            // and also for a root not named resource, because the plain ValueObject returned then
            // fails the as-cast.
            return VoConvert.ConvertToVo(root) as ResourceVo;
        }

        /// <summary>
        /// size is truncated to long, so 1234.9 becomes 1234; isLocked, isDefOpen and isHotzone
        /// become 1 for true and 0 for false.
        /// </summary>
        public resource ToEntity()
        {
            return new resource()
                {
                    id = this.id,
                    commidity_id = this.commidityId,
                    commidity_platform_id = this.commidityPlatformId,
                    book_name = this.bookName,
                    index_id = this.indexId,
                    chapter_id = this.chapterId,
                    chapter_name = this.chapterName,
                    title = this.title,
                    filename = this.filename,
                    format_name = this.formatName,
                    res_format = this.resFormat,
                    size = (long)this.size,
                    x = this.x,
                    y = this.y,
                    width = this.width,
                    height = this.height,
                    rotation = this.rotation,
                    layer = this.layer,
                    alpha = this.alpha,
                    is_locked = this.isLocked ? 1 : 0,
                    is_def_open = this.isDefOpen ? 1 : 0,
                    attributes = this.attributes,
                    description = this.description,
                    is_hotzone = this.isHotzone ? 1 : 0,
                    path = this.path,
                    res_type = this.resType,
                    res_type_name = this.resTypeName,
                    create_time = this.createTime,
                    last_chage_time = this.lastChangeTime,
                    user_platform_id = this.userPlatformId,
                    res_content_type = this.resContentType,
                    res_content_type_name = this.resContentTypeName,
                    res_media_type = this.resMediaType,
                    res_media_type_name = this.resMediaTypeName,
                    parentid = this.parentid,
                    adaptive_type = this.adaptiveType
                };
        }

        /// <summary>
        /// Only size and rotation fall back to 0 when null. x, y, width, height and alpha are read
        /// with .Value, and index_id and layer are cast, so all of these must be set. An is_locked
        /// of 2 maps to false, since only 1 counts as true.
        /// </summary>
        public static ResourceVo FromEntity(resource entity)
        {
            return new ResourceVo()
                { 
                    id = entity.id,
                    commidityId = entity.commidity_id,
                    commidityPlatformId = entity.commidity_platform_id,
                    bookName = entity.book_name,
                    indexId = (int)entity.index_id,
                    chapterId = entity.chapter_id,
                    chapterName = entity.chapter_name,
                    title = entity.title,
                    filename = entity.filename,
                    formatName = entity.format_name,
                    resFormat = entity.res_format,
                    size = entity.size == null ? 0 : entity.size.Value,
                    x = entity.x.Value,
                    y = entity.y.Value,
                    width = entity.width.Value,
                    height = entity.height.Value ,
                    rotation = entity.rotation == null ? 0 : entity.rotation.Value,
                    layer = (int)entity.layer,
                    alpha = entity.alpha.Value,
                    isLocked = entity.is_locked == 1,
                    isDefOpen = entity.is_def_open == 1,
                    attributes = entity.attributes,
                    description = entity.description,
                    isHotzone = entity.is_hotzone == 1,
                    path = entity.path,
                    resType = entity.res_type,
                    resTypeName = entity.res_type_name,
                    createTime = entity.create_time,
                    lastChangeTime = entity.last_chage_time,
                    userPlatformId = entity.user_platform_id,
                    resContentType = entity.res_content_type,
                    resContentTypeName = entity.res_content_type_name,
                    resMediaType = entity.res_media_type,
                    resMediaTypeName = entity.res_media_type_name,
                    parentid = entity.parentid,
                    adaptiveType = entity.adaptive_type
                };
        }
    }
}
