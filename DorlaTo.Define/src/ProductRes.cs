/*
 * Defines the default for every resource setting the UI reads: visibility flags, login colours,
 * toolbar positions and sizes, executable names, page paths and keys. Each member is a virtual
 * read-only property returning a constant. Each ProductRes_* class overrides only what differs for
 * its product and branch, so any setting left alone keeps the value given here. ProductPrj creates
 * one of these subclasses at start-up and exposes it as Resource. AllTypes is the only derived
 * value: it joins four other properties through virtual calls, so a subclass changes it just by
 * overriding those parts.
 */
using System.Drawing;

namespace DorlaTo.Define
{
    /// <summary>
    /// 项目资源接口定义
    /// </summary>
    public class ProductRes:IProductRes, IProductClass
    {
        #region 学生端系统管理通用配置
        /// <summary>
        /// Defaults to true; the student alvorioteachtest set overrides it to false.
        /// </summary>
        public virtual bool SheZhiHelpe_IndexVisible
        {
            get
            {
                return true;
            }
        }
        #region  关于资源
        /// 关于标题头说明文字
        /// </summary>
        public virtual string Title_AboutTxt
        {
            // Empty by default, so the about header shows no text unless a branch supplies a
            // title.
            get
            {
                return "";
            }
        }
        #endregion

        #endregion
        #region 我的导航
        /// 是否显示我的导航内下载管理按钮
        /// </summary>
        public virtual bool btnNav_DownManageVisible
        {
            // All navigation flags in this region default to true. Branches hide buttons by
            // overriding single flags to false.
            get
            {
                return true;
            }
        }
        /// 是否显示我的导航栏书架按钮
        /// </summary>
        public virtual bool btnNav_ShelfVisible
        {
            get
            {
                return true;
            }
        }
        /// 是否显示我的导航书架——>书籍
        /// </summary>
        public virtual bool btnNavBook_ShelfVisible
        {
            get
            {
                return true;
            }
        }
        /// 是否显示我的导航书架——>教辅
        /// </summary>
        public virtual bool btnNavJiaoFu_ShelfVisible
        {
            get
            {
                return true;
            }
        }
        /// 是否显示我的导航书架——>视频
        /// </summary>
        public virtual bool btnNavVideo_ShelfVisible
        {
            get
            {
                return true;
            }
        }
        /// 是否显示我的导航书架——>多媒体
        /// </summary>
        public virtual bool btnNavDuoMeiTi_ShelfVisible
        {
            get
            {
                return true;
            }
        }
        /// 是否显示书店应用
        /// 是否显示我的导航栏书店按钮
        /// </summary>
        public virtual bool btnNav_bookShopVisible
        {
            get
            {
                return true;
            }
        }
        /// 是否显示书店教材书店
        /// </summary>
        public virtual bool btnNavBook_bookShopVisible
        {
            get
            {
                return true;
            }
        }
        /// 是否显示书店教辅书店按钮
        /// </summary>
        public virtual bool btnNavJiaoFu_bookShopVisible
        {
            get
            {
                return true;
            }
        }
        /// 是否显示书店视频书店按钮
        /// </summary>
        public virtual bool btnNavViode_bookShopVisible
        {
            get
            {
                return true;
            }
        }
        /// 是否显示我的导航栏书店首页素材搬家按钮
        /// </summary>
        public virtual bool contentSXmove_bookShopVisible
        {
            get
            {
                return true;
            }
        }
        /// 是否显示我的导航栏书店首页习题集按钮
        /// </summary>
        public virtual bool contentxitiji_bookShopVisible
        {
            get
            {
                return true;
            }
        }

