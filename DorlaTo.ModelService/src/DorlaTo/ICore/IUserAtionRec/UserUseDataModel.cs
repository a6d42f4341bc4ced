/*
 * Gathers one session's user actions. The constructor stamps a fresh 32-hex-digit Id, the local
 * start time and the version of the assembly holding this class. AddUserAction may be called from
 * any thread because the list is locked. Readers get a copy of the list, so saving can enumerate
 * it while actions keep arriving.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DorlaTo.ICore.IUserAtionRec
{
    /// <summary>
    /// 一次使用记录：从创建起收集的用户动作，保存时写成XML
    /// </summary>
    public class UserUseDataModel
    {
        /// <summary>
        /// Also serves as its own lock object; it is never exposed, so outside code cannot hold the
        /// lock.
        /// </summary>
        private readonly List<UserActionItem> _userActionList = new List<UserActionItem>();

        public UserUseDataModel()
        {
            Id = Guid.NewGuid().ToString("N");
            StartRecordTime = DateTime.Now;
            CurrentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// 记录的id
        /// </summary>
        public string Id { get; set; }

        public string AppName { get; set; }

        /// <summary>
        /// 程序版本
        /// </summary>
        public string CurrentVersion { get; set; }

        public string UserId { get; set; }

        public DateTime StartRecordTime { get; set; }

        public DateTime EndRecordTime { get; set; }

        /// <summary>
        /// 收集的动作（副本）
        /// </summary>
        public List<UserActionItem> UserActionList
        {
            get
            {
                lock (_userActionList)
                {
                    // The copy shares the UserActionItem objects; only the list itself is new.
                    return new List<UserActionItem>(_userActionList);
                }
            }
        }

        public void AddUserAction(string key, string actTime, string actId, Dictionary<string, string> value)
        {
            lock (_userActionList)
            {
                // The Value dictionary is stored as passed, not copied, so later changes by the
                // caller show in the record.
                _userActionList.Add(new UserActionItem { Key = key, ActTime = actTime, ActId = actId, Value = value });
            }
        }
    }

    /// <summary>
    /// 一个用户动作
    /// </summary>
    public class UserActionItem
    {
        public string Key { get; set; }

        public string ActTime { get; set; }

        public string ActId { get; set; }

        public Dictionary<string, string> Value { get; set; }
    }
}
