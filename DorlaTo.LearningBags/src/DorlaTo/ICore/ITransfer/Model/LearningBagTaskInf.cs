namespace DorlaTo.ICore.ITransfer.Model
{
    /// <summary>
    /// 一个学习袋文件的下载任务：文件id、所属作业、范围和传输控制块
    /// </summary>
    public class LearningBagTaskInf
    {
        /// <summary>
        /// 学习资料id
        /// </summary>
        public string FileId { get; set; }

        /// <summary>
        /// 所属作业（学习包）id，文件存在学习袋目录下的这个子目录里
        /// </summary>
        public string HomeworkId { get; set; }

        /// <summary>
        /// 页面给的范围（学习资料列表的scope）
        /// </summary>
        public string Scope { get; set; }

        /// <summary>
        /// 下载完成后的本地文件全名（下载中写到它加".temp"的文件）
        /// </summary>
        public string LocalFullFileName { get; set; }

        public FileTransferInf FileTransferInf { get; set; }
    }
}
