/*
 * Holds string constants that name actions. Several C# names differ from their values; for
 * example, SetHomeWorkList is "showHomeworkList", WriteNewHomeWork is "getHomeworkContent", and
 * ViewSingleStuHomeworkResult is "setStudentHomeworkContent". Anything that matches these actions
 * compares against the value and not the C# name. Because these are const fields, C# copies each
 * value into every assembly that uses it. If a value changes, those assemblies must be rebuilt, or
 * they keep the old string.
 */
namespace DorlaTo.Homework.NewHomeWork
{
    public static class MessageHeader
    {
        public const string NoticeHomeWorkMsg = "getSubjectStatus";
        public const string UpdateHomeWorkMsg = "updateSubjectStatus";
        public const string SetChooseQuestions = "setChooseQuestions";
        public const string GetChapterContent = "getChapterContent";
        public const string ShowChapterContent = "showChapterContent";
        public const string CommitHomeworkResult = "commitHomeworkResult";
        public const string SaveSelfTestResult = "saveSelfTestResult";
        public const string GetHomeWorkList = "getHomeworkList";
        public const string SetHomeWorkList = "showHomeworkList";
        public const string ShowExerciseBook = "showExerciseBook";
        public const string AppendTopic = "addTopic";
        public const string EidtTopic = "editTopic";
        public const string DeleteTopic = "delTopic";
        public const string ShowHomeworkContent = "showHomeworkContent";
        public const string showHomeworkResult = "showHomeworkResult";
        public const string WriteNewHomeWork = "getHomeworkContent";
        public const string BackHomepage = "backHomepage";
        /// <summary>
        /// BackShelf and backToBookshelf hold different values, "backShlef" and "backToBookshelf",
        /// so they are two separate actions and cannot be swapped for each other.
        /// </summary>
        public const string BackShelf = "backShlef";
        public const string backToBookshelf = "backToBookshelf";
        public const string ViewSingleStuHomeworkResult = "setStudentHomeworkContent";
        public const string getUserHomeworkAnswer = "getUserHomeworkAnswer";
        public const string setUserHomeworkproduce = "setUserHomeworkproduce";
        public const string setUserHomeworkAnswer = "setUserHomeworkAnswer";
        public const string viewUserScoreHistory = "viewUserScoreHistory";
        public const string AppendErrorTopics = "appendErrorTopics";
        public const string setErrorTopicsPath = "setErrorTopicsPath";
        public const string refreshErrorData = "refreshErrorData";
        public const string saveTestRecord = "saveTestRecord";
        public const string commitTestRecord = "commitTestRecord";

        /// <summary>
        /// These last two values start with an uppercase letter, unlike the camel-case values
        /// above, so any case-sensitive comparison must use them exactly as written.
        /// </summary>
        public const string CheckLocalTime = "CheckLocalTime";
        public const string TimeErrorDlg = "TimeErrorDlg";
    }
}
