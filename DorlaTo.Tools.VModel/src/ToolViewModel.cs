/*
 * Builds and manages a toolbox list for the UI, made of fixed system entries followed by user
 * tools stored through IUserConfigDao. The constructor creates the repository, then fills Entitys
 * with the built-in entries and appends the stored tools in SortNo order. Adding a tool, by drag
 * or by dialog, takes an ID from the database sequence and saves the tool before it enters the
 * list, and removing one deletes it from storage first. Process launches a tool, except for the
 * two lab executables, which are opened through DownloadSWE or offered for download on a
 * background thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using DorlaTo.Common;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Global;
using DorlaTo.Common.Res;
using DorlaTo.Common.XmlHelper;
using DorlaTo.ICore;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;


namespace DorlaTo.Tools.VModel
{
    /// <summary>
    /// 工具箱ViewModel
    /// </summary>
    public class ToolViewModel : ViewModel
    {
        #region 系统工具配置

        /// <summary>
        /// 临时解决方案
        /// </summary>
        /// <param name="fileName">工具名称</param>
        /// <returns></returns>
        private string GetSystemToolPath(string fileName)
        {
            // Resolves a bare executable name against the Windows system directory, so "calc.exe"
            // becomes the system directory path joined with calc.exe.
            return Path.Combine(Environment.SystemDirectory, fileName);
        }

        //启动记事本
        private readonly string NOTEPAD = "notepad.exe";
        //启动计算器
        private readonly string CALC = "calc.exe";
        //启动画图
        private readonly string MSPAINT = "mspaint.exe";
        //启动词典
        private readonly string Dictionary = "海词词典.exe";
        //启动量角器
        private readonly string LiangJiaoQi = "量角器.exe";
        //启动三角板
        private readonly string SanJiaoBan = "三角板.exe";
        //启动直尺
        private readonly string ZhiChi = "直尺.exe";
        //启动小学SWE教具
        private readonly string SWEPrimary = "FrontCover.exe";
        //启动中学SWE教具
        private readonly string SWEHigh = "DIS_完整版.exe";
        /// <summary>
        /// Process uses this one helper both to open an installed lab tool and to download a
        /// missing one.
        /// </summary>
        private DownloadSWE DownloadSWE = new DownloadSWE();
        #endregion
        #region 字段
        private ILog _logger = LogManager.GetLogger("moduleTools");

        #endregion
        /// <summary>
        /// 持久层
        /// </summary>
        public IUserConfigDao Repository { get; private set; }

        public ToolViewModel()
        {
            // The repository must exist before AddSystemTools runs, because that method appends
            // the stored user tools through it.
            Repository = DorlaTo.DataAccess.DaoFactory.CreateUserConfigDao(DorlaTo.DataAccess.RepositoryType.Database);
            Entitys = new List<AppUserTool>();
            AddSystemTools();
        }

        /// <summary>
        /// 添加系统配置工具
        /// </summary>
        private void AddSystemTools()
        {
            //临时解决方案
            var notepad  = GetSystemToolPath(NOTEPAD);
            // Icon.ExtractAssociatedIcon is called on each of these paths below, and it throws if
            // the file does not exist.
            var calc     = GetSystemToolPath(CALC);
            var mspaint  = GetSystemToolPath(MSPAINT);
            // The dictionary and both lab tools are resolved under the tool directory, not the
            // system directory; Process rebuilds the same lab folders when it downloads.
            var dic      = Path.Combine(GlobalVariant.Instance.GetToolDir, string.Format(@"dic\{0}", Dictionary));
            var sweprimary = Path.Combine(GlobalVariant.Instance.GetToolDir, string.Format(@"Suweier\PrimarySchool\{0}", SWEPrimary));
            var swehigh = Path.Combine(GlobalVariant.Instance.GetToolDir, string.Format(@"Suweier\HighSchool\{0}", SWEHigh));
            // A branch type other than "common" gets four built-in entries, and "common" also gets
            // the primary and high school lab entries.
            if (XMlHelperForVType.Instance.BranchType != "common")
            {
                Entitys.AddRange(new[]
                {
                    new AppUserTool { Icon = Icon.ExtractAssociatedIcon(notepad).ToBitmap(), Comment = "记事本", Path = notepad, IsSystem = true },
                    new AppUserTool { Icon = Icon.ExtractAssociatedIcon(calc).ToBitmap(), Comment = "计算器", Path = calc, IsSystem = true },
                    new AppUserTool { Icon = Icon.ExtractAssociatedIcon(mspaint).ToBitmap(),  Comment = "画图", Path = mspaint, IsSystem = true },
                    new AppUserTool { Icon = Icon.ExtractAssociatedIcon(dic).ToBitmap(), Comment = "词典", Path = dic, IsSystem = true }
                });
            }
            else
            {
                // The two lab entries take their icons from ImageResource rather than from the
                // executable file.
                Entitys.AddRange(new[]
                {
                    new AppUserTool { Icon = Icon.ExtractAssociatedIcon(notepad).ToBitmap(), Comment = "记事本", Path = notepad, IsSystem = true },
                    new AppUserTool { Icon = Icon.ExtractAssociatedIcon(calc).ToBitmap(), Comment = "计算器", Path = calc, IsSystem = true },
                    new AppUserTool { Icon = Icon.ExtractAssociatedIcon(mspaint).ToBitmap(), Comment = "画图", Path = mspaint, IsSystem = true },
                    new AppUserTool { Icon = Icon.ExtractAssociatedIcon(dic).ToBitmap(), Comment = "词典", Path = dic, IsSystem = true },
                    new AppUserTool { Icon = ImageResource.core_tool_PrimarySchoolDis, Comment = "小学实验室", Path = sweprimary, IsSystem = true },
                    new AppUserTool { Icon = ImageResource.core_tool_HighSchoolDIS, Comment = "中学实验室", Path = swehigh, IsSystem = true }
                });
            }
            // User tools always follow the system entries, so positions in Entitys count the
            // system entries at the front.
            Entitys.AddRange(Repository.GetAllTools().OrderBy(tool => tool.SortNo));
        }
        #region 属性
        /// <summary>
        /// 工具集
        /// </summary>
        public List<AppUserTool> Entitys { get; set; }

        #endregion

        #region 方法

        //是否能拖动，系统工具为固定的不能拖动
        public bool ItemDraging(object item)
        {

            // A null item casts to null and is refused, and an object that is not an AppUserTool
            // throws InvalidCastException.
            AppUserTool resource = (AppUserTool)item;
            if (resource == null || resource.IsSystem)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// itemData is the dropped file path and record is the list position to insert at; the name
        /// without extension becomes the tool's comment.
        /// </summary>
        public object ItemAdding(string itemData, int record)
        {

            // The ID is taken from the app_user_config key sequence.
            AppUserTool add = new AppUserTool
            {
                ID = MyApp.ServiceLocator.GetInstance<IDataBaseTools>("DBTools").GetPid(typeof(app_user_config).Name),
                Icon = Icon.ExtractAssociatedIcon(itemData).ToBitmap(),
                Comment = Path.GetFileNameWithoutExtension(itemData),
                Path = itemData
            };
            // The tool is saved before it is inserted, and the same object is returned to the
            // caller.
            Repository.AddTool(add);
            Entitys.Insert(record, add);
            return add;
        }

        /// <summary>
        /// Errors are reported through error, which is left unchanged on success. The checks run in
        /// order and the first failure returns, so an empty path with an empty comment yields only
        /// the path message.
        /// </summary>
        public void AddTool(string path, string comment, ref string error)
        {
            if (path.Length == 0)
            {
                error = "请输入软件路径";
                return;
            }
            if (comment.Length == 0)
            {
                error = "请输入备注名称";
                return;
            }
            if (!File.Exists(path))
            {
                error = string.Format("指定软件路径不存在");
                return;
            }
            AppUserTool entity = new AppUserTool
            {
                ID = MyApp.ServiceLocator.GetInstance<IDataBaseTools>("DBTools").GetPid(typeof(app_user_config).Name),
                Icon = Icon.ExtractAssociatedIcon(path).ToBitmap(),
                Comment = comment,
                Path = path
            };

            // The tool is stored first and then appended at the end of the list, after any
            // dragged-in tools.
            Repository.AddTool(entity);
            Entitys.Add(entity);
        }

        public void Remove(object obj)
        {
            
            AppUserTool entity = (AppUserTool)obj;
            // The tool is deleted from storage, then removed from the in-memory list by reference
            // equality.
            Repository.DeleteTool(entity);
            Entitys.Remove(entity);
        }

        public void SaveAll()
        {
            //移除所有系统工具
            Entitys.RemoveAll(tool => tool.IsSystem);
            // System entries are removed from Entitys itself, so after this call the view model
            // holds only user tools, and they are passed in their current list order.
            Repository.UpdateToolSort(Entitys);
        }

        public void Process(object obj)
        {
            var tool = (AppUserTool)obj;
            try
            {
                var toolname = Path.GetFileName(tool.Path);
                // Only the two lab executables, matched by file name alone, take the lab path, and
                // every other tool is started directly through Process.Start.
                if (toolname != SWEHigh && toolname != SWEPrimary)
                {
                    System.Diagnostics.Process.Start(tool.Path);
                }
                else
                {
                    // An installed lab tool is opened by its file name through DownloadSWE.
                    if (File.Exists(tool.Path))
                    {
                        DownloadSWE.OpenTestTool(toolname);
                    }
                    else
                    {
                        //下载
                        //1.下载提示框
                        FrmSWRDownDlg nFrmSWRDownDlg = new FrmSWRDownDlg();
                        nFrmSWRDownDlg.StartPosition = FormStartPosition.CenterParent;
                        // The download starts only when the user confirms the dialog, and
                        // otherwise nothing happens.
                        if (DialogResult.OK == nFrmSWRDownDlg.ShowDialog())
                        {
                            //2.下载文件
                            string Driver = "";
                            string Driverurl = "";
                            if (toolname == SWEPrimary)
                            {
                                // The target folder matches the path built for the lab entry in
                                // AddSystemTools, and the download URL comes from the
                                // PrimarySchoolurl app setting.
                                Driver = Path.Combine(GlobalVariant.Instance.GetToolDir, "Suweier", "PrimarySchool");
                                Driverurl = ConfigAppSettingsHelper.GetStringValue("PrimarySchoolurl", "");
                            }
                            else
                            {
                                // The high school download uses the HighSchoolpathurl setting and
                                // the HighSchool folder.
                                Driver = Path.Combine(GlobalVariant.Instance.GetToolDir, "Suweier", "HighSchool");
                                Driverurl = ConfigAppSettingsHelper.GetStringValue("HighSchoolpathurl", "");
                            }
                            // The download runs on a separate thread so this method returns at
                            // once, and the lambda captures the chosen folder and URL.
                            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                            {
                                DownloadSWE.DownFile(Driver, Driverurl);
                            }));
                            t.SetApartmentState(System.Threading.ApartmentState.MTA);
                            t.Start();
                        }
                    }
                }
            }
            catch
            {
                // Any exception raised on this thread, such as a failed Process.Start or a missing
                // icon file, is shown as a message naming the tool path. Exceptions inside the
                // download thread do not reach this handler.
                MessageBoxDlg dlg = new MessageBoxDlg();
                dlg.InitialData(string.Format("执行程序不存在:{0}", tool.Path), "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Infomation);
                dlg.ShowDialog();
            }
        }
        #endregion
    }
}
