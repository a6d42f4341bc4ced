namespace DorlaTo.LearningBags.Cef
{
    using Xilium.CefGlue.WindowsForms;

    /// <summary>
    /// 显示扩展类
    /// </summary>
    public class LbCefDisplayHandler : CefWebDisplayHandler
    {
        /// <summary>
        /// 浏览器对象
        /// </summary>
        private readonly CefWebBrowser _core;

        /// <summary>
        /// Initializes a new instance of the <see cref="LbCefDisplayHandler" /> class.
        /// </summary>
        /// <param name="core">浏览器对象</param>
        public LbCefDisplayHandler(CefWebBrowser core)
            : base(core)
        {
        }

        /// <summary>
        /// 控制台信息触发事件
        /// </summary>
        /// <param name="browser">浏览器对象</param>
        /// <param name="message">控制台信息</param>
        /// <param name="source">来源</param>
        /// <param name="line">在来源中的行数</param>
        /// <returns>一个值，该值指示是否无需默认处理</returns>
        protected override bool OnConsoleMessage(Xilium.CefGlue.CefBrowser browser, string message, string source, int line)
        {
            // Returning false leaves each console message from the loaded page to the browser's
            // default handling, so it is still logged as usual. Returning true would mark it
            // handled and stop that output for every page shown here.
            return false;
        }
    }
}
