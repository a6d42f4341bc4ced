namespace DorlaTo.Model
{
    /// <summary>
    /// Subject a teacher teaches, by id and name.
    /// </summary>
    public class teacherSubject
    {
        /// <summary>
        /// 学科id
        /// </summary>
        public string subject_id { get; set; }
        /// <summary>
        /// 学科名称
        /// </summary>
        public string subject_name { get; set; }
    }

    /// <summary>
    /// Teacher term information, by id and name.
    /// </summary>
    public class teacherinf
    {
        /// <summary>
        /// 学期id
        /// </summary>
        public string semester_id { get; set; }
        /// <summary>
        /// 学期名称
        /// </summary>
        public string semester_name { get; set; }
    }

    /// <summary>
    /// Grade of a class a teacher teaches, by id and name.
    /// </summary>
    public class teacherClassInfo
    {
        /// <summary>
        /// 年级id
        /// </summary>
        public string grade_id { get; set; }
        /// <summary>
        /// 年级名称
        /// </summary>
        public string grade_name { get; set; }
    }

    /// <summary>
    /// A student's grade and term together, which teachers keep in separate classes.
    /// </summary>
    public class studentInfo
    {
        /// <summary>
        /// 年级id
        /// </summary>
        public string grade_id { get; set; }
        /// <summary>
        /// 年级名称
        /// </summary>
        public string grade_name { get; set; }
        /// <summary>
        /// 学期id
        /// </summary>
        public string semester_id { get; set; }
        /// <summary>
        /// 学期名称
        /// </summary>
        public string semester_name { get; set; }
    }        
}
