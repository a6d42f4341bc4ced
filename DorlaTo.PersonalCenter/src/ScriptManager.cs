/*
 * The object a class page sees as window.external; each method passes the page's call unchanged to
 * the UCNavigateTeacher in the property. ComVisible is needed for the browser to expose it.
 */
using System.Runtime.InteropServices;

namespace DorlaTo.PersonalCenter
{
    /// <summary>
    /// 班级页面的脚本对象（window.external）：页面创建、加入、解散、修改班级后回调导航控件
    /// </summary>
    [ComVisible(true)]
    public class ScriptManager
    {
        /// <summary>
        /// 打开页面的导航控件
        /// </summary>
        public UCNavigateTeacher UCNavigateTeacher { get; set; }

        /// <summary>
        /// 页面创建或加入了班级
        /// </summary>
        public void AddClass(string class_name, string class_num)
        {
            // UCNavigateTeacher must be set before the page calls in; while it is null, every
            // method throws NullReferenceException.
            UCNavigateTeacher.AddClass(class_name, class_num);
        }

        /// <summary>
        /// 页面解散（或退出）了班级
        /// </summary>
        public void DeleteClass(string class_num)
        {
            UCNavigateTeacher.DeleteClass(class_num);
        }

        /// <summary>
        /// 页面修改了班级名称
        /// </summary>
        public void EditeClass(string class_num, string class_name)
        {
            // Note the argument order: class number first, then name.
            UCNavigateTeacher.EditeClass(class_num, class_name);
        }

        /// <summary>
        /// 页面要求切换导航（如 addClass 打开创建班级页）
        /// </summary>
        public void NavigatClass(string param)
        {
            UCNavigateTeacher.NavigatClass(param);
        }
    }
}
