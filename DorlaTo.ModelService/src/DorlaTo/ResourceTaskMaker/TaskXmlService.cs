/*
 * Writes the description XML for a resource upload task. The long MakeDscrpFile overload copies
 * its arguments into one adjuncte, a resource_type holding that attachment plus the user's
 * organisation, and a task_res wrapping both, then passes the tree to the private writer. The
 * commidity overload maps a commidity and a resource onto that overload, supplying fixed values
 * and the logged-in user's details, and logs when writing fails. Callers get true only when the
 * file was created and fully serialized.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using DorlaTo.ResourceTaskMaker.Model;
using DorlaTo.Common.Global;
using DorlaTo.Model.Database;

namespace DorlaTo.ResourceTaskMaker
{
    /// <summary>
    /// 添加申报文件
    /// </summary>
    public class TaskXmlService
    {
        /// <summary>
        /// One logger for the class, named after the declaring type.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region 生成申请xml
        /// <summary>
        /// 生成申请xml
        /// </summary>
        public bool MakeDscrpFile(string dscrpFileName, int app_id, int model_id, string oprate_class, string desc, string create_time,
            string oprate_user, bool is_upload, string resource_id, string old_resource_id, string title, int s_state, int s_creator,
            string s_creator_name, string s_create_time, int index_id, string chapter_ids, string keywords, string resume, int type,
            int year, string adaptive_type, int source_type, string book_edition, int s_state_operator, string s_state_operator_name,
            string s_state_time, string chapter_names, string book_id, string book_name, int publicsher_id, string publicsher,
            int fascicule_id, string fascicule, int grade_level_id, string grade_level, int subject_id, string subject,
            int phase_id, string phase,string md5,string knowledges,string knowledge_ids,string scores,
            string data_modified_time, string filename, string format_name, int format, int mediatype, string mediatype_name,
            string type_content, int type_content_id, string content, long size)
        {
            // Exactly one attachment is built per task; there is no way to pass several files.
            adjuncte ajt = new adjuncte();
            ajt.filename = filename;
            ajt.format_name = format_name;
            ajt.format = format;
            ajt.mediatype = mediatype;
            ajt.mediatype_name = mediatype_name;
            ajt.type_content = type_content;
            ajt.type_content_id = type_content_id;
            ajt.content = content;
            ajt.size = size;

            resource_type res = new resource_type();
            res.resource_id = resource_id;
            res.old_resource_id = old_resource_id;
            res.title = title;
            res.s_state = s_state;
            res.s_creator = s_creator;
            res.s_creator_name = s_creator_name;
            res.s_create_time = s_create_time;
            res.index_id = index_id;
            res.chapter_ids = chapter_ids;
            res.keywords = keywords;
            res.resume = resume;
            res.type = type;
            res.year = year;
            res.adaptive_type = adaptive_type;
            res.source_type = source_type;
            res.book_edition = book_edition;
            res.s_state_operator = s_state_operator;
            res.s_state_operator_name = s_state_operator_name;
            res.s_state_time = s_state_time;
            res.chapter_names = chapter_names;
            res.book_id = book_id;
            res.book_name = book_name;
            res.publicsher_id = publicsher_id;
            res.publicsher = publicsher;
            res.fascicule_id = fascicule_id;
            res.fascicule = fascicule;
            res.grade_level_id = grade_level_id;
            res.grade_level = grade_level;
            res.subject_id = subject_id;
            res.subject = subject;
            res.phase_id = phase_id;
            res.phase = phase;
            res.md5 = md5;
            res.knowledges = knowledges;
            res.knowledge_ids = knowledge_ids;
            res.scores = scores;
            res.data_modified_time = data_modified_time;
            res.adjunctes = new List<adjuncte>();
            res.adjunctes.Add(ajt);
            // The organisation comes from the logged-in user, so a user must be set in
            // GlobalVariant before this runs.
            res.creator_org_id = GlobalVariant.Instance.User.org_id;
            res.creator_org_name = GlobalVariant.Instance.User.org_name;

            task_res t = new task_res();
            t.app_id = app_id;
            t.model_id = model_id;
            t.oprate_class = oprate_class;
            t.desc = desc;
            t.create_time = create_time;
            t.oprate_user = oprate_user;
            t.is_upload = is_upload;
            t.resource = res;

            return MakeDscrpFile(t, dscrpFileName);
        }

        public bool MakeDscrpFile(DorlaTo.Model.Database.commidity com, DorlaTo.Model.Database.resource res, string dscrpLocalFileName)
        {
            // Empty numeric strings become -1, e.g. com.subject_id "" gives -1 and "5" gives 5,
            // while a non-numeric value makes int.Parse throw out of this method. res.size must
            // have a value, since .Value on an empty nullable throws. The same user id fills
            // s_creator and s_state_operator, and s_state_time is the current local time in the
            // sortable pattern yyyy-MM-ddTHH:mm:ss.
            bool ret = this.MakeDscrpFile(dscrpLocalFileName, 1, 1, "ResourceUploader",
                res.description, res.create_time, GlobalVariant.Instance.User.name, true,
                res.id, res.id, res.title, 110, string.IsNullOrEmpty(GlobalVariant.Instance.User.id) ? -1 : int.Parse(GlobalVariant.Instance.User.id), GlobalVariant.Instance.User.name, res.create_time,
                (int)res.index_id, res.chapter_id, null, null, 0, 0, "30", 2, null, string.IsNullOrEmpty(GlobalVariant.Instance.User.id) ? -1 : int.Parse(GlobalVariant.Instance.User.id),
                GlobalVariant.Instance.User.name, System.DateTime.Now.ToString("s"), res.chapter_name, res.commidity_platform_id, res.book_name,
                string.IsNullOrEmpty(com.publisher_id) ? -1 : int.Parse(com.publisher_id), com.publisher, string.IsNullOrEmpty(com.fascicule_id) ? -1 : int.Parse(com.fascicule_id), com.fascicule, string.IsNullOrEmpty(com.grade_level_id) ? -1 : int.Parse(com.grade_level_id), com.grade_level, string.IsNullOrEmpty(com.subject_id) ? -1 : int.Parse(com.subject_id), com.subject, string.IsNullOrEmpty(com.phase_id) ? -1 : int.Parse(com.phase_id), com.phase, com.md5,
                null, null, null, res.last_chage_time, GetResRemoteShortFileName(res), res.format_name, string.IsNullOrEmpty(res.res_format) ? -1 : int.Parse(res.res_format), string.IsNullOrEmpty(res.res_media_type) ? -1 : int.Parse(res.res_media_type)
                , res.res_media_type_name, res.res_content_type_name, string.IsNullOrEmpty(res.res_content_type) ? -1 : int.Parse(res.res_content_type), null, res.size.Value);
            if (!ret)
            {
                // Only the file name is logged here; the exception message was already logged by
                // the private writer.
                _logger.DebugFormat("生成描述文件失败: {0}", dscrpLocalFileName);
            }

            return ret;
        }

        private string GetResRemoteShortFileName(resource res)
        {
            // The attachment name is the resource id and its type name joined by a dot, e.g. id
            // abc with type mp4 gives abc.mp4.
            return string.Format("{0}.{1}", res.id, res.res_type_name);
        }

        /// <summary>
        /// 生成申请xml
        /// </summary>
        private bool MakeDscrpFile(task_res t, string dscrpFileName)
        {
            try
            {
                // A serializer built for task_res also covers the nested resource_type and
                // adjuncte types.
                XmlSerializer writer = new XmlSerializer(typeof(task_res));
                // FileMode.Create replaces any existing file at that path, so a rerun overwrites
                // the earlier description.
                FileStream file = new FileStream(dscrpFileName, FileMode.Create);
                writer.Serialize(file, t);
                file.Close();
            }
            catch (Exception ee)
            {
                // Any failure, from opening the file to serializing, is logged with its message
                // and reported as false instead of being thrown.
                _logger.ErrorFormat("Make task_res xml fail: {0}",ee.Message);
                return false;
            }
            return true;
        }
        #endregion
    }
}
