/*
 * Process-wide state reached through GlobalVariant.Instance. It holds the product project, the
 * logged-in user and configs, the shell window, the open books, the player slots, lists of open
 * windows, and the per-user folder paths. Properties are plain storage with no change
 * notification, so callers must set them in order. For example, User must be set before any user
 * folder path is read, since every one is built from UserDir and User.id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DorlaTo.Define;
using DorlaTo.Model.Database;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Common.Global
{
    /// <summary>
    /// 程序全局变量：产品项目、当前用户、配置、主窗体及当前用户的目录
    /// （程序目录\user\用户id\下的book、mbook、resource等）
    /// </summary>
    public class GlobalVariant
    {
        /// <summary>
        /// The implicit public constructor still allows other instances, each with separate state;
        /// Instance is the shared one.
        /// </summary>
        private static readonly GlobalVariant _instance = new GlobalVariant();

        private ProductPrj _productProject;

        public static GlobalVariant Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 课堂页面类型，1或2打开教师页面
        /// </summary>
        public static int pageType;

        /// <summary>
        /// 产品项目，首次读取时创建
        /// </summary>
        public ProductPrj ProductProject
        {
            // The first read creates a default ProductPrj unless one was set; assigning null makes
            // the next read create a fresh one.
            get { return _productProject ?? (_productProject = new ProductPrj()); }
            set { _productProject = value; }
        }

        /// <summary>
        /// 应用类型名称（Student、Teacher…），也是插件dll的前缀
        /// </summary>
        public string ApplicationTypeName
        {
            // Reads through ProductProject, so it never sees a null project.
            get { return ProductProject.ProjectType; }
        }

        #region 用户与配置
        /// <summary>
        /// 当前登录用户
        /// </summary>
        public app_user User { get; set; }

        /// <summary>
        /// 当前用户在平台上的信息（登录后同步）
        /// </summary>
        public DorlaTo.Platform.Core.Parameters.UserinfoSysResult Userinfo { get; set; }

        /// <summary>
        /// 系统配置
        /// </summary>
        public AppSystemConfig SystemConfig { get; set; }

        /// <summary>
        /// 当前用户配置
        /// </summary>
        public AppUserConfig UserConfig { get; set; }

        /// <summary>
        /// 主窗体
        /// </summary>
        public IView Shell { get; set; }
        #endregion

        #region 当前打开的书
        /// <summary>
        /// 当前教材/教辅的商品信息
        /// </summary>
        public commidity BookAttribute { get; set; }

        /// <summary>
        /// 当前教材/教辅
        /// </summary>
        public commidity_book Book { get; set; }

        /// <summary>
        /// 当前多媒体书的商品信息
        /// </summary>
        public commidity MbookAttribute { get; set; }

        /// <summary>
        /// 当前多媒体书
        /// </summary>
        public commidity_book Mbook { get; set; }
        #endregion

        #region Flash播放器
        /// <summary>
        /// 下一个要创建的播放器名称（FlashPlayer1/FlashPlayer2）
        /// </summary>
        public string PlayerName { get; set; }

        /// <summary>
        /// Untyped slots for the two players named by PlayerName; the code here only stores them.
        /// </summary>
        public object Player1 { get; set; }

        public object Player2 { get; set; }

        public bool Player1Loaded { get; set; }

        public bool Player2Loaded { get; set; }
        #endregion

        #region 窗体列表
        /// <summary>
        /// Readonly collections: callers change their contents but cannot replace them, so
        /// references handed out stay current.
        /// </summary>
        private readonly List<object> _preViewList = new List<object>();
        private readonly Dictionary<string, Form> _fullFormList = new Dictionary<string, Form>();

        /// <summary>
        /// 打开着的资源预览窗体
        /// </summary>
        public List<object> PreViewList
        {
            get { return _preViewList; }
        }

        /// <summary>
        /// 最大化（全屏）窗体，键为模块名
        /// </summary>
        public Dictionary<string, Form> FullFormList
        {
            // Keys are unique, so adding a second form under the same module name with Add throws
            // ArgumentException.
            get { return _fullFormList; }
        }
        #endregion

        #region 目录
        /// <summary>
        /// 工具目录：程序目录\tool
        /// </summary>
        public string GetToolDir
        {
            // Built from the program folder rather than the current directory, so it does not move
            // when the working directory changes.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tool"); }
        }

        /// <summary>
        /// 用户目录：程序目录\user\用户id\（以分隔符结尾）
        /// </summary>
        public string UserDir
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "user\\" + User.id + "\\"); }
        }

        /// <summary>
        /// 教材目录
        /// </summary>
        public string UserBookDir
        {
            get { return UserDir + "book\\"; }
        }

        /// <summary>
        /// 多媒体书目录
        /// </summary>
        public string UserMbookDir
        {
            get { return UserDir + "mbook\\"; }
        }

        /// <summary>
        /// 资源目录
        /// </summary>
        public string UserResourceDir
        {
            get { return UserDir + "resource\\"; }
        }

        /// <summary>
        /// 扩展资源（宝库）目录
        /// </summary>
        public string UserTreasuresPath
        {
            get { return UserDir + "treasures\\"; }
        }

        /// <summary>
        /// 作业目录
        /// </summary>
        public string UserHomeworksDir
        {
            get { return UserDir + "homeworks\\"; }
        }

        /// <summary>
        /// 学习袋文件目录
        /// </summary>
        public string UserLearningPath
        {
            get { return UserDir + "learningbag\\"; }
        }

        /// <summary>
        /// 下载目录
        /// </summary>
        public string UserDownloadDir
        {
            // Like the folders above, it ends with a backslash so file names can be appended
            // directly; the path is only built here, not created on disk.
            get { return UserDir + "download\\"; }
        }
        #endregion
    }
}
