namespace DorlaTo.Define
{
    /// <summary>
    /// 项目资源接口，ProductPrj.Resource按分支给出其实现
    /// </summary>
    public interface IProductRes
    {
        #region 书店
        /// <summary>
        /// 是否显示书店教材书店
        /// </summary>
        bool btnNavBook_bookShopVisible { get; }
        /// <summary>
        /// 是否显示书店教辅书店按钮
        /// </summary>
        bool btnNavJiaoFu_bookShopVisible { get; }
        /// <summary>
        /// 是否显示书店视频书店按钮
        /// </summary>
        bool btnNavViode_bookShopVisible { get; }
        /// <summary>
        /// 是否显示书店首页素材搬家按钮
        /// </summary>
        bool contentSXmove_bookShopVisible { get; }
        /// <summary>
        /// 是否显示书店首页习题集按钮
        /// </summary>
        bool contentxitiji_bookShopVisible { get; }
        #endregion
        /// <summary>
        /// 黑板程序名
        /// </summary>
        string BlackBordEXEName { get; }
        #region 登录界面
        /// <summary>
        /// 是否显示登录界面头像
        /// </summary>
        bool HeadIco_login { get; }
        /// <summary>
        /// 下移
        /// </summary>
        int Point_login { get; }
        /// <summary>
        /// 登录页面密码标签文字颜色
        /// </summary>
        string lblPasswordColor_login { get; }
        /// <summary>
        /// 登录页面输入框borde颜色
        /// </summary>
        string bordaccountColor_login { get; }
        /// <summary>
        /// 登录按钮的颜色
        /// </summary>
        string btnloginColor_login { get; }
        #endregion
        #region 课堂界面
        /// <summary>
        /// 是否显示课堂问答按钮
        /// </summary>
        bool btnWenDa_ClassVisible { get; }
        /// <summary>
        /// 是否显示课堂分享按钮
        /// </summary>
        bool btnShare_ClassVisible { get; }
        /// <summary>
        /// 是否显示课堂笔记按钮
        /// </summary>
        bool btnNote_ClassVisible { get; }
        #endregion
        #region 主界面
        /// <summary>
        /// 主界面主色调配置
        /// </summary>
        string BackColorMain_SIndex { get; }
        /// <summary>
        /// 黑板界面是否最大化
        /// </summary>
        bool isMax_BlackBord { get; }
        /// <summary>
        /// 主工具导航按钮颜色
        /// </summary>
        string btnNavNormalForColor { get; }
        #endregion
        #region 键值
        /// <summary>
        /// 作业页面样式
        /// </summary>
        string HomeWorkStyle { get; }
        /// <summary>
        /// 成绩页面
        /// </summary>
        string ScoreUrl { get; }
        /// <summary>
        /// 配置appkey
        /// </summary>
        string appKey { get; }
        /// <summary>
        /// 配置平台key
        /// </summary>
        string platformKey { get; }
        /// <summary>
        /// 产品类型_分支_平台key_appkey
        /// </summary>
        string AllTypes { get; }
        #endregion
    }
}
