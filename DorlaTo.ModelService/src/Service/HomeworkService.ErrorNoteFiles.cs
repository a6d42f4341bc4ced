/*
 * Keeps a local error notebook on disk for each subject. InteranlSaveErrorNote takes a JSON array
 * of newly reported error topics and merges it with the stored list. It then drops ids recorded as
 * deleted, copies each new topic's resource files into the subject folder and rewrites the list,
 * info and version files. Two plain-text logs sit beside the merged list: one line per topic each
 * time it is reported, which ReadAddTopic counts per id for SetTopicCount, and one id per line for
 * deletions, written by InternalDeleteTopic and applied by MergeDeleteTopic.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using log4net;
using DorlaTo.Common;
using DorlaTo.Common.CharHelper;
using DorlaTo.ICore.Bus;
using DorlaTo.Platform;

namespace DorlaTo.ModelService.Service
{
    public partial class HomeworkService : IHomeworkBus, IDisposable
    {
        private string dersialString(dynamic obj)
        {
            return JsonConvert.SerializeObject(obj);
        }


        private Tuple<bool, dynamic> compareObj(dynamic a, dynamic b)
        {
            b.id.ToString();
            var chapterid = b.chapterid.ToString();
            List<dynamic> curSubjectChapters = a.ToList();
            var sameChapter = curSubjectChapters.Where(s => s.chapterid == chapterid).ToList()[0];

            dynamic hasChanger = null;
            return hasChanger;
        }

        /// <summary>
        /// 将错题海报保存为错题本
        /// </summary>
        private void InteranlSaveErrorNote(string curSubjectId, string resPath, string jsonString)
        {
            // The incoming topics are parsed once and used twice: merged into the stored list and
            // appended to the add log.
            var json = JArray.Parse(jsonString);

            var context = CreateContext();


            var versionList = new Dictionary<string, SyncVersion>();
            var infoList = new List<ErrorNoteSubjectInfoViewModel>();

            var verJson = ReadErrorsVersion(context.VersionPath);
            var infoJson = ReadErrorsInfo(context.InfoPath);

            // Each row of _subjects holds id, title and name in columns 0 to 2. Every subject is
            // collected, not just the current one, because the info and version files are
            // rewritten whole and would otherwise lose the other subjects. A repeated id in
            // _subjects makes versionList.Add throw.
            for (var i = 0; i <= _subjects.GetUpperBound(0); i++)
            {
                var subId = _subjects[i, 0];
                var subTitle = _subjects[i, 1];
                var subName = _subjects[i, 2];

                CheckErrorNoteDir(subName);

                var curVersionNum = GetErrorsVersion(verJson, subId);
                var curSubInfo = GetErrorsInfo(infoJson, subId);
                curSubInfo.id = subId;
                curSubInfo.title = subTitle;
                curSubInfo.name = subName;

                // The current subject's version and info objects are kept on the context. They are
                // the same objects placed in versionList and infoList, so the later increment and
                // count update reach the saved files.
                if (subId == curSubjectId)
                {
                    context.SubjectName = subName;
                    context.Version = curVersionNum;
                    context.Info = curSubInfo;
                }
                versionList.Add(subId, curVersionNum);
                infoList.Add(curSubInfo);
            }

            // The stored list is read before anything overwrites it. With true, a re-reported
            // topic raises its stored errorTimes by one instead of being added again.
            var mergedErrors = MergeErrorList(context, resPath, ReadErrorsNewJson(context.ErrosJsonOldPath), json, true);
            MergeDeleteTopic(mergedErrors, context.ErrosJsonDeletePath);

            if (context.Version != null) context.Version.UpdateNumber++;
            if (context.Info != null) context.Info.errorCount = mergedErrors.Count;

            // The merged list replaces the stored file, and only afterwards is the raw new list
            // appended to the add log.
            SaveErrorsNewJson(context.ErrosJsonOldPath, mergedErrors);
            SaveAddTopic(context.ErrosJsonNewPath, json);
            SaveErrorsInfo(context, infoList);
            SaveErrorsVersion(context.VersionPath, versionList);
            Win32Helper.ClearMemorySafe();
        }
        #region ErrorsJsonOld

        private void SaveErrorsNewJson(string jsonPath, JArray errorJson)
        {
            try
            {

                var nJson = JsonConvert.SerializeObject(errorJson);
                File.WriteAllText(jsonPath, nJson, new UTF8Encoding(false));
            }
            catch (Exception ex)
            {
                throw new Exception("保存错题本本地新数据错误－" + jsonPath, ex);
            }
        }

        /// <summary>
        /// Returns null when the file is missing. MergeErrorList treats that as having no earlier
        /// topics.
        /// </summary>
        private JArray ReadErrorsNewJson(string errorsPath)
        {
            JArray errorJson = null;
            if (File.Exists(errorsPath))
            {
                var errosText = File.ReadAllText(errorsPath, new UTF8Encoding(false));
                errorJson = JArrayFromJsonString(errosText);
            }
            return errorJson;
        }

        /// <summary>
        /// Returns a new array with new topics first and old topics after. A new topic whose id
        /// already exists in the old list is not added; with addTimes its old errorTimes goes up by
        /// one. A null newErrorList yields an empty array, so a save with nothing new would write
        /// an empty list.
        /// </summary>
        private JArray MergeErrorList(ErrorNoteContext context, string resPath, JArray oldErrorList, JArray newErrorList, bool addTimes = false)
        {
            JArray resultTopics = new JArray();
            if (newErrorList != null)
            {
                if (oldErrorList != null)
                {
                    foreach (JObject errortopicNew in newErrorList)
                    {
                        // ishaveSame stays true only when no old entry has the same id, so true
                        // means the topic really is new.
                        var ishaveSame = true;
                        foreach (JObject errortopicOld in oldErrorList)
                        {
                            if (errortopicOld["id"].Value<string>() == errortopicNew["id"].Value<string>())
                            {
                                if (addTimes)
                                {
                                    errortopicOld["errorTimes"] = errortopicOld["errorTimes"].Value<int>() + 1;   //更改了原来old数据中错误次数
                                }
                                ishaveSame = false;
                                break;
                            }
                        }

                        if (ishaveSame)
                        {
                            // A new topic reported with errorTimes 0 is stored as 1, since
                            // reaching the notebook is itself one error.
                            if (errortopicNew["errorTimes"].Value<int>() == 0)
                            {
                                errortopicNew["errorTimes"] = 1;
                            }
                            resultTopics.Add(errortopicNew);//数据未作新旧json错因比对来更新旧json中对应题目错因，仅加了新发的json数据
                            CopyErrorRes(context, resPath, errortopicNew);
                        }
                    }
                    // The whole old list, including counts raised above, is appended after the new
                    // topics.
                    resultTopics.Add(oldErrorList.ToArray());
                }
                else
                {
                    foreach (JObject errortopicNew in newErrorList)
                    {
                        if (errortopicNew["errorTimes"].Value<int>() == 0)
                        {
                            errortopicNew["errorTimes"] = 1;
                        }
                        CopyErrorRes(context, resPath, errortopicNew);
                        resultTopics.Add(errortopicNew);
                    }
                }
            }
            return resultTopics;
        }

        /// <summary>
        /// Returns false when the topic has no "res" array and true otherwise, even if some files
        /// were skipped or missing.
        /// </summary>
        private bool CopyErrorRes(ErrorNoteContext context, string resPath, JObject itemErrorNote)
        {
            var rs = itemErrorNote["res"] as JArray;
            if (rs == null || rs.Count == 0)
            {
                return false;
            }
            foreach (var rItem in rs)
            {
                string resName = (string)rItem;     // 获取相对路径， .<res/1.jpg>

                // The resource name is appended straight onto resPath, so resPath needs its
                // trailing separator for a name like res/1.jpg to land inside it.
                string resSourceName = Path.GetFullPath(resPath + resName);
                string resDest = context.SubjectPath + resName.Replace('/', '\\');

                // Both source and destination must resolve inside their base folders. A name such
                // as ../x.jpg resolves outside resPath and is logged and skipped rather than
                // copied.
                if (!IsUnderFolder(resPath, resSourceName) || !IsUnderFolder(context.SubjectPath, Path.GetFullPath(resDest)))
                {
                    _logger.ErrorFormat("保存错题本图片路径无效:{0}", resName);
                    continue;
                }

                FileInfo fi = new FileInfo(resSourceName);
                if (fi.Exists)
                {
                    var directoryName = Path.GetDirectoryName(resDest);
                    if (!(directoryName != null && System.IO.Directory.Exists(directoryName)))
                    {
                        System.IO.Directory.CreateDirectory(directoryName);
                    }
                    CopyFile(resSourceName, resDest, "");
                }
                else
                {
                    _logger.ErrorFormat("保存错题本丢失图片:{0}", resSourceName);
                }
            }
            return true;
        }

        /// <summary>
        /// The separator added to the base keeps C:\a from matching C:\ab\x. The check ignores
        /// case, and an empty folder means the current directory.
        /// </summary>
        private static bool IsUnderFolder(string folder, string fullPath)
        {
            var baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseFull.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region ErrorsJsonCount

        /// <summary>
        /// Only records the deletion. The stored list is filtered on the next InteranlSaveErrorNote
        /// through MergeDeleteTopic.
        /// </summary>
        private void InternalDeleteTopic(string subjectId, string errorItemId)   //分开供ipc调用
        {
            var context = CreateContext();
            context.SubjectName = GetSubjectValueByCriteria(0, subjectId, 2);
            SaveDeleteTopic(context.ErrosJsonDeletePath, errorItemId);
        }

        /// <summary>
        /// Adds to each topic's errorTimes the number of times its id appears in the add log. For
        /// example, stored 2 plus three log lines gives 5. Ids missing from the log keep their
        /// value.
        /// </summary>
        private void SetTopicCount(ErrorNoteContext localContext, JArray serverOldErrors)
        {
            var addTopic = ReadAddTopic(localContext.ErrosJsonNewPath);
            foreach (var topicItem in serverOldErrors)
            {
                var oldValue = 0;                                          //增加的次数
                var key = topicItem["id"].Value<string>();
                if (addTopic.ContainsKey(key)) //大小写敏感
                {
                    oldValue = addTopic[key];
                }
                topicItem["errorTimes"] = topicItem["errorTimes"].Value<int>() + oldValue;
            }
        }

        /// <summary>
        /// Matching entries are collected first and removed afterwards, so the array is not changed
        /// while it is being enumerated.
        /// </summary>
        private void MergeDeleteTopic(JArray errorList, string topicDeletedPath)
        {
            var deletedList = ReadDeleteTopic(topicDeletedPath);
            if (deletedList.Count != 0)
            {
                var toRemoves = new List<JToken>();
                foreach (JToken errortopic in errorList)
                {
                    if (deletedList.Contains(errortopic["id"].Value<string>()))
                    {
                        toRemoves.Add(errortopic);
                    }
                }

                foreach (var removeItem in toRemoves)
                {
                    errorList.Remove(removeItem);
                }
            }
        }

        /// <summary>
        /// Each reported topic gets one line of the form id-timestamp. The file is only appended
        /// to, so a topic reported twice has two lines.
        /// </summary>
        private void SaveAddTopic(string addPath, JArray newErrorList)
        {
            var topicAdds = "";
            foreach (JObject errortopic in newErrorList)
            {
                topicAdds += string.Format("{0}-{1}" + Environment.NewLine,
                    errortopic["id"].Value<string>(), DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss"));
            }

            File.AppendAllText(addPath, topicAdds, new UTF8Encoding(false));
        }

        private Dictionary<string, int> ReadAddTopic(string addPath)                     // 记录每题出错的次数，
        {
            var topicAdds = new Dictionary<string, int>();
            if (File.Exists(addPath))
            {
                var texts = File.ReadAllText(addPath, new UTF8Encoding(false));    // 根据本地增加的错题本文件，增加旧错题中出错次数
                var addArray = texts.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var addTopic in addArray)
                {
                    // Only the text before the first '-' is taken as the id. The timestamp is
                    // ignored, and each line adds one to that id's count.
                    var divIndex = addTopic.IndexOf('-');
                    var topicId = addTopic.Substring(0, divIndex);

                    if (topicAdds.ContainsKey(topicId))
                    {
                        topicAdds[topicId]++;
                    }
                    else
                    {
                        topicAdds.Add(topicId, 1);
                    }
                }
            }

            return topicAdds;
        }

        /// <summary>
        /// If the id is already listed, the method returns without writing. Otherwise the whole
        /// file is rewritten with the id added on a new line.
        /// </summary>
        private void SaveDeleteTopic(string deletedPath, string errorItemId)
        {
            var errordeleteds = "";
            if (File.Exists(deletedPath))
            {
                errordeleteds = File.ReadAllText(deletedPath, new UTF8Encoding(false));
            }
            var ids = errordeleteds.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var delId in ids)
            {
                if (delId == errorItemId)
                {
                    return;
                }
            }
            errordeleteds = errordeleteds + errorItemId + Environment.NewLine;
            File.WriteAllText(deletedPath, errordeleteds, new UTF8Encoding(false));
        }

        /// <summary>
        /// Repeated ids in the file are collapsed, so each id appears once in the returned list.
        /// </summary>
        private List<string> ReadDeleteTopic(string deletePath)
        {
            var deletedIds = new List<string>();
            if (File.Exists(deletePath))
            {
                var delTexts = File.ReadAllText(deletePath, new UTF8Encoding(false));
                var delArray = delTexts.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var delItem in delArray)
                {
                    if (!deletedIds.Contains(delItem))
                    {
                        deletedIds.Add(delItem);
                    }
                }
            }
            return deletedIds;
        }

        #endregion

        #region Version

        /// <summary>
        /// Writes {"version":[{"subjectId":…,"versionNum":…}]} with one entry per dictionary key.
        /// The number text comes from SyncVersion.ToString(), and GetErrorsVersion must be able to
        /// split that text back into four dot-separated parts.
        /// </summary>
        private void SaveErrorsVersion(string versionPath, Dictionary<string, SyncVersion> verList)
        {
            try
            {
                var subVersionList = new JArray();
                foreach (var subjectItem in verList.Keys)
                {
                    var subVer = new JObject();
                    subVer["subjectId"] = subjectItem;
                    subVer["versionNum"] = verList[subjectItem].ToString();
                    subVersionList.Add(subVer);
                }
                var newJson = new JObject()
                {
                    ["version"] = subVersionList
                };
                var jsonString = JsonConvert.SerializeObject(newJson);
                File.WriteAllText(versionPath, jsonString, new UTF8Encoding(false));
            }
            catch (Exception ex)
            {
                throw new Exception("保存错题本版本错误－" + versionPath, ex);
            }

        }

        /// <summary>
        /// A missing file gives null, which GetErrorsVersion turns into a default SyncVersion. A
        /// file that cannot be parsed raises ArgumentException instead.
        /// </summary>
        private JObject ReadErrorsVersion(string versionPath)
        {
            JObject verJson = null;
            if (File.Exists(versionPath))
            {
                try
                {
                    var jsonString = File.ReadAllText(versionPath, new UTF8Encoding(false));
                    verJson = JObject.Parse(jsonString);
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("version.json格式不正确", ex);
                }
            }
            return verJson;
        }

        private SyncVersion GetErrorsVersion(JObject verJson, string sujectID)
        {
            var errorsVesion = new SyncVersion();
            if (verJson != null)
            {
                try
                {
                    var subInfoList = verJson.SelectToken("version").Value<JArray>();
                    string verString=null;
                    //find subject info by key
                    for (int i = 0; i < subInfoList.Count; i++)
                    {
                        if (subInfoList[i]["subjectId"].Value<string>() == sujectID)
                        {
                            verString = subInfoList[i]["versionNum"].Value<string>();
                            break;
                        }
                    }
                    //1.1.0.0
                    var sList = verString.Split('.');
                    errorsVesion.VersionNumber = Convert.ToInt32(sList[0]);
                    errorsVesion.ClinetId = sList[1];
                    errorsVesion.SyncNumber = Convert.ToInt32(sList[2]);
                    errorsVesion.UpdateNumber = Convert.ToInt32(sList[3]);
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("版本格式不正确！正确格式如:1.1.0.0");
                }
            }
            return errorsVesion;
        }

        #endregion

        #region Info

        /// <summary>
        /// infoList holds one entry per subject, and the whole file is replaced with them under
        /// "subjects".
        /// </summary>
        private void SaveErrorsInfo(ErrorNoteContext context, List<ErrorNoteSubjectInfoViewModel> infoList)
        {

            try
            {
                var errorInfo = new ErrorNoteInfoViewModel()
                {
                    subjects = infoList
                };

                var jsonString = JsonConvert.SerializeObject(errorInfo);
                File.WriteAllText(context.InfoPath, jsonString, new UTF8Encoding(false));
            }
            catch (Exception ex)
            {
                throw new Exception("保存错题本信息错误－" + context.InfoPath, ex);
            }
        }

        /// <summary>
        /// Returns only the "subjects" array, or null when the file does not exist.
        /// </summary>
        private JArray ReadErrorsInfo(string jsonPath)
        {
            JArray infoArray = null;
            if (File.Exists(jsonPath))
            {
                try
                {
                    var jsonString = File.ReadAllText(jsonPath, new UTF8Encoding(false));
                    var infoJson = JObject.Parse(jsonString);
                    infoArray = infoJson["subjects"].Value<JArray>();
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("info.json格式不正确", ex);
                }
            }

            return infoArray;
        }

        /// <summary>
        /// Copies the first entry with a matching id. When nothing matches, or infoJson is null,
        /// the model comes back empty, and the caller fills in id, title and name itself.
        /// </summary>
        private ErrorNoteSubjectInfoViewModel GetErrorsInfo(JArray infoJson, string sujectID)
        {
            var errorsInfo = new ErrorNoteSubjectInfoViewModel();
            if (infoJson != null)
            {
                try
                {
                    foreach (JObject item in infoJson)
                    {
                        if (item["id"].Value<string>() == sujectID)
                        {
                            errorsInfo.id = item["id"].Value<string>();
                            errorsInfo.name = item["name"].Value<string>();
                            errorsInfo.title = item["title"].Value<string>();
                            errorsInfo.errorCount = item["errorCount"].Value<int>();
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("错题信息不正确！json.info", ex);
                }
            }
            return errorsInfo;
        }
        #endregion
    }
}
