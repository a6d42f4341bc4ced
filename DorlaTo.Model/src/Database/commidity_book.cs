/*
 * Book metadata record keyed by id and platform_id, holding the ISBN, publisher, creator,
 * language, page details and version links. Copy overwrites this instance with every mapped
 * property of another object through EmitMapper, so callers keep the same reference while its
 * contents change.
 */
using System;
using EmitMapper;

namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 图书资源表（Model层）
    /// </summary>
    public class commidity_book : IEntity
    {
        /// <summary>
        /// 复制一个commidity_book对象
        /// </summary>
        /// <param name="comEx"></param>
        public void Copy(commidity_book comEx)
        {
            // The mapper for this type pair is taken from ObjectMapperManager.DefaultInstance each
            // time Copy is called.
            var maper = ObjectMapperManager.DefaultInstance.GetMapper<commidity_book, commidity_book>();
            maper.Map(comEx, this);
        }

        /// <summary>
        /// 图书资源ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 平台ID
        /// </summary>
        public string platform_id { get; set; }
        /// <summary>
        /// 标准书号
        /// </summary>
        public string isbn { get; set; }
        /// <summary>
        /// 出版社书摘，内容简介
        /// </summary>
        public string publisher_book_description { get; set; }
        /// <summary>
        /// 图书出版时间
        /// </summary>
        public Int64 printed_time { get; set; }
        /// <summary>
        /// 图书出版社名称
        /// </summary>
        public string printedinfo { get; set; }
        /// <summary>
        /// 图书出版社id
        /// </summary>
        public string printedinfo_id { get; set; }
        /// <summary>
        /// 图书出版社时间
        /// </summary>
        public string main_creator { get; set; }
        /// <summary>
        /// 图书语言
        /// </summary>
        public string language { get; set; }
        /// <summary>
        /// 图书标题
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 图书权限
        /// </summary>
        public string rightinfo { get; set; }
        /// <summary>
        /// 图书大小
        /// </summary>
        public string pagesize { get; set; }
        /// <summary>
        /// 图书页数
        /// </summary>
        public Int64 pagecount { get; set; }
        /// <summary>
        /// 默认显示页
        /// </summary>
        public Int64 def_page_index { get; set; }
        /// <summary>
        /// 内容起始页索引
        /// </summary>
        public Int64 content_page_index { get; set; }
        /// <summary>
        /// has_version, replaced_by, replaces, version_of, leaner and uri are free strings. This
        /// class does not check them or link them to other records.
        /// </summary>
        public string has_version { get; set; }
        public string replaced_by { get; set; }
        public string replaces { get; set; }
        public string version_of { get; set; }
        public string leaner { get; set; }
        public string uri { get; set; }
    }
}
