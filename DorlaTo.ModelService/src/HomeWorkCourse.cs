/*
 * JSON shapes for teacher homework lists and knowledge-point ranges. With
 * MemberSerialization.OptIn, only members marked JsonProperty are read or written, and a missing
 * "result" leaves the list null.
 */
using System.Collections.Generic;
using DorlaTo.Model.NetworkModel;
using Newtonsoft.Json;

namespace DorlaTo.ModelService
{
    /// <summary>
    /// 老师发布的一份作业（hw_GetHomeWorkTeacherDisList的列表项）
    /// </summary>
    public class HomeWorkCourse : HomeworkNModel
    {
    }

    /// <summary>
    /// 老师发布的作业的一页
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeWorkCourseList
    {
        [JsonProperty("result")]
        public List<HomeWorkCourse> result;
    }

    /// <summary>
    /// 老师的知识点范围（hw_Range）
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Range
    {
        [JsonProperty("id")]
        public string id;
        [JsonProperty("name")]
        public string name;
    }
}
