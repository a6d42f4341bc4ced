/*
 * Teacher configuration for the common2x branch. It hides the class-management and
 * homework-management buttons and widens the toolbar buttons to 156 by 82 with a top offset of 20.
 * It moves shelf, shop and courseware to 477, 654 and 831 and the settings button to 879, and sets
 * its own navigation colour and about title. Other settings come from ProductRes_t_common.
 */
using System.Drawing;

namespace DorlaTo.Define
{
    public class ProductRes_t_common2x : ProductRes_t_common
    {
        #region 进入授课环境设置

        #endregion
        #region 主界面
        /// <summary>
        /// 班级管理按钮是否显示
        /// </summary>
        public override bool btnClass_IndexVisible
        {
            get
            {
                // The class and homework management buttons are hidden; the base X positions for
                // class (848) and homework (747) are not overridden.
                return false;
            }
        }
        /// <summary>
        /// 作业管理是否显示
        /// </summary>
        public override bool btnHomework_IndexVisible
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 系统设置X
        /// </summary>
        public override int btnSz_IndexPointX
        {
            get
            {
                // One more than the base value of 878.
                return 879;
            }
        }
        /// <summary>
        /// 书架
        /// </summary>
        public override int btnShuJia_IndexPointX
        {
            get
            {
                // 477, 654 and 831 form a step of 177: the new width 156 plus the same 21 gap as
                // the base layout, where 80 + 21 = 101.
                return 477;
            }
        }
        /// <summary>
        /// 书城
        /// </summary>
        public override int btnNavShuCheng_IndexPointX
        {
            get
            {
                return 654;
            }
        }
        /// <summary>
        /// 课件库
        /// </summary>
        public override int btnNavKejian_IndexPointX
        {
            get
            {
                return 831;
            }
        }
        /// <summary>
        /// 按钮的SIzhe
        /// </summary>
        public override Size btn_IndexSize
        {
            get
            {
                // Almost twice the base width (156 against 80) but lower (82 against 96).
                return new Size(156, 82);
            }
        }
        /// <summary>
        /// 按扭的顶部左边
        /// </summary>
        public override int btn_IndexTop
        {
            get
            {
                // Twice the base top offset of 10.
                return 20;
            }
        }
        /// <summary>
        /// 主工具导航按钮选择时颜色
        /// </summary>
        public override string btnNavNormalForColor
        {
            get
            {
                // Replaces the base "#564d44".
                return "#7d663c";
            }
        }
        #endregion
        /// <summary>
        /// 关于标题头说明文字
        /// </summary>
        public override string Title_AboutTxt
        {
            get
            {
                // Replaces the empty base title.
                return "数字化教学应用系统V2";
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
                // Matches the "_common2x" suffix that ProductPrj registers in its teacher set.
                return "common2x";
            }
        }
        #endregion

    }
}
