using DorlaTo.Common.DataMan;
using DorlaTo.Common.Dropbox;
using DorlaTo.Model.Database;
using DorlaTo.Model.LessonModel;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.Model.SchoolModel;
using DorlaTo.Model.UserModel;

namespace DorlaTo.Model.Database.Extension
{
    /// <summary>
    /// Lifecycle of a homework item; the values start at 1, so 0 is not a defined state.
    /// </summary>
    public enum HomeworkState
    {
        publishing = 1,
        published = 2,
        expired = 3,
        opening = 4,
        opened = 5,
    }
}
