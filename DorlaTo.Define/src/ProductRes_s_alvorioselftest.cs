/*
 * Student configuration for the alvorioselftest branch, found under "productRes_alvorioselftest"
 * in ProductPrj's student set. That set is used when the product type is neither teacher nor
 * localteachs. The class inherits the executable names and the non-maximised blackboard from
 * ProductRes_s_common. It turns off the main toolbar section, the class exercise book, class and
 * score buttons, the download manager, the video and multimedia shelves and the shop button. Its
 * login page drops the avatar and button text and moves the form down by 75, and AllTypes begins
 * "STUDENT_alvorioselftest_".
 */
namespace DorlaTo.Define
{
    public class ProductRes_s_alvorioselftest : ProductRes_s_common
    {
        #region 进入授课环境设置

        #endregion

        #region 主界面配置
            /// <summary>
        /// 主界面是否显示我的考中(暂定)版块
        /// </summary>
        public override bool btnNav_IndexVisible
        {
            get
            {
                return false;
            }
        }
  
        /// <summary>
        /// 班级练习本是否显示
        /// </summary>
        public override bool btnNavXieZuoYe_IndexVisible
        {
            get
            {
                // XieZuoYe, BanJi and ChengJi are hidden here while XueZhiShi and ShuCheng stay
                // true from the base; alvorioteachtest does the reverse.
                return false;
            }
        }
        /// <summary>
        /// 班级是否显示
        /// </summary>
        public override bool btnNavBanJi_IndexVisible
        {
            get
            {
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
        /// <summary>
        /// 主工具栏按钮数量
        /// </summary>
        public override int NumbtnNav_Index
        {
            get
            {
                return 3;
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
                return "学习自测系统  学生端";
            }
        }
        #region 我的导航
        /// 是否显示我的导航内下载管理按钮
        /// </summary>
        public override bool btnNav_DownManageVisible
        {
            get
            {
                return false;
            }
        }
        /// 是否显示我的导航书架——>视频
        /// </summary>
        public override bool btnNavVideo_ShelfVisible
        {
            get
            {
                return false;
            }
        }
        /// 是否显示我的导航书架——>多媒体
        /// </summary>
        public override bool btnNavDuoMeiTi_ShelfVisible
        {
            get
            {
                return false;
            }
        }
        /// 是否显示我的导航栏书店按钮
        /// </summary>
        public override bool btnNav_bookShopVisible
        {
            get
            {
                // Hides the shop button, but the inner shop flags for books and teaching aids
                // remain true from the base.
                return false;
            }
        }


        /// 是否显示书店视频书店按钮
        /// </summary>
        public override bool btnNavViode_bookShopVisible
        {
            get
            {
                return false;
            }
        }

        /// 是否显示我的导航栏书店首页素材搬家按钮
        /// </summary>
        public override bool contentSXmove_bookShopVisible
        {
            get
            {
                // Also hides the material-moving entry on the shop home page; the exercise-set
                // entry stays visible.
                return false;
            }
        }

        #endregion
        #region 登录界面
        /// <summary>
        /// 是否显示登录界面头像
        /// </summary>
        public override bool HeadIco_login
        {
            get
            {
                // Goes with the Point_login value of 75 below, instead of the base 0.
                return false;
            }
        }

        /// <summary>
        /// 下移
        /// </summary>
        public override int Point_login
        {
            get
            {
                return 75;
            }
        }
            /// <summary>
        /// 登录页面输入框标签密码输入框文字颜色
        /// </summary>
        public override string lblPasswordColor_login
        {
            get
            {
                // Label and border share "#7c6241"; the login button uses "#F5F7F9" and shows no
                // text.
                return "#7c6241";
            }
        }
        /// <summary>
        /// 登录页面输入框borde颜色配置
        /// </summary>
        public override string bordaccountColor_login
        {
            get
            {
                return "#7c6241";
            }
        }
        /// <summary>
        /// 登录按钮的颜色
        /// </summary>
        public override string btnloginColor_login
        {
            get
            {
                return "#F5F7F9";
            }
        }
        /// <summary>
        /// 登录按钮是否显示文字
        /// </summary>
        public override bool btnloginVisibleText_login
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
                // Uses the same key values as the student common set, so in AllTypes only the
                // branch part differs.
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
                // Matches the key suffix under which ProductPrj registers this class.
                return "alvorioselftest";
            }
        }
        #endregion

    }
}
