/*
 * Drives the blackboard window by reflection, reading its private fields and invoking its
 * protected event methods to simulate strokes and clicks. It checks drawing, page handling,
 * saving, export and tool launching against the data service's files. A 50 ms WinForms timer
 * answers modal windows: each message box has its label text recorded and gets _reply, and the
 * name prompt is filled with _name and accepted, so actions that open dialogs don't block. xUnit
 * builds a new instance per test, and the user directory is deleted both before and after. Tests
 * that touch the form call Open first, because every field accessor reads _frm.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorlaTo.BlackBord;
using DorlaTo.BlackBord.Services;
using DorlaTo.BlackBord.views;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Global;
using DorlaTo.Define;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>
    /// The blackboard as its program starts it (user id to BlackDataService, FrmBlackbord shown), used as a user would.
    /// </summary>
    public class BlackboardTests : IDisposable
    {
        // As the service joins it: base directory + "BlackBord".
        private static readonly string UserDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "BlackBord", "bbtest");
        /// <summary>
        /// This timer only ticks while the message loop runs, so every wait goes through Pump and
        /// its DoEvents.
        /// </summary>
        private readonly Timer _answer = new Timer { Interval = 50 };
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// The answer given to message boxes. Close switches it to No, so a question raised while
        /// the form closes is declined.
        /// </summary>
        private DialogResult _reply = DialogResult.Yes;
        /// <summary>
        /// Text typed into the name prompt; a test sets it before clicking save or rename.
        /// </summary>
        private string _name;
        private FrmBlackbord _frm;

        /// <summary>
        /// Runs before any instance is built, so every board this class saves lands under UserDir's
        /// "bbtest" folder.
        /// </summary>
        static BlackboardTests() => BlackDataService.usetid = "bbtest";

        public BlackboardTests()
        {
            // Starting from an empty directory keeps boards left by an interrupted run out of the
            // lists.
            Clean();
            _answer.Tick += (s, e) =>
            {
                // ToList takes a snapshot of OpenForms, because setting a modal form's
                // DialogResult closes it and changes the collection.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (form is MessageBoxDlg)
                    {
                        // All label texts are joined, so assertions can look for a phrase anywhere
                        // in the message.
                        _messages.Add(string.Concat(form.Controls.OfType<Label>().Select(l => l.Text)));
                        form.DialogResult = _reply;
                    }
                    else if (form is MessageBoxForBb)
                    {
                        // The prompt is expected to hold exactly one text box. Otherwise Single
                        // throws inside the timer handler.
                        form.Controls.OfType<TextBox>().Single().Text = _name;
                        form.AcceptButton.PerformClick();
                    }
                }
            };
            _answer.Start();
        }

        public void Dispose()
        {
            Close();
            _answer.Dispose();
            // Removes whatever the test saved, so the next test starts with no boards.
            Clean();
        }

        private static void Clean()
        {
            if (Directory.Exists(UserDir))
                Directory.Delete(UserDir, true);
        }

        private void Open()
        {
            _frm = new FrmBlackbord();
            _frm.Show();
            // Open returns only when the toolbar-loading timer has stopped and no page turn is
            // running. Only then does the first stroke or click reach a ready form.
            Pump(() => !Field<Timer>("_MyLoadToolBar").Enabled && !Turning);
        }

        private void Close()
        {
            _reply = DialogResult.No;
            // This guard lets the export test close the form itself and still pass through
            // Dispose.
            if (_frm == null || _frm.IsDisposed)
                return;
            _frm.Close();
            _frm.Dispose();
        }

        private static void Pump(Func<bool> done)
        {
            // Each round checks done, pumps pending messages and sleeps 5 ms, for up to 15
            // seconds. The final assert turns a timeout into a failed test instead of a hang.
            for (var end = DateTime.Now.AddSeconds(15); !done() && DateTime.Now < end; Thread.Sleep(5))
                Application.DoEvents();
            Assert.True(done());
        }

        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Reads a private instance field of the form by name. If the name doesn't match, GetField
        /// returns null and the call throws.
        /// </summary>
        private T Field<T>(string name) => (T)typeof(FrmBlackbord).GetField(name, Hidden).GetValue(_frm);

        /// <summary>
        /// Calls protected On… methods directly, so handlers run without real mouse input.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e) =>
            control.GetType().GetMethod(method, Hidden).Invoke(control, new object[] { e });

        // Clicks a control (or the form's one of that name), then lets a page turn end.
        private void Click(object control)
        {
            // A string is taken as the name of a form field. Any Control is clicked directly. The
            // method then waits out a page turn the click may start.
            Raise(control as Control ?? Field<Control>((string)control), "OnClick", EventArgs.Empty);
            Pump(() => !Turning);
        }

        /// <summary>
        /// Page turns run on this timer, so it being enabled means a turn is in progress.
        /// </summary>
        private bool Turning => Field<Timer>("_MyTimerBlackbord").Enabled;
        private TransPanel Page => Field<TransPanel>("_currentpnl");
        private SortedDictionary<int, List<Shape>> Pages => Field<SortedDictionary<int, List<Shape>>>("_dicbordPageList");
        private string Title => Field<Label>("lblbordTile").Text;
        private int Index => Field<int>("_currentPageIndex");

        // One stroke through the points x, y, x, y ...
        private void Stroke(params int[] xy)
        {
            // The first pair raises MouseDown and later pairs raise MouseMove. For example,
            // (10,10,60,40,120,40) gives a down at (10,10) and moves to (60,40) and (120,40); xy
            // needs an even count of at least two.
            for (int i = 0; i < xy.Length; i += 2)
                Raise(Page, i == 0 ? "OnMouseDown" : "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 1, xy[i], xy[i + 1], 0));
            // MouseUp repeats the last point: (120,40) in the example above.
            Raise(Page, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, xy[xy.Length - 2], xy[xy.Length - 1], 0));
        }

        /// <summary>
        /// The thumbnail and board-list windows both keep their entries in their only
        /// FlowLayoutPanel.
        /// </summary>
        private static Control.ControlCollection Items(Form form) => form.Controls.OfType<FlowLayoutPanel>().Single().Controls;

        [Fact]
        public void PenDrawsEraserErasesAndClearEmptiesThePage()
        {
            Open();
            Stroke(10, 10, 60, 40, 120, 40);
            var pen = Page.DrawObj.ListShape.Single();
            // Three input points give three stored points with pen width 6, and the shape records
            // the page width it was drawn at.
            Assert.Equal((false, 6f, 3, Page.Width), (pen.IsEraser, pen.Width, pen._points.Count, pen.FrmWidth));
            Click("btnbanca");
            Stroke(20, 20, 80, 30);
            var eraser = Page.DrawObj.ListShape.Last();
            // The eraser stroke is stored as a shape of its own, with IsEraser set, width 55 and
            // this fixed colour; earlier strokes stay in the list.
            Assert.Equal((true, 55f, Color.FromArgb(58, 114, 93).ToArgb()), (eraser.IsEraser, eraser.Width, eraser.Color.ToArgb()));
            Click("btnClear");
            // Clear removes every shape, eraser strokes included.
            Assert.Empty(Page.DrawObj.ListShape);
        }

        [Fact]
        public void PagesAreAddedSelectedAndDeletedWithThumbnails()
        {
            Open();
            Stroke(10, 10, 50, 50);
            Click("btnThum");
            var thum = Field<ThumFrm>("_thumFrm");
            // btnAdd adds a page and switches to it, so the next two strokes land on page 1.
            Click(thum.btnAdd);
            Stroke(5, 5, 9, 9);
            Stroke(15, 15, 19, 19);
            // The title shows the current page and the total in parentheses; Index is zero-based.
            Assert.Equal((2, 1, "新建板书 (2/2)"), (Pages.Count, Index, Title));
            Click(Items(thum)[0]);
            // Choosing the first thumbnail shows page 0 with its one stroke, while Pages still
            // holds page 1's two strokes.
            Assert.Equal((0, 1, 2), (Index, Page.DrawObj.ListShape.Count, Pages[1].Count));
            Assert.NotNull(((PictureBox)Items(thum)[1]).Image);
            Click(thum.btnDele);
            // Deleting on page 0 is refused with exactly one message box.
            Assert.Contains("不能被删除", _messages.Single());
            Click("btnnext");
            Click(thum.btnDele);
            // After moving to page 1 and deleting it, page 0 with its single stroke is all that
            // remains.
            Assert.Equal((1, 0, 1, "新建板书 (1/1)"), (Pages.Count, Index, Page.DrawObj.ListShape.Count, Title));
            Assert.Single(Items(thum));
        }

        [Fact]
        public void ABoardHoldsAtMostNinetyNinePages()
        {
            Open();
            Click("btnThum");
            // Fills keys 1 to 98 directly, giving 99 pages together with page 0 without going
            // through the UI.
            for (int i = 1; i < 99; i++)
                Pages.Add(i, new List<Shape>());
            Click(Field<ThumFrm>("_thumFrm").btnAdd);
            // Jumps straight to the last page. Next on that page also tries to add a page and
            // shows the same limit message, so two messages are expected.
            typeof(FrmBlackbord).GetField("_currentPageIndex", Hidden).SetValue(_frm, 98);
            Click("btnnext");
            Assert.Equal((99, 98), (Pages.Count, Index));
            Assert.Equal(Enumerable.Repeat("页面已经达到最大值99!", 2), _messages);
        }

        [Fact]
        public void BoardsAreSavedListedOpenedRenamedAndDeleted()
        {
            Open();
            Stroke(10, 10, 40, 40);
            _name = "板书A";
            // Save opens the name prompt, which the timer fills with _name.
            Click("btnSave");
            Click("btnList");
            // The list window's only direct Button starts a new, unnamed board, as the title then
            // shows.
            Click(Field<FrmBordList>("_frmBordList").Controls.OfType<Button>().Single());
            Assert.Equal("新建板书 (1/1)", Title);
            Stroke(10, 10, 40, 40);
            Stroke(50, 50, 60, 60);
            _name = "板书B";
            Click("btnSave");
            Click("btnList");
            var list = Field<FrmBordList>("_frmBordList");
            // Entries are listed newest first. Each entry's first control starts with the board
            // name followed by a space.
            Assert.Equal(new[] { "板书B", "板书A" }, Items(list).Cast<Control>().Select(i => i.Controls[0].Text.Split(' ')[0]));
            // Clicking entry 1's first control opens board A with its one stroke.
            Click(Items(list)[1].Controls[0]);
            Assert.Equal(("板书A (1/1)", 1), (Title, Page.DrawObj.ListShape.Count));
            _name = "板书C";
            // Renaming entry 1 uses _name, and the open board's title follows the new name.
            Click(Items(list)[1].Controls.OfType<Button>().Single(b => b.Text == "重命名"));
            Assert.Equal("板书C (1/1)", Title);
            Click(Items(list)[0].Controls.OfType<Button>().Single(b => b.Text == "删除"));
            // Deleting entry 0, board B, leaves only the renamed board in the data service.
            Assert.Equal("板书C", BlackDataService.Instance.GetBlackList().Single().name);
            Assert.Single(Items(list));
        }

        [Fact]
        public void ShapesAndThumbnailsSurviveSaveAndLoad()
        {
            // These tests build the model by hand and go straight through the service, without the
            // form.
            var shape = new Shape { Width = 8, Color = Color.FromArgb(200, 10, 20), FrmWidth = 800, FrmHeight = 500, _points = { new Point(1, 2), new Point(30, 40) } };
            var model = new BlackBordModel { ID = "rt1", name = "往返", _SaveDate = "2024-03-05", Index = 2,
                Dicpagelist = { [0] = new List<Shape> { shape }, [1] = new List<Shape>() }, DicthumImage = { [0] = new byte[] { 1, 2, 3 }, [1] = new byte[0] } };
            Assert.True(BlackDataService.Instance.SaveBlackData(model));
            // The file is stored in a year folder, then a month folder without a leading zero, and
            // its name starts with the save date.
            Assert.True(File.Exists(Path.Combine(UserDir, "2024", "3", "2024-03-05DataBlackBord.xml")));
            var read = BlackDataService.Instance.GetBlackList().Single();
            Assert.Equal(("rt1", "往返", 2, true), (read.ID, read.name, read.Index, read.IsSave));
            var s = read.Dicpagelist[0].Single();
            Assert.Equal((8f, Color.FromArgb(200, 10, 20).ToArgb(), 800, 500), (s.Width, s.Color.ToArgb(), s.FrmWidth, s.FrmHeight));
            Assert.Equal(shape._points, s._points);
            Assert.Empty(read.Dicpagelist[1]);
            // The empty thumbnail array is not read back, so only key 0 remains.
            Assert.Equal(new[] { 0 }, read.DicthumImage.Keys);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.DicthumImage[0]);
            // the old single data file, at the top of the BlackBord folder, is listed too
            var old = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "BlackBord", "DataBlackBord.xml");
            // Moving the saved file to the old top-level spot checks that the listing still finds
            // it. The finally block removes it, since Clean only deletes UserDir.
            File.Move(Path.Combine(UserDir, "2024", "3", "2024-03-05DataBlackBord.xml"), old);
            try { Assert.Equal("往返", BlackDataService.Instance.GetBlackList().Single().name); }
            finally { File.Delete(old); }
        }

        [Fact]
        public void ABoardExportsToDbbAndImportsBack()
        {
            var branch = typeof(ProductPrj).GetProperty("BranchType");
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // The branch type is global state set through reflection, and finally sets it back to
            // common.
            branch.SetValue(GlobalVariant.Instance.ProductProject, BranchType.zaldenex);
            try
            {
                // With NewFilepath set, saving also writes a .dbb file into the temporary folder.
                BlackDataService.NewFilepath = dir + Path.DirectorySeparatorChar;
                Open();
                Stroke(10, 10, 40, 40);
                Stroke(50, 50, 90, 90);
                _name = "导出板书";
                Click("btnSave");
                string dbb = Directory.GetFiles(dir, "*.dbb").Single();
                // The export's file name starts with the board name and an underscore.
                Assert.StartsWith("导出板书_", Path.GetFileName(dbb));
                Close();
                BlackDataService.NewFilepath = BlackDataService.NewFileName = null;
                // With the export settings cleared and ReadZipFilepath set, the next Open loads
                // the .dbb file. The title and two strokes show the board came back.
                BlackDataService.ReadZipFilepath = dbb;
                Open();
                Assert.Equal(("导出板书 (1/1)", 2), (Title, Page.DrawObj.ListShape.Count));
            }
            finally
            {
                branch.SetValue(GlobalVariant.Instance.ProductProject, BranchType.common);
                Directory.Delete(dir, true);
                // These static settings are reset even when an assert fails, so later tests open a
                // plain board.
                BlackDataService.ReadZipFilepath = BlackDataService.NewFilepath = BlackDataService.NewFileName = null;
            }
        }

        [Fact]
        public void SavingStopsAt495Megabytes()
        {
            Directory.CreateDirectory(UserDir);
            using (var big = File.Create(Path.Combine(UserDir, "big.data")))
                big.SetLength(495L * 1024 * 1024);
            Open();
            Stroke(10, 10, 40, 40);
            _name = "满了";
            Click("btnSave");
            // The save is refused with one message naming the limit, and no board XML is written
            // anywhere under the directory.
            Assert.Contains("495M", _messages.Single());
            Assert.Empty(Directory.GetFiles(UserDir, "*.xml", SearchOption.AllDirectories));
        }

        [Fact]
        public void AMathToolStartsAndAMissingOneIsIgnored()
        {
            Open();
            string dir = Path.Combine(Field<string>("appRoot"), "tool", "mathtool");
            string tool = Path.Combine(dir, "直尺.exe"), marker = Path.Combine(dir, "ran");
            Directory.CreateDirectory(dir);
            // The tool is a shell script that creates the marker file, made executable with chmod,
            // so the test needs a Unix-like system.
            File.WriteAllText(tool, "#!/bin/sh\ntouch '" + marker + "'\n");
            Process.Start("chmod", "+x '" + tool + "'").WaitForExit();
            try
            {
                Click("btnbanca");
                Click("btnrule");
                // Waiting for the marker shows the ruler's program was started. The drawing mode
                // afterwards is Brush, although the eraser was selected just before.
                Pump(() => File.Exists(marker));
                Assert.Equal(dModes.Brush, Page.DrawObj.dmode);
                Click("btnsanjiao");
                // btnsanjiao's program doesn't exist in the folder, and clicking it shows no
                // message.
                Assert.Empty(_messages);
            }
            finally
            {
                // Deletes the whole "tool" folder, not only mathtool.
                Directory.Delete(Path.GetDirectoryName(dir), true);
            }
        }
    }
}
