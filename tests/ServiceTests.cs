/*
 * Exercises the service layer directly, without forms. It covers dictionary and user sync,
 * behaviour when the server cannot be reached, file and string encryption, a book package round
 * trip, teaching project storage, HTTP and FTP transfers with pause, resume and failure, usage log
 * upload and the multimedia book URL. The fixture server is seeded once with a dictionary at
 * version 3, one account with subject 9702, an org device and a multimedia book, and every test
 * resets the global user to that account. Services are resolved by name from MyApp.ServiceLocator,
 * and each call of Temp gives a fresh directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using DorlaTo.Common.Crypto;
using DorlaTo.Common.Global;
using DorlaTo.Common.ICore;
using DorlaTo.Common.SysDicHelper;
using DorlaTo.DataAccess;
using DorlaTo.ICore.ITransfer;
using DorlaTo.Model;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.ModelService;
using DorlaTo.ModelService.BaseAction;
using DorlaTo.ModelService.CommidityCrypt;
using DorlaTo.ModelService.CommidityQueueImp;
using DorlaTo.ModelService.ServerDataService;
using DorlaTo.ModelService.Service;
using DorlaTo.ModelService.Transfer;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Start;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>The service layer (DorlaTo.ModelService) as TeacherApp joins it, against the server stand-in.</summary>
    public class ServiceTests : IClassFixture<PlatformServerFixture>
    {
        /// <summary>
        /// Static, so the server is seeded and the application built once for all tests of the
        /// class.
        /// </summary>
        private static TeacherApp _app;
        private readonly PlatformServerFixture _server;

        public ServiceTests(PlatformServerFixture server)
        {
            _server = server;
            if (_app == null)
            {
                server.Start(("{'dicVersion':3,'dics':[{'dicID':9702,'parentId':97,'dicName':'数学','dicStatus':'active'}]," +
                    "'accounts':[{'account':'svc','user_id':'7001','user_type':27,'org_id':'900','subjects':[{'subject_id':'9702'}]}]," +
                    "'orgDevices':[{'orgID':'svc'}],'multimediaBooks':[{'bookId':'B100','url':'http://127.0.0.1/mbook/B100'}]}").Replace('\'', '"'));
                _app = new TeacherApp();
            }
            GlobalVariant.Instance.User = new app_user { id = "7001", account = "svc", org_id = "900", user_type = 27 };
        }

        private static T Resolve<T>(string name) => MyApp.ServiceLocator.GetInstance<T>(name);

        /// <summary>
        /// Each call creates a new svc-{GUID} directory under the temp path, so no two files from
        /// Temp ever share a directory.
        /// </summary>
        private static string Temp(string name) => Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "svc-" + Guid.NewGuid().ToString("N"))).FullName, name);

        [Fact]
        public void DictionaryAndUserInfoAreSyncedAfterSignIn()
        {
            // Syncing stores the server dictionary for SysDicHelper and writes the server's
            // dicVersion, 3, to db/DicVersion.dat.
            new Dic_SvrManager().GetDic_SvrList();
            Assert.Equal("数学", SysDicHelper.MapId2Name(9702));
            Assert.Equal("3", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db", "DicVersion.dat")));

            var svr = new UserInfSvrManager();
            var info = svr.user_getUserInfoByOrgAccount("7001");
            Assert.Equal("9702", info.result.teacherSubjectInfo.Single().subject_id);
            Assert.False(string.IsNullOrEmpty(svr.accountSync("7001", info.result.sysUser.School_Org_id)));
            // An unknown account yields null rather than an exception.
            Assert.Null(svr.user_getUserInfoByOrgAccount("nobody"));
            Assert.NotNull(ServerTimeService.GetServerTime());
        }

        [Fact]
        public void UnreachableServerGivesNoAnswers()
        {
            var builder = MyApp.ServiceLocator.GetInstance<IObjectBuilder>();
            builder.AddBuilder<WebClient>(() => new WebClient("http://127.0.0.1:1/"));
            try
            {
                Assert.Null(ServerTimeService.GetServerTime());
                // Records the current version file, or its absence, so the failed sync can be
                // shown to leave it untouched.
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db", "DicVersion.dat"), version = File.Exists(file) ? File.ReadAllText(file) : null;
                new Dic_SvrManager().GetDic_SvrList();
                Assert.Equal(version, File.Exists(file) ? File.ReadAllText(file) : null);
            }
            finally
            {
                builder.RemoveBuidler<WebClient>();
            }
        }

        [Fact]
        public void EncryptedFileReadsBackAndTamperingOrPlainInputIsRefused()
        {
            var crypto = Resolve<ICryptoService>("crypto");
            string plain = Temp("page.png"), enc = plain + ".enc", back = plain + ".back";
            File.WriteAllBytes(plain, Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());
            // Encrypts with format V2_1, signing the platform id P1 into the file.
            crypto.Encrypt(plain, enc, new SignInfo { ResPlatformID = "P1", CryptoVersion = CryptoVersion.V2_1 });
            var read = new SignInfo();
            // Decrypt2 writes the plain file and fills the passed SignInfo from the encrypted
            // file, which is how P1 is read back.
            crypto.Decrypt2(enc, back, read);
            Assert.Equal("P1", read.ResPlatformID);
            Assert.Equal(File.ReadAllBytes(plain), crypto.Decrypt(enc, new SignInfo3()));

            // For a file that was never encrypted, Decrypt throws InvalidDataException while
            // Decrypt2 copies it unchanged.
            Assert.Throws<InvalidDataException>(() => crypto.Decrypt(plain, back, new SignInfo4()));
            crypto.Decrypt2(plain, back, new SignInfo4());
            Assert.Equal(File.ReadAllBytes(plain), File.ReadAllBytes(back));

            var bytes = File.ReadAllBytes(enc);
            // Finds >P1< in the encrypted bytes read as ASCII and overwrites the P with Q;
            // decrypting the altered file must raise a CryptographicException.
            bytes[System.Text.Encoding.ASCII.GetString(bytes).IndexOf(">P1<") + 1] = (byte)'Q';
            File.WriteAllBytes(enc, bytes);
            Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => crypto.Decrypt(enc, back, new SignInfo()));

            var text = new StringHandler(new SymmHandler { AlgorithmType = SymmetricAlgorithmType.TripleDES, Key = Enumerable.Range(1, 24).Select(i => (byte)i).ToArray(), IV = new byte[8] });
            // The TripleDES string handler must round-trip text containing non-ASCII characters.
            Assert.Equal("ftp://服务器", text.Decrypt(text.Encrypt("ftp://服务器")));
        }

        [Fact]
        public void BookPackageIsImportedListedOpenedDecryptedAndDeleted()
        {
            var service = CommityService.Instance;
            var action = ActionFactory.CreateCommidityAction(1);
            var book = (TeachMatlModel)action.CreateInstance("数学七年级");
            string pages = book.GetBookPageDir();
            Directory.CreateDirectory(pages);
            File.WriteAllText(Path.Combine(pages, "1.txt"), "page one");
            // Pages are encrypted and the chapter file written before the book is added to the
            // database and imported, the same order the reader tests use.
            new CommidityEncrypt().CryptDir(pages);
            File.WriteAllText(book.UserCurrentChapter, "<book/>");
            action.AddDB(book);
            action.ImportData(book);

            string package = Temp("book.ucb");
            // Saving to a .ucb package and then deleting the book removes its page directory, so
            // the import below has to restore everything from the package alone.
            Assert.True(service.Save(book, null, null, package, null));
            Assert.True(service.DeletCommity(book));
            Assert.False(Directory.Exists(pages));

            Assert.True(service.ImportFile(package, null));
            var imported = service.TeachMatlModelList.Single(m => m.commidity.id == book.commidity.id);
            Assert.Equal("数学七年级", imported.commidity_book.title);
            service.OpenCommity(imported);
            // DecryptBookPages returns a directory holding the decrypted pages.
            string temp = new CommidityDecrypt().DecryptBookPages(imported, true, null, null);
            Assert.Equal("page one", File.ReadAllText(Path.Combine(temp, "1.txt")));

            Assert.True(service.DeletCommity(imported));
            Assert.DoesNotContain(imported, service.TeachMatlModelList);
            // Deleting removes the book from the service's list and its database record.
            Assert.Null(CommidityCrud.Instance.FindCommidity(book.commidity.id));
        }

        [Fact]
        public void TeachingProjectIsSavedAndOpenedAgain()
        {
            // Commodity type 1000 creates a ProjectModelAction, as the cast requires.
            var action = (ProjectModelAction)ActionFactory.CreateCommidityAction(1000);
            var project = (global::DorlaTo.Model.TeachModel.ProjectModel)action.CreateInstance("第一课");
            var data = new DbDatasSerializer { commidity = project.commidity, teach_project = project.Teach_project };
            // Fill f1 is referenced twice: as the project's default page fill and as the back fill
            // of page p1, which belongs to flow node n1.
            data.teach_project.def_page_fill_id = "f1";
            data.filllist.Add(new fill { id = "f1", type = 1 });
            data.teach_flow_nodelist.Add(new teach_flow_node { id = "n1", name = "导入", node_index = 0, project_id = project.commidity.id });
            data.teach_pagelist.Add(new teach_page { id = "p1", name = "第1页", page_index = 0, flow_node_id = "n1", back_fill_id = "f1" });
            action.Save(data);

            var opened = action.Open(project.commidity.id);
            // The three stored values are joined into one string so a single assert compares them
            // all.
            Assert.Equal("第一课|导入|p1", opened.commidity.com_name + "|" + opened.teach_flow_nodelist.Single().name + "|" + opened.teach_pagelist.Single().id);
            Assert.Null(action.Open("no-such-project"));

            // Dropping f1 from the list and clearing both references before saving again must
            // delete the stored fill.
            data.filllist.Clear();
            data.teach_project.def_page_fill_id = data.teach_pagelist[0].back_fill_id = null;
            action.Save(data);
            Assert.False(DaoFactory.CreateFillDao(RepositoryType.SQLITE).TryGetFill(f => f.id == "f1", out _));
        }

        [Fact]
        public void DownloadIsPausedResumedAndCompletedWithProgress()
        {
            // 3 << 20 = 3,145,728 bytes whose values cycle through 0 to 250.
            var data = Enumerable.Range(0, 3 << 20).Select(i => (byte)(i % 251)).ToArray();
            File.WriteAllBytes(Path.Combine(_server.Folder, "big.bin"), data);
            var helper = Resolve<ITransferHelper>("TransferHelper");
            var done = new ManualResetEventSlim();
            long lastProgress = 0;
            string local = Temp("big.bin");
            var server = new FtpServerInf { Bucket = _server.Url + "download", Key = "big.bin" };
            // The progress callback pauses the transfer on its first call only: lastProgress is 0
            // then and the post-increment makes it 1, so later calls do nothing.
            var task = Resolve<IResourceFileManager>("ResourceTaskManager").StartftpDownload(server, "big.bin", local, "big", t => done.Set(), null,
                t => { if (lastProgress++ == 0) helper.PauseTransfer(t.ID); });
            // UserPause must be set as well, marking the pause as one the caller asked for.
            Assert.True(SpinWait.SpinUntil(() => task.FileTransferInf.FileTransferState == FileTransferState.Paused, 20000) && task.FileTransferInf.UserPause);
            // From here lastProgress tracks bytes transferred, so after completion it must equal
            // the full length.
            task.FileTransferInf.Transfer.TransferProgress += (s, e) => lastProgress = e.BytesTransferred;
            helper.ResumeTransfer(task.ID);
            Assert.True(done.Wait(20000) && task.FileTransferInf.FileTransferState == FileTransferState.Completed);
            Assert.Equal(data.Length, lastProgress);
            Assert.Equal(data, File.ReadAllBytes(local));
            // Removing the finished task also drops it from the helper's transfer list.
            helper.DeleResByLoading(task.ID);
            Assert.DoesNotContain(helper.FileTransferInfList, f => f.ID == task.ID);
        }

        [Fact]
        public void FailedAndCanceledTransfersCallTheCancelHandler()
        {
            var manager = Resolve<IResourceFileManager>("ResourceTaskManager");
            var canceled = new ManualResetEventSlim();
            string local = Temp("x.bin");
            // An HTTP download from an unreachable port must end as Failed and call the handler
            // passed as the last argument.
            var failed = manager.StarthttpTask("http://127.0.0.1:1/x", local, "x", t => { }, null, t => canceled.Set());
            Assert.True(canceled.Wait(20000) && failed.FileTransferInf.FileTransferState == FileTransferState.Failed);
            // The same event is reused for the upload check, so it is reset first.
            canceled.Reset();
            File.WriteAllText(local, "log");
            var upload = manager.StartftpUpload(new FtpServerInf { FtpHost = "127.0.0.1", FtpHostPort = 1 }, "/logs/a.xml", local, "", null, null, null, t => canceled.Set());
            Assert.True(canceled.Wait(20000) && upload.FileTransferInf.FileTransferState == FileTransferState.Failed);
        }

        [Fact]
        public void UsageLogIsWrittenAndUploadedByFtp()
        {
            // the shipped setting, where the code looks for it under the test host (its BaseDirectory has no closing separator)
            string config = AppDomain.CurrentDomain.BaseDirectory + @"config\userdatasvrinf\";
            Directory.CreateDirectory(config);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "userdatasvrinf", "userdatasvrinf.xml"), config + "userdatasvrinf.xml", true);
            string dir = AppDomain.CurrentDomain.BaseDirectory + @"user\UserActionPath\";
            // Starting with no log directory makes the single-file match below hold.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            var actions = (UserActionService)FacadeExtension.BusLayer(MyApp.Facade).UserAction;
            actions.AddUserActionTime("moduleShelf");
            // Writes the pending actions to a 7001_*.xml file named after the user id.
            actions.SaveLocalFile();
            string log = Directory.GetFiles(dir, "7001_*.xml").Single();

            // Upload runs on a background thread; its end is detected by the local log file being
            // deleted.
            new Thread(actions.UploadLocalFile) { IsBackground = true }.Start();
            Assert.True(SpinWait.SpinUntil(() => !File.Exists(log), 20000));
            // The log must arrive under files/Stat/Task/STUDENT/ and today's date on the fixture
            // server.
            string remote = Path.Combine(_server.Folder, "files", "Stat", "Task", "STUDENT", DateTime.Now.ToString("yyyy-MM-dd"), Path.GetFileName(log));
            Assert.Contains("ClickTime_moduleShelf", File.ReadAllText(remote));
        }

        [Fact]
        public void MultimediaBookUrlIsBuiltFromItsChapter()
        {
            var mbook = (MultimediaBookModel)ActionFactory.CreateCommidityAction(2).CreateInstance("多媒体书");
            Directory.CreateDirectory(mbook.GetResurceCommidityIDDir());
            // The chapter node carries bookID B100, the multimedia book whose URL the server was
            // seeded with.
            File.WriteAllText(mbook.UserCurrentChapter, "<book><node parentid=\"-1\" label=\"第一章\" level=\"1\" name=\"c1\" ordernum=\"1\" pageNumber=\"1\" startIndex=\"0\" endIndex=\"1\" bookID=\"B100\"/></book>");
            // GetUrl reads the current commodity, so the new book is set there first.
            CommityService.Instance.CurrentCommidity.MultimediaBookModel = mbook;
            Assert.Equal("http://127.0.0.1/mbook/B100", new MbookOpenService().GetUrl());
        }
    }
}
