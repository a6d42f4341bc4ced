using DorlaTo.Model.NetworkModel;

namespace DorlaTo.ICore.Bus
{
    /// <summary>
    /// 资源袋（学习包）业务接口
    /// </summary>
    public interface ILearningBag
    {
        /// <summary>
        /// 删除学习资料
        /// </summary>
        bool DeleteLearningBag(string fileID);

        /// <summary>
        /// 保存学习资料（下载计数）
        /// </summary>
        bool SaveLearningBag(string fileID);

        /// <summary>
        /// 设备（文件服务器）信息
        /// </summary>
        DeviceInfo GetDeviceinfo();

        /// <summary>
        /// 我的班级列表（失败时为null）
        /// </summary>
        ClassList GetClassList();

        /// <summary>
        /// 班级的学习资料（一页），服务器返回的JSON（失败时为null）
        /// </summary>
        string GetLearningBagData(string classID, int cpage, string subjectID, int scoup = 0);
    }
}
