/*
 * Plain data classes with public fields and no behaviour: a task_res holds one resource_type in
 * resource, and each resource_type holds a list of adjuncte in adjunctes. No field has an
 * initializer, so strings, the nested object and the list start null and numbers start at zero.
 */
using System;
using System.Collections.Generic;

namespace DorlaTo.ResourceTaskMaker.Model
{
    public class task_res
    {
        public int app_id;
        public int model_id;
        public string oprate_class;
        public string desc;
        public string create_time;
        public string oprate_user;
        public Boolean is_upload;
        /// <summary>
        /// Code that reads the nested resource must check it for null first.
        /// </summary>
        public resource_type resource;
    }
    public class resource_type
    {
        public string resource_id;
        public string old_resource_id;
        public string title;
        public int s_state;
        public int s_creator;
        public string s_creator_name;
        public string s_create_time;
        public int index_id;
        public string chapter_ids;
        public string keywords;
        public string resume;
        public int type;
        public int year;
        public string adaptive_type;
        public int source_type;
        public string book_edition;
        public int s_state_operator;
        public string s_state_operator_name;
        public string s_state_time;
        public string chapter_names;
        public string book_id;
        public string book_name;
        public int publicsher_id;
        public string publicsher;
        public int fascicule_id;
        public string fascicule;
        public int grade_level_id;
        public string grade_level;
        public int subject_id;
        public string subject;
        public int phase_id;
        public string phase;
        public string md5;
        public string knowledges;
        public string knowledge_ids;
        public string scores;
        public string data_modified_time;
        /// <summary>
        /// Stays null, not empty, until assigned, so a loop over it needs a null check.
        /// </summary>
        public List<adjuncte> adjunctes;
        public string creator_org_id;
        public string creator_org_name;
    }
    /// <summary>
    /// One item of a resource_type's adjunctes list, with no reference back to its owner.
    /// </summary>
    public class adjuncte
    {
        public string filename;
        public string format_name;
        public int format;
        public int mediatype;
        public string mediatype_name;
        public string type_content;
        public int type_content_id;
        public string content;
        /// <summary>
        /// A long, unlike the int fields, so sizes above int.MaxValue fit.
        /// </summary>
        public long size;
    }
}
