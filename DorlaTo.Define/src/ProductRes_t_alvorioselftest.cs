/*
 * Teacher configuration for the alvorioselftest branch. It is ProductRes_t_common with BranchType
 * "alvorioselftest", and its keys repeat the teacher common values. All UI settings are inherited,
 * and only AllTypes changes, now beginning "TEACHER_alvorioselftest_".
 */
namespace DorlaTo.Define
{
    public class ProductRes_t_alvorioselftest : ProductRes_t_common
    {
        #region 进入授课环境设置

        #endregion
        #region 键值
        /// <summary>
        /// 配置appkey
        /// </summary>
        public override string appKey
        {
            get
            {
                return "YOUR_APP_KEY";
            }
        }
        /// <summary>
        /// 配置平台key
        /// </summary>
        public override string platformKey
        {
            get
            {
                return "YOUR_PLATFORM_KEY";
            }
        }
        /// <summary>
        /// 配置应用的类型
        /// </summary>
        public override string ProductType
        {
            get
            {
                return "TEACHER";
            }
        }
        /// <summary>
        /// 配置应用的分支
        /// </summary>
        public override string BranchType
        {
            get
            {
                // Matches the "_alvorioselftest" suffix that ProductPrj registers in its teacher
                // set.
                return "alvorioselftest";
            }
        }
        #endregion

    }
}
