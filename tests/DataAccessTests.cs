/*
 * Exercises the data-access layer against one shared local database file: each test writes rows,
 * reads them back with criteria lambdas, then updates or deletes them and checks the result. Ids,
 * accounts and parent keys come fresh from NewId or the clock, so tests never match each other's
 * rows or rows left by earlier runs. Repositories come either from DaoFactory with a
 * RepositoryType or from the DaoFacade that DaoLayer returns for MyApp.Facade. Several tests write
 * through one of these and read through another, so they also check that both reach the same
 * tables.
 */
using System;
using System.Linq;
using DorlaTo.DataAccess;
using DorlaTo.DataAccess.AdoDotNet;
using DorlaTo.ICore.Dao;
using DorlaTo.Model.Database;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using LinqKit;
using Xunit;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>
    /// The local database file (tables from db\schema.sql), each repository family taken from
    /// DaoFactory / DaoLayer() as the program takes it.
    /// </summary>
    public class DataAccessTests
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, used both as row ids and as per-test
        /// filter values.
        /// </summary>
        private static string NewId() => Guid.NewGuid().ToString("N");

        /// <summary>
        /// Expression-bodied, so DaoLayer is called again at each use rather than cached.
        /// </summary>
        private static DaoFacade Layer => FacadeExtension.DaoLayer(MyApp.Facade);

        [Fact]
        public void UserRowIsWrittenReadUpdatedAndDeleted()
        {
            IUserDao dao = DaoFactory.CreateUserDao();
            var user = new app_user { id = NewId(), account = "acc_" + NewId(), name = "A", auto_login = 1 };
            dao.AddUser(user);
            // The account includes a fresh id, so this lookup can match only the row just added.
            Assert.True(dao.TryGetUser(u => u.account == user.account, out var read) && read.name == "A");

            read.name = "B";
            dao.UpdateUser(read);
            // Single() fails if UpdateUser added a second row instead of changing the one with
            // this id.
            Assert.Equal("B", dao.GetUsersByCriteria(u => u.id == user.id).Single().name);

            dao.DeleteUser(read);
            Assert.False(dao.TryGetUser(u => u.id == user.id, out _));
        }

        [Fact]
        public void GetPidGivesDistinctIdsAboveTheStoredOnes()
        {
            var tools = Layer.CreateDataBaseTools();
            // Three ids from one GetPids call plus one from GetPid for the same table must be 4
            // distinct values, so a batch and a single call never overlap.
            var all = tools.GetPids(typeof(resource).Name, 3).Concat(new[] { tools.GetPid(typeof(resource).Name) });
            Assert.Equal(4, all.Distinct().Count());

            // After a row with id 999999999 is stored, the next pid must be larger, so GetPid has
            // to account for ids already in the table.
            DaoFactory.CreateResourceDao(RepositoryType.ADO).AddOrUpdateResource(new resource { id = "999999999", title = "max" });
            Assert.True(long.Parse(tools.GetPid(typeof(resource).Name)) > 999999999L);
            Assert.NotEqual(tools.GenerateEncKey(), tools.GenerateEncKey());
            // A table name carrying SQL text must be refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => tools.GetPid("resource; drop table x"));
        }

        [Fact]
        public void ResourcesAreFoundByBookAndPageRangeAndDeletedByBook()
        {
            var dao = DaoFactory.CreateResourceDao(RepositoryType.ADO);
            string book = NewId();
            for (int page = 1; page <= 5; page++)
                dao.AddResource(new resource { id = NewId(), commidity_id = book, index_id = page, title = "p" + page });
            // Same page number but another book, so the range query below must not return it.
            dao.AddResource(new resource { id = NewId(), commidity_id = NewId(), index_id = 3 });

            Assert.Equal(5, dao.GetResourcesByCriteria(r => r.commidity_id == book).Count());
            int start = 2, end = 4;
            // start and end are captured locals, so the criteria must work with closure values and
            // not only constants; pages 2 to 4 of this book give p2, p3 and p4.
            var range = dao.GetResourcesByCriteria(r => r.commidity_id == book && r.index_id >= start && r.index_id <= end).Select(r => r.title).OrderBy(t => t);
            Assert.Equal(new[] { "p2", "p3", "p4" }, range);

            Assert.True(dao.TryGetResource(r => r.commidity_id == book && r.index_id == 5, out var res));
            // The apostrophe checks that a quote survives the update and read unchanged.
            res.title = "it's p5";
            dao.UpdateResource(res);
            Assert.True(dao.TryGetResource(r => r.id == res.id, out var read) && read.title == "it's p5");

            dao.DeletResourcesByCommityId(book);
            Assert.Empty(dao.GetResourcesByCriteria(r => r.commidity_id == book));
        }

        [Fact]
        public void CommidityIsAddedOrUpdatedAndFoundByUser()
        {
            string id = NewId();
            var coms = DaoFactory.CreateCommidityDao(RepositoryType.SQLITE);
            foreach (var name in new[] { "Book", "Book 2" })
                coms.AddOrUpdateCommidity(new commidity { id = id, com_name = name, com_type = 1, user_platform_id = "u1" });
            var byUser = coms.GetCommiditysByCriteria(c => c.user_platform_id == "u1" && c.id == id).ToList();
            Assert.Equal("Book 2", Assert.Single(byUser).com_name);
        }

        [Fact]
        public void BookmarksAreQueriedByUserBookAndPageRange()
        {
            var dao = DaoFactory.CreateBookmarkDao(RepositoryType.SQLiteServer);
            string book = NewId();
            foreach (var page in new[] { 1, 3, 5, 7 })
                dao.AddBookmark(new book_mark { id = NewId(), user_platform_id = "u1", commdity_id = book, page_index = page });
            // Another user's mark at page 3, which the user filter must exclude.
            dao.AddBookmark(new book_mark { id = NewId(), user_platform_id = "u2", commdity_id = book, page_index = 3 });

            // True<T>() starts from an always-true expression so And can be chained; user u1, this
            // book and pages 2 to 5 leave 3 and 5 of the pages 1, 3, 5 and 7.
            var where = PredicateBuilder.True<book_mark>();
            where = where.And(p => p.user_platform_id == "u1").And(p => p.commdity_id == book);
            where = where.And(p => p.page_index >= 2).And(p => p.page_index <= 5);
            var marks = dao.GetBookmarksByCriteria(where).OrderBy(m => m.page_index).ToList();
            // page_index is long?, so the expected sequence is long? too.
            Assert.Equal(new long?[] { 3, 5 }, marks.Select(m => m.page_index));
        }

        [Fact]
        public void HomeworkWithAnswersAndTopicsIsReplacedInBatches()
        {
            string user = NewId(), hid = NewId();
            var hw = new homework { id = NewId(), homework_id = hid, class_id = "c1", user_id = user, state = 7, class_correct_rate = 0.5 };
            var topics = new[] { "t1", "t2" }.Select(t => new homework_topic { id = NewId(), homework_classId = hw.id, topic_id = t, user_id = user }).ToArray();
            // Each of the three tables gets its rows through its own family's AddMultiModelSafe.
            Layer.CreateHomeworkDao().AddMultiModelSafe(new[] { hw });
            Layer.CreateHomeworkAnswerDao().AddMultiModelSafe(new[] { new homework_answer { id = NewId(), homework_classId = hw.id, user_id = user, correct_count = 3 } });
            Layer.CreateHomeworkTopicDao().AddMultiModelSafe(topics);

            Assert.True(Layer.CreateHomeworkDao().TryGetModel(h => h.homework_id == hid && h.class_id == "c1" && h.user_id == user, out var read));
            Assert.True(read.state == 7 && read.class_correct_rate == 0.5);
            Assert.True(Layer.CreateHomeworkAnswerDao().TryGetModel(a => a.homework_classId == hw.id && a.user_id == user, out var a1) && a1.correct_count == 3);
            Assert.Equal(2, Layer.CreateHomeworkTopicDao().GetModelsByCriteria(t => t.homework_classId == hw.id).Count());

            // Topics go first, then the homework row found above.
            Layer.CreateHomeworkTopicDao().DeleteMultiModelSafe(topics);
            Layer.CreateHomeworkDao().DeleteMultiModelSafe(new[] { read });
            Assert.Empty(Layer.CreateHomeworkTopicDao().GetModelsByCriteria(t => t.homework_classId == hw.id));
            Assert.False(Layer.CreateHomeworkDao().TryGetModel(h => h.homework_id == hid, out _));
        }

        [Fact]
        public void TeachingProjectRowsAreFoundByParentAndDeletedWithTheProject()
        {
            string prj = NewId(), node = NewId(), page = NewId(), res = NewId(), fillId = NewId();
            var nodes = DaoFactory.CreateTeachFlownodeDao(RepositoryType.ADO);
            var pages = DaoFactory.CreateTeachPageDao(RepositoryType.SQLITE);
            var objs = DaoFactory.CreateTeachObjectDao(RepositoryType.ADO);
            // The project names the fill through def_page_fill_id; the node hangs off the project,
            // the page off the node, and the resource off the node through chapter_id.
            DaoFactory.CreateTeachProjectDao(RepositoryType.SQLITE).AddOrUpdateProject(new teach_project { id = prj, def_page_fill_id = fillId });
            nodes.AddFlownode(new teach_flow_node { id = node, project_id = prj, node_index = 1, name = "n" });
            pages.AddOrUpdatePage(new teach_page { id = page, flow_node_id = node, page_index = 1 });
            DaoFactory.CreateFillDao(RepositoryType.ADO).AddOrUpdateFill(new fill { id = fillId, type = 2 });
            Layer.CreateResourceDao().AddResource(new resource { id = res, chapter_id = node });
            // The same resource and key twice: the test expects one row holding the later value
            // "4".
            objs.AddOrUpdateObject(res, "TabIndex", "1");
            objs.AddOrUpdateObject(res, "TabIndex", "4");

            Assert.Equal("n", nodes.GetFlownodesByCriteria(n => n.project_id == prj).Single().name);
            Assert.True(pages.TryGetPage(p => p.flow_node_id == node, out _));
            Assert.Equal("4", objs.GetObjectsByCriteria(o => o.res_id == res).Single().the_value);
            Assert.True(Layer.CreateFillDao().TryGetFill(f => f.id == fillId, out var f1) && f1.type == 2);

            // Only the project id is passed, yet the checks below expect its nodes, pages, the
            // object rows of its resources and its fill to be gone too.
            Layer.CreateTeachProjectDao().DeleteProject(prj);
            Assert.False(Layer.CreateTeachProjectDao().TryGetProject(p => p.id == prj, out _));
            Assert.Empty(nodes.GetFlownodesByCriteria(n => n.project_id == prj));
            Assert.False(pages.TryGetPage(p => p.id == page, out _));
            Assert.Empty(objs.GetObjectsByCriteria(o => o.res_id == res));
            Assert.False(Layer.CreateFillDao().TryGetFill(f => f.id == fillId, out _));
        }

        [Fact]
        public void DictionarySyncReplacesRowsAndIsQueriedByParent()
        {
            var dao = DaoFactory.CreateSysdicDao(RepositoryType.Sqlite);
            long parent = DateTime.Now.Ticks;
            // Ids are parent+1 and parent+2; dic_orderby is 3-n, so Math gets 2 and Art gets 1.
            Func<long, string, sys_dic> dic = (n, name) => new sys_dic { id = parent + n, parent_id = parent, dic_name = name, dic_orderby = 3 - n };
            dao.AddSys_dics(new[] { dic(1, "Math"), dic(2, "Art") });
            // Id parent+1 again: the row is replaced, so "Math" becomes "Maths" and keeps order 2.
            dao.AddSys_dics(new[] { dic(1, "Maths") });

            // Read through RepositoryType.Local and sorted by dic_orderby: Art (1), then Maths
            // (2).
            var names = DaoFactory.CreateSysdicDao(RepositoryType.Local).GetSysdicsByCriteria(d => d.parent_id == parent).OrderBy(d => d.dic_orderby).Select(d => d.dic_name);
            Assert.Equal(new[] { "Art", "Maths" }, names);
        }

        [Fact]
        public void ClassesGetDatabaseIdsAndAreRemovedByCreator()
        {
            var dao = DaoFactory.CreateUserClassDao(RepositoryType.DorlaTo);
            string creator = NewId();
            // No id is set; the test expects the database to assign distinct ids to both rows, and
            // the name's apostrophe must survive AddUserClassSql.
            dao.AddUserClassSql(new app_class { class_name = "C'1", class_num = "n1", s_create_id = creator });
            dao.AddUserClassSql(new app_class { class_name = "C2", class_num = "n2", s_create_id = creator });
            var classes = dao.GetUserClassByCriteria(c => c.s_create_id == creator).ToList();
            Assert.Equal(2, classes.Select(c => c.id).Distinct().Count());
            Assert.Contains(classes, c => c.class_name == "C'1");

            // Only classes[0] is passed, yet the creator must have no classes left afterwards.
            dao.RemoveUserClass(classes[0]);
            Assert.Empty(dao.GetUserClassByCriteria(c => c.s_create_id == creator));
        }
    }
}
