/*
 * Plain record that links a subject to a book by id and title, with a fixed group tag and a
 * library type string.
 */
namespace DorlaTo.Model.Database
{
    public class AppUserBookRef
    {
        public string ID { get; set; }
        public string Subject { get; set; }
        public string BookID { get; set; }
        public string BookTitle { get; set; }

        /// <summary>
        /// This property has no setter and a constant value, so every instance reports the same
        /// "bookref" group.
        /// </summary>
        public string Group { get { return "bookref"; } }

        /// <summary>
        /// 资源库类型（读取资源库头id:AD1419E1-8F46-46ff-7B40-C11D58DCD963，下载资源服务器库头id:AD1419E1-8F46-46ff-7B40-C11D58DCD964, 临时下载资源服务器地址)
        /// </summary>
        public string Type { get; set; }
    }
}
