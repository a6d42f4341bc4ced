/*
 * Student configuration for the caldario branch: the student common set with the class exercise
 * book, the wrong-question and score buttons and the video shelf hidden. "_caldario" is registered
 * only in ProductPrj's student set, so a teacher-type run with this branch falls back to
 * ProductRes_t_common.
 */
using log4net;

namespace DorlaTo.Define
{
    public class ProductRes_s_caldario : ProductRes_s_common
    {
        #region 进入授课环境设置

        #endregion
        #region 主界面配置
        /// <summary>
        /// 班级练习本是否显示
        /// </summary>
        public override bool btnNavXieZuoYe_IndexVisible
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 查错题是否显示
        /// </summary>
        public override bool btnNavChaCuoTi_IndexVisible
        {
            get
            {
                // The class (BanJi) button stays visible here, unlike in alvorioselftest.
                return false;
            }
        }
        /// <summary>
        /// 成绩是否显示
        /// </summary>
        public override bool btnNavChengJi_IndexVisible
        {
            get
            {
                return false;
            }
        }
        #endregion
        #region 我的导航
        /// 是否显示我的导航书架——>视频
        /// </summary>
        public override bool btnNavVideo_ShelfVisible
        {
            get
            {
                return false;
            }
        }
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
                // Makes AllTypes begin "STUDENT_caldario_".
                return "caldario";
            }
        }
        #endregion
    }
}
