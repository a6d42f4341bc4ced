namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 资源平台搜索结果中的一条资源（服务器返回的JSON字段名）
    /// </summary>
    public class ResourceSearchVo
    {
        public string resource_id { get; set; }
        public string title { get; set; }
        /// <summary>
        /// 格式（扩展名）
        /// </summary>
        public string format_name { get; set; }
        /// <summary>
        /// 内容类型
        /// </summary>
        public string type_content { get; set; }
        public string type_content_id { get; set; }
        /// <summary>
        /// 提供者名称
        /// </summary>
        public string shiper { get; set; }
        public long shipper_id { get; set; }
        /// <summary>
        /// 下载地址，多个地址以$分隔
        /// </summary>
        public string DownLoadUrl { get; set; }
    }
}
