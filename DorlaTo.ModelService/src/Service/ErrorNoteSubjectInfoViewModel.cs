/*
 * Plain data shapes for the error-notebook summary: one root object holding a subject list, each
 * subject with its identifiers, labels and error count.
 */
using System.Collections.Generic;

namespace DorlaTo.ModelService.Service
{
    /// <summary>
    /// 错题本信息（info.json）：每个科目的错题数
    /// </summary>
    public class ErrorNoteInfoViewModel
    {
        public List<ErrorNoteSubjectInfoViewModel> subjects { get; set; }
    }

    /// <summary>
    /// 一个科目：id、名称、目录名和错题数
    /// </summary>
    public class ErrorNoteSubjectInfoViewModel
    {
        public string id { get; set; }

        public string title { get; set; }

        public string name { get; set; }

        public int errorCount { get; set; }
    }
}
