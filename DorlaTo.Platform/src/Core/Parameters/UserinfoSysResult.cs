/*
 * Shapes for deserializing the user-info reply: the reply wraps a UserinfoSys in its result
 * property, and that object bundles the account with subject, teacher, class and student details.
 */
using System.Collections.Generic;
using DorlaTo.Model;

namespace DorlaTo.Platform.Core.Parameters
{
    /// <summary>
    /// user_getUserInfoByUserId的应答
    /// </summary>
    public class UserinfoSysResult
    {
        public UserinfoSys result { get; set; }
    }

    /// <summary>
    /// 平台上的用户信息：账号、任教学科与班级或学生的年级学期
    /// </summary>
    public class UserinfoSys
    {
        public SysUser sysUser { get; set; }
        /// <summary>
        /// Subjects and classes are lists, so a teacher can have several of each, while teacherInfo
        /// and studentInfo are single objects.
        /// </summary>
        public List<teacherSubject> teacherSubjectInfo { get; set; }
        public teacherinf teacherInfo { get; set; }
        public List<teacherClassInfo> teacherClassInfo { get; set; }
        public studentInfo studentInfo { get; set; }
    }

    /// <summary>
    /// 平台账号
    /// </summary>
    public class SysUser
    {
        public string center_user_key { get; set; }
        public string School_Org_id { get; set; }
        public long user_type { get; set; }
    }
}
