/*
 * Defines the XML shape of a resource upload task for XmlSerializer. A task_res root carries
 * task-level attributes and one resource element, which in turn carries the resource's metadata as
 * attributes plus one element per attached file. TaskXmlService fills these objects from a
 * commidity and a resource and writes them to a file. Every property maps to an attribute unless
 * it holds a nested object or list; string properties left null are omitted from the output, while
 * numbers and booleans are always written.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace DorlaTo.ResourceTaskMaker.Model
{
    #region task_res

    /// <summary>
    /// This element name applies when task_res is the document root, which is how TaskXmlService
    /// writes it.
    /// </summary>
    [XmlRoot(ElementName = "task_res")]
    public class task_res
    {
        [XmlAttribute(AttributeName = "app_id")]
        public int app_id { get; set; }

        /// <summary>
        /// TaskXmlService sets both app_id and model_id to 1 when building from a commidity.
        /// </summary>
        [XmlAttribute(AttributeName = "model_id")]
        public int model_id { get; set; }

        /// <summary>
        /// Filled with ResourceUploader by the commidity path in TaskXmlService.
        /// </summary>
        [XmlAttribute(AttributeName = "oprate_class")]
        public string oprate_class { get; set; }

        [XmlAttribute(AttributeName = "desc")]
        public string desc { get; set; }

        [XmlAttribute(AttributeName = "create_time")]
        public string create_time { get; set; }

        /// <summary>
        /// Receives the current user's name in the commidity path.
        /// </summary>
        [XmlAttribute(AttributeName = "oprate_user")]
        public string oprate_user { get; set; }

        /// <summary>
        /// 是否上传
        /// </summary>
        [XmlAttribute(AttributeName = "is_upload")]
        public bool is_upload{get;set;}

        /// <summary>
        /// Written as a child element named resource; the XmlRoot on resource_type does not apply
        /// when the type is nested.
        /// </summary>
        [XmlElement(ElementName = "resource")]
        public resource_type resource { get; set; }
    }
    #endregion

    #region resource_type
    /// <summary>
    /// The empty Namespace keeps this element free of a namespace when it is serialized on its own.
    /// </summary>
    [XmlRoot(ElementName = "resource_type", Namespace = "")]
    public class resource_type
    {
        /// <summary>
        /// 资源唯一ID， 由中心生成
        /// </summary> 
        [XmlAttribute(AttributeName = "resource_id")]
        public string resource_id { get; set; }

        /// <summary>
        /// The commidity path fills this with the same id as resource_id.
        /// </summary>
        [XmlAttribute(AttributeName = "old_resource_id")]
        public string old_resource_id { get; set; }

        [XmlAttribute(AttributeName = "title")]
        public string title { get; set; }

        /// <summary>
        /// Given the literal 110 in the commidity path of TaskXmlService.
        /// </summary>
        [XmlAttribute(AttributeName = "s_state")]
        public int s_state { get; set; }

        /// <summary>
        /// 资源创建者
        /// </summary> 
        [XmlAttribute(AttributeName = "s_creator")]
        public int s_creator { get; set; }

        /// <summary>
        /// 批量导入时资源创建者姓名
        /// </summary>
        [XmlAttribute(AttributeName = "s_creator_name")]
        public string s_creator_name { get; set; }

        /// <summary>
        /// 资源创建时间
        /// </summary> 
        [XmlAttribute(AttributeName = "s_create_time")]
        public string s_create_time { get; set; }

        /// <summary>
        /// Taken from the resource's index_id, cast to int, in the commidity path.
        /// </summary>
        [XmlAttribute(AttributeName = "index_id")]
        public int index_id { get; set; }

        /// <summary>
        /// 章节；如果是多个，用“，”号隔开
        /// </summary> 
        [XmlAttribute(AttributeName = "chapter_ids")]
        public string chapter_ids { get; set; }

        /// <summary>
        /// 关键词
        /// </summary> 
        [XmlAttribute(AttributeName = "keywords")]
        public string keywords { get; set; }

        [XmlAttribute(AttributeName = "resume")]
        public string resume { get; set; }

        /// <summary>
        /// In the commidity path type, year and source_type are written as 0, 0 and 2, and
        /// adaptive_type as the string 30.
        /// </summary>
        [XmlAttribute(AttributeName = "type")]
        public int type { get; set; }

        [XmlAttribute(AttributeName = "year")]
        public int year { get; set; }

        [XmlAttribute(AttributeName = "adaptive_type")]
        public string adaptive_type { get; set; }

        [XmlAttribute(AttributeName = "source_type")]
        public int source_type { get; set; }

        /// <summary>
        /// Left null in the commidity path, so the attribute is omitted.
        /// </summary>
        [XmlAttribute(AttributeName = "book_edition")]
        public string book_edition { get; set; }

        /// <summary>
        /// 修改状态者
        /// </summary> 
        [XmlAttribute(AttributeName = "s_state_operator")]
        public int s_state_operator { get; set; }

        /// <summary>
        /// 批量导入时修改状态者姓名
        /// </summary>
        [XmlAttribute(AttributeName = "s_state_operator_name")]
        public string s_state_operator_name { get; set; }

        /// <summary>
        /// 修改状态时间
        /// </summary> 
        [XmlAttribute(AttributeName = "s_state_time")]
        public string s_state_time { get; set; }

        /// <summary>
        /// Copied from the resource's chapter_name, alongside chapter_ids taken from its
        /// chapter_id.
        /// </summary>
        [XmlAttribute(AttributeName = "chapter_names")]
        public string chapter_names { get; set; }

        /// <summary>
        /// Holds the resource's commidity_platform_id in the commidity path.
        /// </summary>
        [XmlAttribute(AttributeName = "book_id")]
        public string book_id { get; set; }

        [XmlAttribute(AttributeName = "book_name")]
        public string book_name { get; set; }

        /// <summary>
        /// Each numeric id attribute from here to phase_id is parsed from the commidity's string
        /// field and set to -1 when that field is empty.
        /// </summary>
        [XmlAttribute(AttributeName = "publicsher_id")]
        public int publicsher_id { get; set; }

        [XmlAttribute(AttributeName = "publicsher")]
        public string publicsher { get; set; }

        [XmlAttribute(AttributeName = "fascicule_id")]
        public int fascicule_id { get; set; }

        [XmlAttribute(AttributeName = "fascicule")]
        public string fascicule { get; set; }

        [XmlAttribute(AttributeName = "grade_level_id")]
        public int grade_level_id { get; set; }

        [XmlAttribute(AttributeName = "grade_level")]
        public string grade_level { get; set; }

        [XmlAttribute(AttributeName = "subject_id")]
        public int subject_id { get; set; }

        [XmlAttribute(AttributeName = "subject")]
        public string subject { get; set; }

        [XmlAttribute(AttributeName = "phase_id")]
        public int phase_id { get; set; }

        [XmlAttribute(AttributeName = "phase")]
        public string phase { get; set; }

        /// <summary>
        /// Taken from the commidity, not from the resource.
        /// </summary>
        [XmlAttribute(AttributeName = "md5")]
        public string md5 { get; set; }

        /// <summary>
        /// knowledges, knowledge_ids and scores are null in the commidity path and therefore
        /// omitted.
        /// </summary>
        [XmlAttribute(AttributeName = "knowledges")]
        public string knowledges { get; set; }

        [XmlAttribute(AttributeName = "knowledge_ids")]
        public string knowledge_ids { get; set; }

        [XmlAttribute(AttributeName = "scores")]
        public string scores { get; set; }

        /// <summary>
        /// Receives the resource's last_chage_time.
        /// </summary>
        [XmlAttribute(AttributeName = "data_modified_time")]
        public string data_modified_time { get; set; }

        /// <summary>
        /// XmlElement on a list writes each item as its own adjuncte_list element with no wrapping
        /// element; TaskXmlService always adds exactly one.
        /// </summary>
        [XmlElement(ElementName = "adjuncte_list")]
        public List<adjuncte> adjunctes { get; set; }

        /// <summary>
        /// 创建资源的机构id
        /// </summary>
        [XmlAttribute(AttributeName = "creator_org_id")]
        public string creator_org_id
        {
            // Filled from the logged-in user's organisation in every MakeDscrpFile call rather
            // than from a parameter.
            get;
            set;
        }
        /// <summary>
        /// 创建资源的机构名称
        /// </summary>
        [XmlAttribute(AttributeName = "creator_org_name")]
        public string creator_org_name
        {
            get;
            set;
        }
    }
    #endregion

    #region adjuncte
    /// <summary>
    /// 资源附件
    /// </summary>
    [XmlRoot(ElementName = "adjuncte")]
    public class adjuncte
    {
        /// <summary>
        /// 资源名称
        /// </summary>
        [XmlAttribute(AttributeName = "filename")]
        public string filename { get; set; }

        /// <summary>
        /// 文件格式名称的后缀，如.doc,.rar等
        /// </summary>
        [XmlAttribute(AttributeName = "format_name")]
        public string format_name { get; set; }

        /// <summary>
        /// 文件格式 引用数据字典
        /// </summary>
        [XmlAttribute(AttributeName = "format")]
        public int format { get; set; }

        /// <summary>
        /// 素材格式 引用数据字典
        /// </summary>
        [XmlAttribute(AttributeName = "mediatype")]
        public int mediatype { get; set; }

        /// <summary>
        /// 素材格式名称
        /// </summary>
        [XmlAttribute(AttributeName = "mediatype_name")]
        public string mediatype_name { get; set; }

        /// <summary>
        /// 资源内容形式 引用数据字典
        /// </summary>
        [XmlAttribute(AttributeName = "type_content")]
        public string type_content { get; set; }

        /// <summary>
        /// 资源内容形式ID 引用数据字典
        /// </summary>
        [XmlAttribute(AttributeName = "type_content_id")]
        public int type_content_id { get; set; }

        /// <summary>
        /// 文件内容
        /// </summary>
        [XmlAttribute(AttributeName = "content")]
        public string content { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        [XmlAttribute(AttributeName = "size")]
        public long size { get; set; }
    }
    #endregion
}
