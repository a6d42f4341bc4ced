/*
 * Student configuration for the alvorioteachtest branch, registered in ProductPrj's student set.
 * It hides the main toolbar section, XueZhiShi, the shop and the download toolbar, and reduces the
 * toolbar count to 4. It also hides the whole bookshelf with all its entries, the shop's inner
 * entries, and the in-class Q&A, share and note buttons and avatar. The system settings help entry
 * is off and the colour code is "8". The login page uses the same layout as the selftest branch,
 * with green "#549076" for label and border.
 */
namespace DorlaTo.Define
{
    public class ProductRes_s_alvorioteachtest : ProductRes_s_common
    {
        #region 进入授课环境设置

        #endregion
        #region 系统管理配置
        #endregion
        #region 主界面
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
        /// 学之识是否显示
        /// </summary>
        public override bool btnNavXueZhiShi_IndexVisible
        {
            get
            {
                // XueZhiShi and ShuCheng are hidden while XieZuoYe, BanJi and ChengJi stay true
                // from the base, the opposite of alvorioselftest.
                return false;
            }
        }
        /// <summary>
        /// 书城是否显示
        /// </summary>
        public override bool btnNavShuCheng_IndexVisible
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 是否下载管理理工具栏
        /// </summary>
        public override bool tlsDown_IndexVisible
        {
            get
            {
                // Hides the download toolbar on the index page as well as the download manager
                // button in navigation below.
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
                // Four toolbar buttons instead of the default 7.
                return 4;
            }
        }
        /// <summary>
        /// 系统设置
        /// </summary>
        public override bool SheZhiHelpe_IndexVisible
        {
            get
            {
                // Switches off the flag that ProductRes enables by default.
                return false;
            }
        }
        /// <summary>
        /// Passed on as a string code; the base returns "1".
        /// </summary>
        public override string BackColorMain_SIndex
        {
            get
            {
                return "8";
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
                return "教学测评系统  学生端";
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
        /// 是否显示我的导航栏书架按钮
        /// </summary>
        public override bool btnNav_ShelfVisible
        {
            get
            {
                // Every shelf flag, including the shelf button itself, is false in this branch.
                return false;
            }
        }
        /// 是否显示我的导航书架——>书籍
        /// </summary>
        public override bool btnNavBook_ShelfVisible
        {
            get
            {
                return false;
            }
        }
        /// 是否显示我的导航书架——>教辅
        /// </summary>
        public override bool btnNavJiaoFu_ShelfVisible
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
                // The shop button and all its inner book, teaching-aid and video entries are
                // false.
                return false;
            }
        }
        /// 是否显示书店教材书店
        /// </summary>
        public override bool btnNavBook_bookShopVisible
        {
            get
            {
                return false;
            }
        }
        /// 是否显示书店教辅书店按钮
        /// </summary>
        public override bool btnNavJiaoFu_bookShopVisible
        {
            get
            {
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
        #endregion
        #region 登录界面
        /// <summary>
        /// 是否显示登录界面头像
        /// </summary>
        public override bool HeadIco_login
        {
            get
            {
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
                // The same downward shift as alvorioselftest, paired with the hidden avatar.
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
                // Label and border share "#549076"; the login button uses "#F5F7F9" and shows no
                // text.
                return "#549076";
            }
        }
        /// <summary>
        /// 登录页面输入框borde颜色配置
        /// </summary>
        public override string bordaccountColor_login
        {
            get
            {
                return "#549076";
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
        #region 课堂界面
        /// <summary>
        /// 是否显示课堂待授课内问答按钮
        /// </summary>
        public override bool btnWenDa_ClassVisible
        {
            get
            {
                // All four classroom flags are off here, while the other student sets inherit
                // true.
                return false;
            }
        }
        /// <summary>
        /// 是否显示课堂待授课内分享按钮
        /// </summary>
        public override bool btnShare_ClassVisible
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 是否显示课堂待授课内笔记按钮
        /// </summary>
        public override bool btnNote_ClassVisible
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 是否显示课堂界面头像
        /// </summary>
        public override bool HeadIco_ClassVisible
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
                // Uses the same key values as the student common set.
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
                return "alvorioteachtest";
            }
        }
        #endregion

    }
}
