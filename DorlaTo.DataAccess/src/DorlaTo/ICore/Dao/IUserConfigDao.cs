using System.Collections.Generic;
using DorlaTo.Model.Database;

namespace DorlaTo.ICore.Dao
{
    /// <summary>
    /// 本地用户配置表(app_user_config)访问接口：用户配置、系统配置和工具箱工具
    /// </summary>
    public interface IUserConfigDao
    {
        /// <summary>
        /// 新增工具
        /// </summary>
        void AddTool(AppUserTool tool);

        /// <summary>
        /// 删除工具
        /// </summary>
        void DeleteTool(AppUserTool tool);

        /// <summary>
        /// 取全部工具
        /// </summary>
        IEnumerable<AppUserTool> GetAllTools();

        /// <summary>
        /// 批量保存工具的排序号
        /// </summary>
        int UpdateToolSort(List<AppUserTool> tools);

        /// <summary>
        /// 保存当前用户的配置（无登录用户时不保存）
        /// </summary>
        void SaveUserConfig(AppUserConfig configEntity);

        /// <summary>
        /// 读取当前用户的配置（无登录用户时返回 null）
        /// </summary>
        AppUserConfig GetDefaultUserConfig();

        /// <summary>
        /// 保存系统配置
        /// </summary>
        void SaveSystemConfig(AppSystemConfig configEntity);

        /// <summary>
        /// 读取系统配置，没有保存过时为默认值
        /// </summary>
        AppSystemConfig GetDefaultSystemConfig();
    }
}
