/*
 * Baseline teacher configuration, registered under the plain "productRes" key in ProductPrj's
 * teacher set. Any branch without a teacher entry, such as caldario, common4x or cysavel, gets
 * this class. It keeps the blackboard maximised and names the Teacher-prefixed executables.
 */
namespace DorlaTo.Define
{
    public class ProductRes_t_common : ProductRes
    {
        #region 进入授课环境设置
        /// <summary>
        /// 主界面授课界面是否设置成固定在--黑板--之下
        /// </summary>
        public override bool isMax_BlackBord
        {
            // Same as the ProductRes default; the student sets return false.
            get { return true; }
        }
        #endregion
        #region 系统管理配置
        #endregion
        /// <summary>
        /// 黑板exe的名称
        /// </summary>
        public override string BlackBordEXEName
        {
            get
            {
                return "Teacher.DorlaTo.BlackBord.exe";
            }
        }
        /// <summary>
        /// 打开授课界面的EXE名称
        /// </summary>
        public override string MainEXEName
        {
            get
            {
                // Same value as the ProductRes default.
                return "Teacher.DorlaTo.Start";
            }
        }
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
                // Common is the fallback branch, so AllTypes begins "TEACHER_common_" for every
                // branch that falls back here.
                return "common";
            }
        }
        #endregion
    }
}
