/*
 * Hosts a browser that opens the platform's homework page when the control loads. The page scripts
 * reach StuHomeworkScriptManager through ObjectForScripting, which is set before any navigation
 * happens.
 */
using System.Windows.Forms;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.Global;
using DorlaTo.Define;
using DorlaTo.Platform.Core.App;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 学生版的课程中心：平台上的作业页面（产品资源HomeworkUrl），
    /// 页面脚本通过StuHomeworkScriptManager做作业、看已完成的作业
    /// </summary>
    public class UCLessonCenter : UserControl, IUCLessonCenter
    {
        public WebBrowserExt WebBrowser1;

        public UCLessonCenter()
        {
            WebBrowser1 = new WebBrowserExt { Dock = DockStyle.Fill };
            WebBrowser1.Initial();
            WebBrowser1.ObjectForScripting = new StuHomeworkScriptManager(this);
            Controls.Add(WebBrowser1);
            Load += (s, e) => Navgat(null);
        }

        /// <summary>
        /// 打开作业页面
        /// </summary>
        public void Navgat(string param)
        {
            // The address is the configured host followed by the product's HomeworkUrl. param is
            // not used, and the product resource must be a ProductRes.
            WebBrowser1.Navigate(ConfigAppSettingsHelper.GetStringValue("host") + ((ProductRes)GlobalVariant.Instance.ProductProject.Resource).HomeworkUrl);
        }
    }
}
