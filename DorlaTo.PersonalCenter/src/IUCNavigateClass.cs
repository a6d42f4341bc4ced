using DorlaTo.Platform.Core.App;

namespace DorlaTo.PersonalCenter
{
    /// <summary>
    /// 班级空间的导航控件：放在UCClassRoom左侧，班级页面在WebBrowser1中打开
    /// </summary>
    public interface IUCNavigateClass
    {
        /// <summary>
        /// 所在的班级空间控件
        /// </summary>
        UCClassRoom UCClassRoom { get; set; }

        /// <summary>
        /// 显示班级页面的浏览器
        /// </summary>
        WebBrowserExt WebBrowser1 { get; set; }

        /// <summary>
        /// 加载我的班级
        /// </summary>
        void InitialData();

        /// <summary>
        /// 打开参数指定的页面（如 createclass、joinclass）
        /// </summary>
        void SetParams(object param);

        /// <summary>
        /// 导航控件显示全部内容所需的最小高度
        /// </summary>
        int MixHightShow { get; }
    }
}
