// Stand-in for the platform server's homework services (hw_*, att_*). Data lists:
// "classMembers" [{classId, className, userId, userName}] (class rosters),
// "orgDevices" [{orgID, ftpHost, ftpPort, ftpUser, ftpPWD, ftpRelativeURL, relativeURL, httpURL, deviceType}]
// (an organisation's file server; without ftpHost it is the stand-in's own FTP server),
// "homeworkRanges" [{teacherId, id, name}], and what the services store: "homeworks",
// "homeworkAtts", "homeworkDistributes", "homeworkCompletes".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace PlatformServer
{
    public partial class Program
    {
        /// <summary>
        /// Each service is registered by name with a handler that takes the request's parameters as
        /// a JObject and answers from the named data lists. Saving or editing a homework replaces
        /// its own attachments (those with no completeId), and publishing adds a distribution for
        /// each target-class member not yet given one. hw_Do copies a distribution into a complete,
        /// linked by distibuteId, replaces that complete's attachments and leaves it waiting to be
        /// marked; hw_Mark then records the rank. HomeworkInfo derives the statistics from the
        /// rosters and completes, and Device may start the FTP server through FtpPort.
        /// </summary>
        private static readonly bool HomeworkRegistered = Register("hw_SaveOrPublisth", (p, r) => SaveHomework(p, null))
            && Register("hw_Edit", EditHomework)
            && Register("hw_GetHomeWorkTeacherDisList", TeacherHomeworkList)
            && Register("hw_Range", (p, r) => new JArray(List("homeworkRanges").Where(x => (string)x["teacherId"] == (string)p["teacherId"])))
            && Register("hw_Do", DoHomework)
            && Register("hw_QueryHomeWorkDisById", QueryDistribute)
            && Register("hw_QueryHomeWorkById", QueryHomework)
            && Register("hw_GetMemInfoList", MemberList)
            && Register("hw_GetComHomeWorkInfoByUser", StudentAnswer)
            && Register("hw_Mark", Mark)
            && Register("hw_QueryHomeWorkComById", QueryComplete)
            && Register("hw_GetClassStaInfo", QueryHomework)
            && Register("att_Upload", (p, r) => new JObject { { "result", new JArray(new[] { Device((string)p["orgID"]) }.Where(d => d != null)) } })
            && Register("att_Down", AttachmentDown);

        private static JObject Find(string list, string key, string value)
        {
            return List(list).OfType<JObject>().FirstOrDefault(x => value != null && (string)x[key] == value);
        }

        /// <summary>
        /// The organisation's file server; one given without ftpHost is this stand-in's own
        /// (Program.FileServer.cs).
        /// </summary>
        private static JObject Device(string orgId)
        {
            var device = Find("orgDevices", "orgID", orgId);
            if (device == null || device["ftpHost"] != null)
            {
                return device;
            }
            device = (JObject)device.DeepClone();
            device["ftpHost"] = "127.0.0.1";
            device["ftpPort"] = FtpPort.ToString();
            return device;
        }

        private static string[] Split(JObject param, string name)
        {
            return ((string)param[name] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Saves a new homework, or the one given (hw_Edit). sState "0" only saves it; any other
        /// state publishes it: every member of each target class gets a distribution (once).
        /// The attachments are the ';'-joined lists fileName, fileTitle, relativeUrl and size.
        /// </summary>
        private static JToken SaveHomework(JObject param, JObject homework)
        {
            if (string.IsNullOrEmpty((string)param["title"]) || string.IsNullOrEmpty((string)param["ownerId"]))
            {
                return Error("hw_title_owner_required");
            }
            if (homework == null)
            {
                homework = new JObject { { "homeworkId", Guid.NewGuid().ToString("N") }, { "createTime", Now() } };
                List("homeworks").Add(homework);
            }
            foreach (var name in new[] { "title", "deadLine", "memo", "owner", "ownerId", "sState", "subject", "subjectId", "targetClasses", "targetClassIds" })
            {
                homework[name] = param[name];
            }
            if (param["topicCount"] != null)
            {
                homework["topiccount"] = (string)param["topicCount"];
            }
            var id = (string)homework["homeworkId"];
            var atts = List("homeworkAtts");
            foreach (var old in atts.Where(a => (string)a["homeworkId"] == id && (string)a["completeId"] == null).ToList())
            {
                atts.Remove(old);
            }
            AddAttachments(param, id, null);
            if ((string)param["sState"] != "0")
            {
                if (homework["publishTime"] == null)
                {
                    homework["publishTime"] = Now();
                }
                foreach (var member in List("classMembers").Where(m => Split(param, "targetClassIds").Contains((string)m["classId"])).ToList())
                {
                    if (!List("homeworkDistributes").Any(d => (string)d["homeworkId"] == id && (string)d["classId"] == (string)member["classId"] && (string)d["studentId"] == (string)member["userId"]))
                    {
                        List("homeworkDistributes").Add(new JObject
                        {
                            { "distributeId", Guid.NewGuid().ToString("N") }, { "homeworkId", id }, { "classId", member["classId"] },
                            { "className", member["className"] }, { "studentId", member["userId"] }, { "student", member["userName"] },
                            { "teacher", homework["owner"] }, { "teacherId", homework["ownerId"] }, { "title", homework["title"] },
                            { "subject", homework["subject"] }, { "subjectId", homework["subjectId"] }, { "deadLine", homework["deadLine"] },
                            { "publishTime", homework["publishTime"] }, { "completeStatus", "0" },
                        });
                    }
                }
            }
            return Ok(new JObject { { "homeworkId", id } });
        }

        private static void AddAttachments(JObject param, string homeworkId, string completeId)
        {
            int size;
            string[] names = Split(param, "fileName"), titles = Split(param, "fileTitle"), urls = Split(param, "relativeUrl"), sizes = Split(param, "size");
            for (int i = 0; i < names.Length; i++)
            {
                List("homeworkAtts").Add(new JObject
                {
                    { "attId", Guid.NewGuid().ToString("N") }, { "homeworkId", homeworkId }, { "completeId", completeId }, { "filename", names[i] },
                    { "title", i < titles.Length ? titles[i] : names[i] }, { "relativeUrl", i < urls.Length ? urls[i] : "" },
                    { "size", i < sizes.Length && int.TryParse(sizes[i], out size) ? size : 0 },
                });
            }
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Only the owner may edit a homework.
        /// </summary>
        private static JToken EditHomework(JObject param, HttpListenerRequest request)
        {
            var homework = Find("homeworks", "homeworkId", (string)param["homeworkId"]);
            if (homework == null)
            {
                return Error("hw_notfound");
            }
            if ((string)homework["ownerId"] != (string)param["ownerId"])
            {
                return Error("hw_not_owner");
            }
            return SaveHomework(param, homework);
        }

        /// <summary>
        /// The teacher's homeworks, newest first, page cpage (from 1) of pageSize.
        /// </summary>
        private static JToken TeacherHomeworkList(JObject param, HttpListenerRequest request)
        {
            int page = Math.Max(1, (int?)param["cpage"] ?? 1), size = (int?)param["pageSize"] ?? 0;
            var mine = List("homeworks").Where(h => (string)h["ownerId"] == (string)param["userID"]).OrderByDescending(h => (string)h["createTime"]).ToList();
            return Ok(new JArray(size > 0 ? mine.Skip((page - 1) * size).Take(size) : mine));
        }

        /// <summary>
        /// A student hands in (or again) the homework of his distribution; it then waits to be marked.
        /// </summary>
        private static JToken DoHomework(JObject param, HttpListenerRequest request)
        {
            var distribute = Find("homeworkDistributes", "distributeId", (string)param["distributeId"]);
            if (distribute == null || (string)distribute["studentId"] != (string)param["studentId"])
            {
                return Error("hw_distribute_notfound");
            }
            var complete = Find("homeworkCompletes", "distibuteId", (string)distribute["distributeId"]);
            if (complete == null)
            {
                complete = (JObject)distribute.DeepClone();
                complete.Remove("distributeId");
                complete["distibuteId"] = distribute["distributeId"];
                complete["completeId"] = Guid.NewGuid().ToString("N");
                List("homeworkCompletes").Add(complete);
            }
            var completeId = (string)complete["completeId"];
            complete["completeTime"] = Now();
            complete["completeStatus"] = distribute["completeStatus"] = "1";
            complete["memo"] = param["memo"];
            complete["markStatus"] = "0";
            var atts = List("homeworkAtts");
            foreach (var old in atts.Where(a => (string)a["completeId"] == completeId).ToList())
            {
                atts.Remove(old);
            }
            AddAttachments(param, (string)complete["homeworkId"], completeId);
            return Ok(new JObject { { "completeId", completeId } });
        }

        private static JToken QueryHomework(JObject param, HttpListenerRequest request)
        {
            var id = (string)param["homeworkId"];
            return Find("homeworks", "homeworkId", id) == null ? Error("hw_notfound") : HomeworkInfo(id, (string)param["classId"]);
        }

        private static JToken QueryDistribute(JObject param, HttpListenerRequest request)
        {
            var distribute = Find("homeworkDistributes", "distributeId", (string)param["distributeId"]);
            if (distribute == null)
            {
                return Error("hw_distribute_notfound");
            }
            var info = HomeworkInfo((string)distribute["homeworkId"], (string)distribute["classId"]);
            info["homeWorkDistribute"] = distribute;
            return new JObject { { "result", info } };
        }

        private static JToken MemberList(JObject param, HttpListenerRequest request)
        {
            return new JArray(Completes((string)param["homeworkId"], (string)param["classId"])
                .Where(c => (string)c["markStatus"] == (string)param["markStatus"])
                .Select(c => new JObject { { "classId", c["classId"] }, { "className", c["className"] }, { "userId", c["studentId"] }, { "userName", c["student"] } }));
        }

        private static JToken StudentAnswer(JObject param, HttpListenerRequest request)
        {
            var complete = Completes((string)param["homeworkId"], (string)param["classId"]).FirstOrDefault(c => (string)c["studentId"] == (string)param["studentId"]);
            return complete == null ? Error("hw_not_done") : AnswerInfo(complete);
        }

        private static JToken QueryComplete(JObject param, HttpListenerRequest request)
        {
            var complete = Find("homeworkCompletes", "completeId", (string)param["completeId"]);
            return complete == null ? Error("hw_complete_notfound") : AnswerInfo(complete);
        }

        private static JObject AnswerInfo(JObject complete)
        {
            var info = HomeworkInfo((string)complete["homeworkId"], (string)complete["classId"]);
            info["homeWorkComplete"] = complete;
            info["attList"] = new JArray(List("homeworkAtts").Where(a => (string)a["completeId"] == (string)complete["completeId"]));
            return info;
        }

        /// <summary>
        /// A rank of A to D counts in the statistics; the mark must name the complete's homework and student.
        /// </summary>
        private static JToken Mark(JObject param, HttpListenerRequest request)
        {
            var complete = Find("homeworkCompletes", "completeId", (string)param["completeId"]);
            if (complete == null || (string)complete["homeworkId"] != (string)param["homeworkId"] || (string)complete["studentId"] != (string)param["studentId"])
            {
                return Error("hw_complete_notfound");
            }
            complete["rank"] = param["rank"];
            complete["comment"] = param["comment"];
            complete["markStatus"] = "1";
            return Ok(true);
        }

        private static IEnumerable<JObject> Completes(string homeworkId, string classId)
        {
            return List("homeworkCompletes").OfType<JObject>().Where(c => (string)c["homeworkId"] == homeworkId && (classId == null || (string)c["classId"] == classId));
        }

        /// <summary>
        /// The homework, its attachments and target classes, and for classId (or all its classes) the
        /// students on time, late and unfinished with the statistics.
        /// </summary>
        private static JObject HomeworkInfo(string homeworkId, string classId)
        {
            var homework = Find("homeworks", "homeworkId", homeworkId);
            var classIds = ((string)homework["targetClassIds"] ?? "").Split(';').Where(c => classId == null || c == classId).ToList();
            var members = List("classMembers").Where(m => classIds.Contains((string)m["classId"])).ToList();
            var completes = Completes(homeworkId, classId).ToList();
            DateTime deadLine;
            bool hasDeadLine = DateTime.TryParse((string)homework["deadLine"], out deadLine);
            Func<JToken, JObject> student = m => new JObject { { "classId", m["classId"] }, { "className", m["className"] }, { "userId", m["userId"] }, { "userName", m["userName"] } };
            Func<JObject, bool> late = c => hasDeadLine && DateTime.Parse((string)c["completeTime"]) > deadLine;
            Func<JToken, JObject> done = m => completes.FirstOrDefault(c => (string)c["studentId"] == (string)m["userId"] && (string)c["classId"] == (string)m["classId"]);
            var sta = new JObject
            {
                { "homeworkId", homeworkId }, { "classId", classId }, { "title", homework["title"] }, { "subject", homework["subject"] },
                { "subjectId", homework["subjectId"] }, { "ownerId", homework["ownerId"] }, { "sState", homework["sState"] },
                { "publishTime", homework["publishTime"] }, { "deadLine", homework["deadLine"] },
                { "totalNumber", members.Count }, { "ontimeNumber", completes.Count(c => !late(c)) }, { "timeoutNumber", completes.Count(late) },
                { "unfinishedNumber", members.Count(m => done(m) == null) }, { "needMarkNumber", completes.Count(c => (string)c["markStatus"] == "0") },
                { "completeRate", members.Count == 0 ? 0 : completes.Count * 100 / members.Count },
            };
            foreach (var rank in new[] { "a", "b", "c", "d" })
            {
                sta[rank + "Count"] = completes.Count(c => string.Equals((string)c["rank"], rank, StringComparison.OrdinalIgnoreCase));
            }
            return new JObject
            {
                { "homeWork", homework }, { "homeWorkSta", sta },
                { "classList", new JArray(classIds.Select(c => new JObject { { "classId", c }, { "classMembers", members.Count(m => (string)m["classId"] == c) },
                    { "className", members.Where(m => (string)m["classId"] == c).Select(m => m["className"]).FirstOrDefault() } })) },
                { "ontimeMem", new JArray(members.Where(m => done(m) != null && !late(done(m))).Select(student)) },
                { "timeoutMem", new JArray(members.Where(m => done(m) != null && late(done(m))).Select(student)) },
                { "unfinishedMem", new JArray(members.Where(m => done(m) == null).Select(student)) },
                { "homeWorkTopicSta", new JArray() },
                { "attList", new JArray(List("homeworkAtts").Where(a => (string)a["homeworkId"] == homeworkId && (string)a["completeId"] == null)) },
            };
        }

        /// <summary>
        /// Where an attachment lies: its relativeUrl on the file server of the organisation asked for.
        /// </summary>
        private static JToken AttachmentDown(JObject param, HttpListenerRequest request)
        {
            var att = Find("homeworkAtts", "attId", (string)param["attID"]);
            var device = Device((string)param["orgID"]);
            if (att == null || device == null)
            {
                return Error("att_notfound");
            }
            return new JObject
            {
                { "result", new JArray(new JObject
                {
                    { "filePath", "/" + ((string)att["relativeUrl"]).TrimStart('/') }, { "ftp_host", device["ftpHost"] }, { "ftp_port", device["ftpPort"] },
                    { "ftp_user", device["ftpUser"] }, { "ftp_pwd", device["ftpPWD"] }, { "ftp_relativeurl", device["ftpRelativeURL"] },
                    { "http_url", device["httpURL"] }, { "device_type", device["deviceType"] },
                }) }
            };
        }
    }
}
