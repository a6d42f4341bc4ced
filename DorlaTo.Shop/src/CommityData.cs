/*
 * Keeps, per user, a list of at most five browserhistory records loaded through the DAO and writes
 * each change back through the same DAO. The constructor loads the list. ShowRecordCommity joins
 * the stored html, newest first. RecordCommity updates the record with a matching platform_id if
 * there is one, adds a new record while the list is under the cap, and otherwise overwrites the
 * oldest record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorlaTo.DataAccess;
using DorlaTo.Model.Database;

namespace DorlaTo.Shop
{
    /// <summary>
    /// 评论区
    /// </summary>
    public class CommityData
    {
        //评论区展示数
        private static int showCount = 5;
        //评论展示列表
        public List<browserhistory> browserhistoryList { get; set; }
        /// <summary>
        /// 单机用户显示数据
        /// </summary>
        /// <param name="useid"></param>
        public CommityData(string useid)
        {
            browserhistoryList = new List<browserhistory>();
            // The query keeps this user's records, sorts them by the browsertime string in
            // descending order and takes showCount, so at most five records are held.
            browserhistoryList = DaoFactory.CreateBrowserhistoryDao().GetBrowserhistoryByCriteria(item => item.user_id == useid).OrderByDescending(item => item.browsertime).Take(showCount).ToList();
        }
        /// <summary>
        /// 显示取得数据
        /// </summary>
        /// <returns></returns>
        public string ShowRecordCommity()
        {
            StringBuilder infolist = new StringBuilder();
            // The list is sorted again by DateTime.Parse of browsertime, so display order follows
            // parsed time; a browsertime that does not parse makes this throw.
            var querylist = from con in browserhistoryList
                            orderby DateTime.Parse(con.browsertime) descending
                            select con;
            foreach (var item in querylist)
            {
                infolist.Append(item.html);
            }
            return infolist.ToString();
        }
        /// <summary>
        /// commityid查找评论内容
        /// </summary>
        /// <param name="commityid"></param>
        /// <returns></returns>
        public browserhistory FindBycommityid(string commityid)
        {
            var items = from item in browserhistoryList where item.platform_id == commityid select item;
            // Returns the first match or null, and RecordCommity treats null as the signal to
            // insert instead of update.
            if (items.Count() > 0)
            {
                return items.First();
            }

            return null;
        }
        /// <summary>
        /// 成功提交评论，持久化操作
        /// </summary>
        /// <param name="commityid">评论id</param>
        /// <param name="html">评论内容</param>
        /// <param name="useid"></param>
        public void RecordCommity(string commityid, string html, string useid)
        {
            browserhistory navser = FindBycommityid(commityid);
            //存在，修改
            if (navser != null)
            {
                // The time is stored as DateTime.Now.ToString(), and the sorting code later parses
                // it back with DateTime.Parse.
                navser.browsertime = DateTime.Now.ToString();
                navser.html = html;
                DaoFactory.CreateBrowserhistoryDao().UpdateBrowserhistory(navser);
            }
            //不存在，如果小于显示数，创建；否则覆盖最早的一条
            else
            {
                browserhistory bh = new browserhistory();
                bh.html = html;
                // The id is a GUID written as 32 lowercase hex characters with the hyphens
                // removed.
                bh.id = Guid.NewGuid().ToString().ToLower().Replace("-", "");
                bh.platform_id = commityid;
                bh.user_id = useid;
                bh.browsertime = DateTime.Now.ToString();
                // With 3 cached records the new one is saved and appended; with 5 the oldest is
                // reused, so the cached list never grows past showCount.
                if (browserhistoryList.Count < showCount)
                {
                    DaoFactory.CreateBrowserhistoryDao().AddBrowserhistory(bh);
                    browserhistoryList.Add(bh);
                }
                else
                {
                    // The oldest record by parsed time takes bh's html, platform_id and user_id
                    // and keeps its own id; bh itself is never saved on this path.
                    browserhistory navserOld = browserhistoryList.OrderBy(item => DateTime.Parse(item.browsertime)).First();
                    //修改这个
                    navserOld.html = bh.html;
                    navserOld.platform_id = bh.platform_id;
                    navserOld.user_id = bh.user_id;
                    navserOld.browsertime = DateTime.Now.ToString();
                    DaoFactory.CreateBrowserhistoryDao().UpdateBrowserhistory(navserOld);
                }
            }
        }
    }
}
