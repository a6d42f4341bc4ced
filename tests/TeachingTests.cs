/*
 * Exercises teaching features as the teacher app loads them: teaching control types from the
 * catalog, page objects saved and read back, the experiment catalogue, and the toolbox. A static
 * app is created on first use and the user is reset for every test. Helpers load all control-type
 * metadata, run a command handler through the command service, and swap the app's asynchronous
 * check for an installed player with a completed result. Tests drive the real services and check
 * the controls, files and stored records they produce.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using DorlaTo.Common;
using DorlaTo.Common.Crypto;
using DorlaTo.Common.Global;
using DorlaTo.Common.ICore;
using DorlaTo.CommonCon.Annimal;
using DorlaTo.CommonCon.DataDrag;
using DorlaTo.CommonCon.Error;
using DorlaTo.Define;
using DorlaTo.ICore;
using DorlaTo.LearningTools.AppCode;
using DorlaTo.LearningTools.ToolModel;
using DorlaTo.Model;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.TeachModel;
using DorlaTo.Model.TeachModel.Object;
using DorlaTo.ModelService;
using DorlaTo.ModelService.BaseAction;
using DorlaTo.ModelService.Service;
using DorlaTo.ModelService.TeachAction;
using DorlaTo.ModelService.TeachAction.DaoAction;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Command;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Start;
using DorlaTo.Tools.VModel;
using Xunit;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>Teaching elements from the MEF catalog (as TeacherApp loads it), project pages, experiment catalogue, toolbox.</summary>
    public class TeachingTests
    {
        private static TeacherApp _app;

        public TeachingTests()
        {
            // Created once per process; later test instances reuse it, while the user below is
            // reset every time.
            _app = _app ?? new TeacherApp();
            GlobalVariant.Instance.User = new app_user { id = "8101", account = "teach", org_id = "900", user_type = 27 };
        }

        /// <summary>
        /// The bus is cast to its concrete service so the tests can reach the control-type factory.
        /// </summary>
        private static TeachService Teach => (TeachService)FacadeExtension.BusLayer(MyApp.Facade).TeachBus;

        private static TeachControlTypeFactory Types()
        {
            var types = (TeachControlTypeFactory)Teach.TeachControlTypeFactory;
            // Loaded on every call, because the animation test unloads all metadata at its end and
            // later tests need it again.
            types.LoadAllTeachControlTypeMetaData();
            return types;
        }

        private static string NewId() => Guid.NewGuid().ToString("N");

        /// <summary>A command handler run through the command service.</summary>
        private static void Run(EventHandler<CommandContextEventArgs> handler, object parameter = null)
        {
            // A fresh GUID per call keeps each handler under its own command id, and unregistering
            // afterwards leaves no handler behind for later calls.
            var id = new CommandID(Guid.NewGuid(), 1);
            MyApp.CommandService.RegisterCommandID(id, "teach", handler);
            MyApp.CommandService.GlobalInvoke(id, parameter);
            MyApp.CommandService.UnRegisterCommandID(id);
        }

        /// <summary>Stands for a machine with or without Flash Player 10+ (GlobalEnvironment's registry check).</summary>
        private static void WithFlash(bool installed, Action body)
        {
            // The private field holds the task whose result tells whether the player is installed.
            var field = typeof(GlobalEnvironment).GetField("_swfCheck", BindingFlags.NonPublic | BindingFlags.Instance);
            GlobalEnvironment.Instance.StartAsyc();
            var old = field.GetValue(GlobalEnvironment.Instance);
            // The task is replaced by a completed one with the chosen answer; the finally puts the
            // original back even if the body throws.
            field.SetValue(GlobalEnvironment.Instance, Task.FromResult(installed));
            try { body(); }
            finally { field.SetValue(GlobalEnvironment.Instance, old); }
        }

        [Fact]
        public void AnimationElementFromTheCatalogTakesPlayPauseStop()
        {
            var types = Types();
            var simType = Assert.IsType<SimulationControlType>(types.FindITeachControlTypeByContractName("simulation"));
            var movieType = Assert.IsType<MovieControlType>(types.FindITeachControlTypeByContractName("Movie"));

            var page = new PageModel();
            var movie = Teach.CreateObjectModel("Movie", new ResourceModel(new resource { id = NewId(), title = "单摆", res_format = "resource" }, "ucl"), page);
            page.Objects.Add(Assert.IsType<MovieObject>(movie));
            Assert.Equal("单摆", movie.Name);
            // An unknown contract name throws, and a Movie from a file that is not a .swf throws
            // too.
            Assert.Throws<Exception>(() => Teach.CreateObjectModel("NoSuchType", null, page));
            Assert.Throws<Exception>(() => types.ControlInstanceNew("Movie", "a.pdf"));

            WithFlash(false, () =>
            {
                // With no player installed, a Movie control comes back as an error control whose
                // label names the missing player.
                var error = Assert.IsType<UcError>(types.ControlInstanceNew("Movie", "单摆.swf"));
                Assert.Contains(error.Controls.OfType<Label>(), l => l.Text.Contains("Flash Player"));
            });
            WithFlash(true, () =>
            {
                var player = Assert.IsType<UcSWFPlayer>(types.ControlInstanceNew("Movie", "单摆.swf"));
                // The model and ControlNewEnd attach the player to the Movie type, so the type's
                // command handlers act on it.
                player.Model = movie;
                movieType.ControlNewEnd(player);
                var flash = player.Controls.OfType<AxShockwaveFlash>().Single();
                Run(movieType.Play);
                Assert.True(flash.Playing);
                Run(movieType.Scroll, 5);
                Run(movieType.Pause);
                // Scroll moves to frame 5 and Pause keeps it there.
                Assert.True(!flash.Playing && flash.CurrentFrame() == 5);
                Run(movieType.Play);
                Run(movieType.Stop);
                // Stop rewinds to frame 0 as well as stopping.
                Assert.True(!flash.Playing && flash.CurrentFrame() == 0);
                Run(movieType.Change, "第二段.swf");
                Assert.Equal("第二段.swf", flash.Movie);

                // The simulation type ignores the player commands.
                var simulation = Assert.IsType<UcSWFPlayer>(types.ControlInstanceNew("simulation", "实验"));
                simType.ControlNewEnd(simulation);
                Run(simType.Play);
                Assert.False(simulation.Controls.OfType<AxShockwaveFlash>().Single().Playing);
                // Unloading the player detaches it from its type.
                player.UnLoadControl();
                Assert.Null(movieType.CurrentTeachControl);
            });
            // As at the program's exit; the next use loads them again.
            types.UnLoadAllTeachControlTypeMetaData();
            // After unloading, listing the types throws until the metadata is loaded again.
            Assert.ThrowsAny<Exception>(() => types.GetAllTeachControlType());
        }

        [Fact]
        public void PageAndItsObjectsAreSavedAndReadBack()
        {
            Types();
            // Builds a project with one node, one page on that node, and one movie object from a
            // resource placed at (10, 20) with size 300×200.
            var prj = new ProjectAction().CreateProject();
            prj.commidity.com_name = "力学课件";
            var node = new NodeModel { ProjectModelValue = prj };
            node.Teach_flow_node.id = NewId();
            node.Teach_flow_node.name = "导入";
            var page = new PageModel { NodeModelValue = node };
            page.Teach_page.id = NewId();
            page.Teach_page.flow_node_id = node.NodeId;
            page.Teach_page.page_index = 1;
            // The page is attached to its node before the object is created on it.
            node.PageImpl.AddRange(page);
            var res = new ResourceModel(new resource { id = NewId(), res_format = "resource", res_type = "swf", commidity_platform_id = prj.commidity.platform_id,
                title = "单摆", x = 10, y = 20, width = 300, height = 200 }, prj.SignString);
            res.SetFileNameFromIdAndFormat();
            res.SetPath();
            var movie = Teach.CreateObjectModel("Movie", res, page);
            movie.TabIndex = 2;
            page.Objects.Add(movie);

            // The node, the page row and the object are written into this serializer in turn, and
            // the project action then saves it as a whole.
            var data = new DbDatasSerializer { commidity = prj.commidity, teach_project = prj.Teach_project };
            var factory = new TeachActionFactory(data);
            new FlowNodeDao { Factory = factory }.Save(node, null);
            data.Addteach_page(factory.GeneratePID(page));
            new ObjectBaseDao { Factory = factory }.Save(movie);
            new ProjectModelAction().Save(data);

            // Reads the saved project back by its commodity id and rebuilds project, node and page
            // from the stored rows.
            var read = new ProjectModelAction().Open(prj.commidity.id);
            var readFactory = new TeachActionFactory(read);
            var prj2 = new ProjectModel { commidity = read.commidity, Teach_project = read.teach_project };
            var node2 = new FlowNodeDao { Factory = readFactory }.Load(prj2).Single();
            Assert.Equal("导入", node2.NodeName);
            var page2 = new PageModel { Teach_page = read.GetPagesCallback(node2).Single(), NodeModelValue = node2 };
            // The page joins its node before its objects are loaded.
            node2.PageImpl.AddRange(page2);
            var obj = Assert.IsType<MovieObject>(new ObjectBaseDao { Factory = readFactory }.Load(page2).Single());
            Assert.Equal("单摆", obj.Name);
            // Position, size and tab order come back from the stored resource and object rows.
            Assert.True(obj.Location == new Point(10, 20) && obj.Size == new Size(300, 200) && obj.TabIndex == 2);

            page2.Objects.Add(obj);
            new PageAction().RemoveAllObjects(page2);
            Assert.Empty(page2.Objects);
            // Removing the objects also deletes their resource from the saved project.
            Assert.Empty(new ProjectModelAction().Open(prj.commidity.id).resourcelist);
        }

        [Fact]
        public void ExperimentCatalogueListsSearchesAndOpens()
        {
            var physics = new EmulateService(LearningFace.PhysicalEmulate);
            // An empty keyword lists the whole physics catalogue: three experiments, all of the
            // physics lab kind.
            var all = physics.GetDataBy("");
            Assert.True(all.Count == 3 && all.All(e => e.Ptype == DragAct.Physicslaboratory));
            Assert.Equal(Path.Combine(CommonFileDefine.PhysicalAnimal, "ziyouluoti.swf"), all[0].filename);
            // The keyword matches the display names; two of the three contain it.
            Assert.Equal(new[] { "自由落体运动", "平抛运动" }, physics.GetDataBy("运动").Select(e => e.display));
            Assert.Equal("串联电路", physics.GetDataBy(e => e.KeyWord == "电学").Single().display);
            Assert.StartsWith(CommonFileDefine.MathImageModel, new EmulateService(LearningFace.MathSharpModel).GetDataBy("").First().filename);
            // This face has no experiments, so its catalogue is empty.
            Assert.Empty(new EmulateService(LearningFace.ChineseFace).GetDataBy(""));

            // The experiment files ship encrypted; opening one decrypts it into the player.
            var entry = all[2];
            var plain = Path.GetTempFileName();
            // A few plain bytes stand for an experiment file; they are encrypted to the catalogue
            // entry's path.
            File.WriteAllBytes(plain, new byte[] { 0x46, 0x57, 0x53, 9, 1, 2, 3 });
            Directory.CreateDirectory(Path.GetDirectoryName(entry.filename));
            MyApp.ServiceLocator.GetInstance<ICryptoService>(CommonStringDefinition.CRYPTO).Encrypt(plain, entry.filename, new SignInfo3());
            var area = new Panel();
            area.Controls.Add(new Label());
            // The label added first is replaced: afterwards the area holds only the player.
            physics.AddControl(area, new StructDrag { Data = entry.filename });
            // The encrypted file is deleted before the check, so the player's movie has to be a
            // decrypted copy of it.
            File.Delete(entry.filename);
            var player = Assert.IsType<UcSWFPlayer>(area.Controls.Cast<Control>().Single());
            // The player's movie file holds exactly the plain bytes.
            Assert.Equal(File.ReadAllBytes(plain), File.ReadAllBytes(player.Controls.OfType<AxShockwaveFlash>().Single().Movie));
            area.Dispose();
        }

        [Fact]
        public void ToolboxAddsReordersRemovesAndKeepsUserTools()
        {
            // Under Mono Environment.SystemDirectory is "", so the Windows tools are looked up in the current directory:
            // empty files stand for them there, and for the dictionary the install ships.
            Directory.CreateDirectory(Path.Combine(GlobalVariant.Instance.GetToolDir, "dic"));
            foreach (var path in new[] { "notepad.exe", "calc.exe", "mspaint.exe" }.Select(n => Path.Combine(Environment.SystemDirectory, n))
                .Concat(new[] { Path.Combine(GlobalVariant.Instance.GetToolDir, "dic", "海词词典.exe") }).Where(p => !File.Exists(p)))
            {
                File.WriteAllBytes(path, new byte[0]);
            }

            var vm = new ToolViewModel();
            // The six system tools come first, in this order.
            Assert.Equal(new[] { "记事本", "计算器", "画图", "词典", "小学实验室", "中学实验室" }, vm.Entitys.Where(t => t.IsSystem).Select(t => t.Comment));
            // A system tool cannot be dragged.
            Assert.False(vm.ItemDraging(vm.Entitys[0]));

            string error = null;
            // A path that does not exist is rejected with an error message and is not added.
            vm.AddTool(Path.Combine(Path.GetTempPath(), NewId() + ".exe"), "不存在", ref error);
            Assert.Equal("指定软件路径不存在", error);
            var first = Path.GetTempFileName();
            var second = Path.GetTempFileName();
            error = null;
            vm.AddTool(first, "第一个", ref error);
            // Adding by path leaves error null; ItemAdding puts the second file at the end of the
            // list, and that entry can be dragged.
            Assert.True(error == null && vm.ItemDraging(vm.ItemAdding(second, vm.Entitys.Count)));
            // The first user tool is second to last, right before the one just added.
            Assert.Equal("第一个", vm.Entitys[vm.Entitys.Count - 2].Comment);

            // Reordered: the second tool first.
            vm.Entitys.Single(t => t.Path == second).SortNo = 1;
            vm.Entitys.Single(t => t.Path == first).SortNo = 2;
            vm.SaveAll();

            // A new view model reads the saved tools, which shows that order and entries were
            // stored.
            var restarted = new ToolViewModel();
            var mine = restarted.Entitys.Where(t => t.Path == first || t.Path == second).ToList();
            Assert.Equal(new[] { second, first }, mine.Select(t => t.Path));
            // Another teacher on this computer does not get them.
            var teacher = GlobalVariant.Instance.User;
            // User tools are stored per user, so a new user id sees none of them.
            GlobalVariant.Instance.User = new app_user { id = NewId() };
            try
            {
                Assert.DoesNotContain(new ToolViewModel().Entitys, t => t.Path == first || t.Path == second);
            }
            finally
            {
                GlobalVariant.Instance.User = teacher;
            }
            // Removing the tools from one view model deletes them from storage, so a fresh view
            // model no longer lists them.
            mine.ForEach(restarted.Remove);
            Assert.DoesNotContain(new ToolViewModel().Entitys, t => t.Path == first || t.Path == second);
        }
    }
}
