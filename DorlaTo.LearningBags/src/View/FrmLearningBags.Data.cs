/*
 * Runs the learning-bag page's server queries on thread-pool threads and passes each result to a
 * callback, which therefore runs off the UI thread.
 */
using System;
using System.Threading;
using DorlaTo.Model.NetworkModel;

namespace DorlaTo.LearningBags.View
{
    /// <summary>
    /// 学习袋页面的数据：在后台线程向服务器取，取到后交给回调
    /// </summary>
    public partial class FrmLearningBags
    {
        /// <summary>
        /// 取我的班级列表，callback收到班级列表（失败时为null）
        /// </summary>
        private void BeginGetBaseData(Action<ClassList> callback)
        {
            // _service is read once here; if it is null, the callback receives null.
            var service = _service;
            ThreadPool.QueueUserWorkItem(state => callback(service == null ? null : service.GetClassList()));
        }

        /// <summary>
        /// 取班级的学习资料第pageIndex页（页码无效时取第1页），callback收到服务器返回的JSON（失败时为null）；
        /// cb是页面消息的id，由调用者带回页面
        /// </summary>
        private void BeginGetLearningBagData(string classID, string pageIndex, string subjectID, string scope, string cb, Action<string> callback)
        {
            int page, range;
            if (!int.TryParse(pageIndex, out page) || page < 1)
            {
                page = 1;
            }
            // A non-numeric scope leaves range at 0, just as a pageIndex of "0" or "abc" above
            // becomes page 1.
            int.TryParse(scope, out range);
            var service = _service;
            ThreadPool.QueueUserWorkItem(state => callback(service == null ? null : service.GetLearningBagData(classID, page, subjectID, range)));
        }
    }
}
