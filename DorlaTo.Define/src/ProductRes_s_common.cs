/*
 * Baseline student configuration, registered under the plain "productRes" key in ProductPrj's
 * student set and used for any branch without its own student entry. It differs from ProductRes
 * only in its non-maximised blackboard, its Student-prefixed executable names and its keys. Most
 * of the student branch classes derive from it.
 */
namespace DorlaTo.Define
{
    public class ProductRes_s_common : ProductRes
    {
        #region 进入授课环境设置
        /// <summary>
        /// 主界面授课界面显示方式
        /// </summary>
        public override bool isMax_BlackBord
        {
            // The student sets return false where the base and the teacher common set return true.
            get { return false; }
        }
        #endregion
        /// <summary>
        /// 黑板exe的名称
        /// </summary>
        public override string BlackBordEXEName
        {
            get
            {
                // Student-prefixed, unlike the base name "DorlaTo.BlackBord.exe".
                return "Student.DorlaTo.BlackBord.exe";
            }
        }
        /// <summary>
        /// 打开授课界面的EXE名称
        /// </summary>
        public override string MainEXEName
        {
            get
            {
                return "Student.DorlaTo.Start";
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
                return "STUDENT";
            }
        }
        /// <summary>
        /// 配置应用的分支
        /// </summary>
        public override string BranchType
        {
            get
            {
                // Common is also the branch ProductPrj uses when versiontype.config is absent.
                return "common";
            }
        }
        #endregion
    }
}