        #endregion
        #region 登录界面
        /// <summary>
        /// 是否显示登录界面头像
        /// </summary>
        public virtual bool HeadIco_login
        {
            // The student alvorio branches hide the avatar and move the form down with
            // Point_login.
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 下移
        /// </summary>
        public virtual int Point_login
        {
            // Downward offset for the login form. 0 keeps the default position; both alvorio
            // student branches use 75.
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// 登录页面输入框标签密码输入框文字颜色
        /// </summary>
        public virtual string lblPasswordColor_login
        {
            // Colours are "#RRGGBB" hex strings. The label and border colours share one value, and
            // the branches override both together.
            get
            {
                return "#4499C6";
            }
        }
        /// <summary>
        /// 登录页面输入框borde颜色配置
        /// </summary>
        public virtual string bordaccountColor_login
        {
            get
            {
                return "#4499C6";
            }
        }
        /// <summary>
        /// 登录按钮的颜色
        /// </summary>
        public virtual string btnloginColor_login
        {
            // A light green by default; the alvorio student branches use "#F5F7F9" and also hide
            // the button text.
            get
            {
                return "#B8D70F";
            }
        }
        /// <summary>
        /// 登录按钮是否显示文字
        /// </summary>
        public virtual bool btnloginVisibleText_login
        {
            get
            {
                return true;
            }
        }

        #endregion
        #region 课堂界面
        /// <summary>
        /// 是否显示课堂待授课内问答按钮
        /// </summary>
        public virtual bool btnWenDa_ClassVisible
        {
            // All classroom flags default to true; only by overriding them does a branch hide a
            // classroom button.
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 是否显示课堂待授课内分享按钮
        /// </summary>
        public virtual bool btnShare_ClassVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 是否显示课堂待授课内笔记按钮
        /// </summary>
        public virtual bool btnNote_ClassVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 是否显示课堂界面头像
        /// </summary>
        public virtual bool HeadIco_ClassVisible
        {
            get
            {
                return true;
            }
        }
        #endregion
        #region 教师主界面
        /// <summary>
        /// 是否显示主界面分类状态下的主工具栏
        /// </summary>
        public virtual bool btnNav_IndexVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 班级练习本是否显示
        /// </summary>
        public virtual bool btnNavXieZuoYe_IndexVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 学之识是否显示
        /// </summary>
        public virtual bool btnNavXueZhiShi_IndexVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 书城是否显示
        /// </summary>
        public virtual bool btnNavShuCheng_IndexVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 查错题是否显示
        /// </summary>
        public virtual bool btnNavChaCuoTi_IndexVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 班级是否显示
        /// </summary>
        public virtual bool btnNavBanJi_IndexVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 成绩是否显示
        /// </summary>
        public virtual bool btnNavChengJi_IndexVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 是否下载管理理工具栏
        /// </summary>
        public virtual bool tlsDown_IndexVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 学习袋是否显示
        /// </summary>
        public virtual bool btnNavXuexidai_indexVisible
        {
            // Unlike the other index flags, this one defaults to false; common4x switches it on.
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 主工具栏按钮数量
        /// </summary>
        public virtual int NumbtnNav_Index
        {
            // Branches that hide toolbar buttons lower this count to match. Example:
            // alvorioselftest hides three of them and uses 3.
            get
            {
                return 7;
            }
        }

        /// <summary>
        /// 主界面主色调配置（0：粉色，1：灰色，2：绿色,3灰色白复选框）
        /// </summary>
        public virtual string BackColorMain_SIndex
        {
            get
            {
                // Returned as a string code rather than a number; the default is "1".
                return "1";
            }
        }
        /// <summary>
        /// 告诉系统黑板界面是否要通过授课界面置顶
        /// </summary>
        public virtual bool isMax_BlackBord
        {
            get
            {
                // The teacher common set also returns true; the student common sets return false.
                return true;
            }
        }
        /// <summary>
        /// 黑板exe的名称
        /// </summary>
        public virtual string BlackBordEXEName
        {
            get
            {
                // A plain file name. The student and teacher common sets replace it with names
                // prefixed by their product.
                return "DorlaTo.BlackBord.exe";
            }
        }
        /// <summary>
        /// 打开授课界面的EXE名称
        /// </summary>
        public virtual string MainEXEName
        {
            get
            {
                // Has no ".exe" suffix, unlike BlackBordEXEName.
                return "Teacher.DorlaTo.Start";
            }
        }

        /// <summary>
        /// 课件库是否显示
        /// </summary>
        public virtual bool btnNavKeJian_IndexVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 消息按钮是否显示
        /// </summary>
        public virtual bool tlsmessage_IndexVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 帐号按钮是否显示
        /// </summary>
        public virtual bool btnaccount_IndexVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 班级管理按钮是否显示
        /// </summary>
        public virtual bool btnClass_IndexVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 作业管理是否显示
        /// </summary>
        public virtual bool btnHomework_IndexVisible
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 课件库
        /// </summary>
        public virtual int btnNavKejian_IndexPointX
        {
            get
            {
                // First toolbar group: shelf 444, shop 545, courseware 646, homework 747 and class
                // 848. These are evenly spaced 101 apart, which is the button width 80 plus a gap
                // of 21. The wide-button teacher branches use 477, 654 and 831 instead: a step of
                // 177, which is 156 plus the same 21.
                return 646;
            }
        }
        /// <summary>
        /// 书城
        /// </summary>
        public virtual int btnNavShuCheng_IndexPointX
        {
            get
            {
                return 545;
            }
        }
        /// <summary>
        /// 班级
        /// </summary>
        public virtual int btnNavBanJi_IndexPointX
        {
            get
            {
                return 848;
            }
        }
        /// <summary>
        /// 作业
        /// </summary>
        public virtual int btnNavZuoYe_IndexPointX
        {
            get
            {
                return 747;
            }
        }
        /// <summary>
        /// 书架
        /// </summary>
        public virtual int btnShuJia_IndexPointX
        {
            get
            {
                return 444;
            }
        }
        /// <summary>
        /// 帐号或登录
        /// </summary>
        public virtual int btnAccount_IndexPointX
        {
            get
            {
                // Second group: account 649, download 699, message 742, tools 785, feedback 828
                // and settings 878, in steps of 50, 43, 43, 43 and 50.
                return 649;
            }
        }
        /// <summary>
        /// 下载管理
        /// </summary>
        public virtual int btnDown_IndexPointX
        {
            get
            {
                return 699;
            }
        }
        /// <summary>
        /// 消息
        /// </summary>
        public virtual int btnmessage_IndexPointX
        {
            get
            {
                return 742;
            }
        }
        /// <summary>
        /// 常用工具箱
        /// </summary>
        public virtual int btntool_IndexPointX
        {
            get
            {
                return 785;
            }
        }
        /// <summary>
        /// 教学资源反馈
        /// </summary>
        public virtual int btnfankuai_IndexPointX
        {
            get
            {
                return 828;
            }
        }
        /// <summary>
        /// 系统设置X
        /// </summary>
        public virtual int btnSz_IndexPointX
        {
            get
            {
                return 878;
            }
        }
        /// <summary>
        /// 按钮的SIzhe
        /// </summary>
        public virtual Size btn_IndexSize
        {
            get
            {
                // Width 80, height 96. Together with the 21 gap this gives the 101 step of the
                // first toolbar group.
                return new Size(80, 96);
            }
        }
        /// <summary>
        /// 按扭的顶部左边
        /// </summary>
        public virtual int btn_IndexTop
        {
            get
            {
                // Top offset of the toolbar buttons; the wide-button teacher branches double it to
                // 20.
                return 10;
            }
        }
        /// <summary>
        /// 主工具导航按钮选择时颜色
        /// </summary>
        public virtual string btnNavNormalForColor
        {
            get
            {
                // A hex colour string; the wide-button teacher branches replace it with "#7d663c".
                return "#564d44";
            }
        }
        #endregion


        #region 键值
        /// <summary>
        /// 作业页面样式
        /// </summary>
        public virtual string HomeWorkStyle
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// 作业地址
        /// </summary>
        public virtual string HomeworkUrl
        {
            get
            {
                // Page paths are relative, with no leading slash. Common4x replaces them with its
                // own paths and adds type=v4 query strings.
                return "hwSt/homework.html";
            }
        }

        /// <summary>
        /// 班级页面地址
        /// </summary>
        public virtual string ClassUrl
        {
            // Empty by default; common4x supplies a class page path.
            get { return ""; }
        }

        /// <summary>
        /// 错题集
        /// </summary>
        public virtual string ErrorNoteUrl
        {
            get
            {
                return "hwSt/error-sheet.html";
            }
        }

        /// <summary>
        /// 成绩页面
        /// </summary>
        public virtual string ScoreUrl
        {
            get
            {
                return "homework/homeworkSta.do";
            }
        }

        /// <summary>
        /// 配置appkey
        /// </summary>
        public virtual string appKey
        {
            get
            {
                // appKey, platformKey, ProductType and BranchType are all empty here, and all four
                // feed AllTypes.
                return "";
            }
        }
        /// <summary>
        /// 配置平台key
        /// </summary>
        public virtual string platformKey
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// 配置应用的类型
        /// </summary>
        public virtual string ProductType
        {
            get
            {
                // A string, separate from the ProductType enum held by ProductPrj. Subclasses
                // return upper-case names such as "STUDENT" or "TEACHER".
                return "";
            }
        }
        /// <summary>
        /// 配置应用的分支
        /// </summary>
        public virtual string BranchType
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// 循环几个列表
        /// </summary>
        public virtual string AllTypes
        {
            get
            {
                // Joins four parts with underscores through virtual calls, so subclass overrides
                // take effect. With the empty base values the result is "___", three underscores.
                // For ProductRes_s_caldario it begins "STUDENT_caldario_", followed by
                // platformKey, "_" and appKey.
                return this.ProductType+"_"+BranchType+"_"+platformKey+"_"+appKey;
            }
        }
     
        #endregion
    }
}
