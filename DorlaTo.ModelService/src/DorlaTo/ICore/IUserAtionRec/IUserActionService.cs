using System;
using DorlaTo.Platform.Core.Service;

namespace DorlaTo.ICore.IUserAtionRec
{
    /// <summary>
    /// 用户行为记录
    /// </summary>
    public interface IUserActionService
    {
        /// <summary>
        /// 记录一次行为及其键值
        /// </summary>
        void AddUserAction(string key, DateTime actTime, string actId, params ValueKeyPair[] value);

        /// <summary>
        /// 记录一次点击时间
        /// </summary>
        void AddUserActionTime(string key);
    }
}
