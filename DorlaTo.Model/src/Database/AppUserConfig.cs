/*
 * Per-user application settings. The constructor fills in defaults, so a newly created object has
 * usable values before any saved values are copied over it.
 */
using System;
using System.IO;


namespace DorlaTo.Model.Database
{
    public class AppUserConfig
    {
        /// <summary>
        /// A new object starts with all three tip flags true, auto start on and the main window
        /// maximized.
        /// </summary>
        public AppUserConfig()
        {
            //置默认参数
            CloseMainFormShowTip = true;
            DelResourcesShowTip = true;
            CloseTipMessageSetup = true;
            // One download runs at a time by default.
            DownLoadingThreadCount = 1 ;
            MainViewBackColor = "1";
            AutoStart = true;
            MainViewIsMaxState = true;
            // New uploads go to the "private" library unless the user changes this setting.
            UploadType = "private";
            // This path is built from Environment.CurrentDirectory when the object is created, so
            // the default ucl folder follows the working directory at that moment, not the
            // executable's folder.
            UclPath = Path.Combine(Environment.CurrentDirectory, "ucl");
        }
        /// <summary>
        /// 【勾选不再提示关闭应用窗体】
        /// </summary>
        public bool CloseMainFormShowTip { get; set; }
        /// <summary>
        /// 【勾选不再提示删除资源包窗体】
        /// </summary>
        public bool DelResourcesShowTip { get; set; }
        /// <summary>
        /// 【在关闭应用窗体时设置的选项】
        /// </summary>
        public bool CloseTipMessageSetup { get; set; }
        /// <summary>
        /// 【设置文件下载同时打开的数量】
        /// </summary>
        public int DownLoadingThreadCount { get; set; }
        /// <summary>
        /// 【是否自动启动】
        /// </summary>
        public bool AutoStart { get; set; }
        /// <summary>
        /// 【主窗口是否为最大化】
        /// </summary>
        public bool MainViewIsMaxState { get; set; }
        /// <summary>
        /// 【主窗口底色】
        /// </summary>
        public string MainViewBackColor { get; set; }
        /// <summary>
        /// 【上传图书的资源库】
        /// </summary>
        public string UploadType { get; set; }
        /// <summary>
        /// 电子书文件的基本路径
        /// </summary>
        public string UclPath { get; set; }
    }
}
