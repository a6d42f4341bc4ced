/*
 * Loads a book's table of contents from an XML file into a flat list of Charpter objects and finds
 * which chapter or section a page falls in. The loaders treat every node element at any depth
 * alike and rebuild the tree only from parentid links, starting at parentid -1. They append nodes
 * depth-first with siblings sorted by ordernum, so a parent always comes before its descendants.
 * The list is cached in the one shared instance and handed out as cloned copies. GetCharpter and
 * GetCharptersByIndex first shift the page with PageIndexAdpterHelper.GetLocalPageIndex, then
 * descend level by level, matching startIndex and endIndex ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorlaTo.Common.Global;
using System.Xml.Linq;
using DorlaTo.Common.FileHelper;

namespace DorlaTo.Common.Catelog
{
    public class CatelogHelper
    {
        /// <summary>
        /// Created by GetInstance on its first call and returned by every later call.
        /// </summary>
        private static CatelogHelper m_instance;

        /// <summary>
        /// Shared result buffer that each load clears and refills, so it holds only the most
        /// recently loaded file's chapters; callers receive clones instead of this list.
        /// </summary>
        private List<Charpter> _datas = new List<Charpter>();

        public static CatelogHelper GetInstance()
        {
            if (null == m_instance)
            {
                m_instance = new CatelogHelper();
            }

            return m_instance;
        }

        private List<Charpter> BookCharpters
        {
            get { return _datas; }
        }

        /// <summary>
        /// Returns the chapters in depth-first order, or null when the file does not exist. The
        /// attributes label, level, name, ordernum, pageNumber, startIndex, endIndex and parentid
        /// are required: a missing one makes .Value throw NullReferenceException, and a non-integer
        /// number makes int.Parse throw FormatException.
        /// </summary>
        public List<Charpter> LoadBookCatelog(string path)
        {
            // The list is cleared before the existence check, so a missing file also empties the
            // cached chapters.
            _datas.Clear();
            if (!FileHelper.FileHelper.IsFileExist(path))
            {
                return null;
            }
            XElement doc = XElement.Load(path);
            // Top-level chapters are the nodes with parentid -1, ordered by ordernum read as an
            // integer, so 10 sorts after 9 rather than after 1.
            var nodes = doc.Descendants("node").Where(c => c.Attribute("parentid").Value == "-1").OrderBy(c => int.Parse(c.Attribute("ordernum").Value));
            Charpter cp = null;
            foreach (var node in nodes)
            {
                cp = new Charpter();
                cp.label = node.Attribute("label").Value;
                cp.level = int.Parse(node.Attribute("level").Value);
                cp.name = node.Attribute("name").Value;
                cp.ordernum = int.Parse(node.Attribute("ordernum").Value);
                cp.pageNumber = int.Parse(node.Attribute("pageNumber").Value);
                cp.startIndex = int.Parse(node.Attribute("startIndex").Value);
                cp.endIndex = int.Parse(node.Attribute("endIndex").Value);
                // pid copies the name attribute, and children point at their parent through a
                // parentid equal to this value; the recursive walk matches on it.
                cp.pid = node.Attribute("name").Value;
                cp.parentid = node.Attribute("parentid").Value;
                _datas.Add(cp);
                // Descendants are appended right after their parent and before the next sibling,
                // which gives a pre-order list.
                this.LoopCharpter(doc, cp.pid);
            }
            // The Clone extension below copies each element, so callers can change the returned
            // chapters without touching _datas.
            return this._datas.Clone();
        }

        /// <summary>
        /// 遍历节点
        /// </summary>
        private void LoopCharpter(XElement doc, string parentid)
        {
            // The whole document is searched again for nodes naming this parent. A node whose
            // parentid matches no reachable name is never visited and does not appear in the
            // result.
            var nodes = doc.Descendants("node").Where(c => c.Attribute("parentid").Value == parentid).OrderBy(c => int.Parse(c.Attribute("ordernum").Value));
            Charpter tempcp = null;
            foreach (var node in nodes)
            {
                tempcp = new Charpter();
                tempcp.label = node.Attribute("label").Value;
                tempcp.level = int.Parse(node.Attribute("level").Value);
                tempcp.name = node.Attribute("name").Value;
                tempcp.ordernum = int.Parse(node.Attribute("ordernum").Value);
                tempcp.pageNumber = int.Parse(node.Attribute("pageNumber").Value);
                tempcp.startIndex = int.Parse(node.Attribute("startIndex").Value);
                tempcp.endIndex = int.Parse(node.Attribute("endIndex").Value);
                tempcp.pid = node.Attribute("name").Value;
                tempcp.parentid = node.Attribute("parentid").Value;
                _datas.Add(tempcp);
                this.LoopCharpter(doc, tempcp.pid);
            }
        }

        /// <summary>
        /// This follows the same walk as LoadBookCatelog and also reads optional attributes for
        /// ids, thumbnail, play time, bound book and video. Required values are read with ?., but
        /// int.Parse still throws ArgumentNullException when level, ordernum, pageNumber,
        /// startIndex or endIndex is absent.
        /// </summary>
        public List<Charpter> LoadBookCatelogEx(string path)
        {
            _datas.Clear();
            // There is no existence check, so a missing file surfaces as the exception from
            // XElement.Load instead of a null result.
            XElement doc = XElement.Load(path);
            var nodes = doc.Descendants("node").Where(c => c.Attribute("parentid").Value == "-1").OrderBy(c => int.Parse(c.Attribute("ordernum").Value));
            Charpter cp = null;
            foreach (var node in nodes)
            {
                cp = new Charpter();
                cp.label = node.Attribute("label")?.Value;
                cp.level = int.Parse(node.Attribute("level")?.Value);
                cp.name = node.Attribute("name")?.Value;
                cp.ordernum = int.Parse(node.Attribute("ordernum")?.Value);
                cp.pageNumber = int.Parse(node.Attribute("pageNumber")?.Value);
                cp.startIndex = int.Parse(node.Attribute("startIndex")?.Value);
                cp.endIndex = int.Parse(node.Attribute("endIndex")?.Value);
                cp.pid = node.Attribute("name")?.Value;
                cp.parentid = node.Attribute("parentid")?.Value;
                // Each group of optional attributes has its own try block, so a failure in one
                // group keeps the required fields and the other groups intact.
                try
                {
                    if (node.Attribute("uid") != null)
                    {
                        cp.UID = node.Attribute("uid")?.Value;
                    }
                    if (node.Attribute("cid") != null)
                    {
                        cp.CID = node.Attribute("cid")?.Value;
                    }

                }
                catch (Exception)
                {
                }
                try
                {
                    if (node.Attribute("thumb") != null)
                    {
                        cp.thumb = node.Attribute("thumb")?.Value;
                    }
                    if (node.Attribute("times") != null)
                    {
                        // A times value that is not an integer throws inside the try, which leaves
                        // time at 0 but keeps thumb, assigned just before.
                        cp.time = int.Parse(node.Attribute("times")?.Value);
                    }
                }
                catch (Exception)
                {
                }

                try
                {

                    // An absent bookID or bookurl attribute leaves the field null.
                    cp.BookId = node.Attribute("bookID")?.Value;
                    cp.BookUrl = node.Attribute("bookurl")?.Value;
                }
                catch (Exception)
                {
                }

                try
                {
                    // At the top level the video fields are set only when a Video attribute
                    // exists, and VideoType comes from the type attribute.
                    if (node.Attributes("Video") != null && node.Attributes("Video").Count() > 0)
                    {
                        cp.Video = node.Attribute("Video")?.Value;
                        cp.VideoType = node.Attribute("type")?.Value;
                    }
                }
                catch (Exception)
                {
                }

                _datas.Add(cp);
                this.LoopCharpterEx(doc, cp.pid);
            }
            return this._datas.Clone();
        }

        /// <summary>
        /// 遍历节点
        /// </summary>
        private void LoopCharpterEx(XElement doc, string parentid)
        {
            // Unlike the top-level loop, children read the optional attributes without checking
            // that they exist, so absent ones simply become null.
            var nodes = doc.Descendants("node").Where(c => c.Attribute("parentid").Value == parentid).OrderBy(c => int.Parse(c.Attribute("ordernum").Value));
            Charpter tempcp = null;
            foreach (var node in nodes)
            {
                tempcp = new Charpter();
                tempcp.label = node.Attribute("label")?.Value;
                tempcp.level = int.Parse(node.Attribute("level")?.Value);
                tempcp.name = node.Attribute("name")?.Value;
                tempcp.ordernum = int.Parse(node.Attribute("ordernum")?.Value);
                tempcp.pageNumber = int.Parse(node.Attribute("pageNumber")?.Value);
                tempcp.startIndex = int.Parse(node.Attribute("startIndex")?.Value);
                tempcp.endIndex = int.Parse(node.Attribute("endIndex")?.Value);
                tempcp.pid = node.Attribute("name")?.Value;
                tempcp.parentid = node.Attribute("parentid")?.Value;
                try
                {
                    tempcp.UID = node.Attribute("uid")?.Value;
                    tempcp.CID = node.Attribute("cid")?.Value;
                }
                catch (Exception)
                {
                }

                try
                {
                    tempcp.thumb = node.Attribute("thumb")?.Value;
                    // With no times attribute, int.Parse(null) throws ArgumentNullException and
                    // the catch swallows it, so time stays 0 while thumb is already set.
                    tempcp.time = int.Parse(node.Attribute("times")?.Value);
                }
                catch (Exception)
                {
                }

                try
                {
                    tempcp.Video = node.Attribute("Video")?.Value;
                    tempcp.VideoType = node.Attribute("type")?.Value;
                }
                catch (Exception)
                {
                }


                _datas.Add(tempcp);
                this.LoopCharpterEx(doc, tempcp.pid);
            }
        }

        /// <summary>
        /// 获取节点，根据页码
        /// </summary>
        /// <param name="pageIndex">页码</param>
        /// <returns></returns>
        public Charpter[] GetCharpter(List<Charpter> cps, int pageIndex, int defaultpageindex, bool nodePass, bool querymodel = false)
        {
            // Shifts the incoming page by the book's default page index; page 3 with
            // defaultpageindex 5 becomes 7.
            pageIndex = PageIndexAdpterHelper.GetLocalPageIndex(defaultpageindex, pageIndex);
            //所有根节点
            var rootnodes = cps.Where(s => s.parentid == "-1").ToList();

            var len = rootnodes.Count();
            Charpter cp = null;
            Charpter cpx = null;
            if (len > 0)
            {
                // Roots are taken in list order, and each covers the half-open range from its
                // startIndex up to the next root's startIndex. With roots starting at 1, 10 and
                // 20, page 12 matches the second root. The last root has no upper bound in this
                // loop and is handled after it.
                for (int i = 0; i < len - 1; i++)
                {
                    int start = rootnodes[i].startIndex;
                    int end = rootnodes[i + 1].startIndex;


                    if (pageIndex >= start && pageIndex < end)
                    {
                        cp = rootnodes[i];
                        cpx = getItemNode(cps, cp, pageIndex, nodePass);
                        break;
                    }
                }
                //可能在最后一个节点内
                if (cp == null)
                {
                    // If the scan finds nothing, a page at or past the last root's start picks the
                    // last root, and a page at or before the first root's start picks the first.
                    // When both tests hold, as with a single root, the later assignment wins.
                    if (pageIndex >= rootnodes[len - 1].startIndex)
                    {
                        cp = rootnodes[len - 1];
                    }

                    if (pageIndex <= rootnodes[0].startIndex)
                    {
                        cp = rootnodes[0];
                    }

                    // Descends from the chosen root to the deepest child whose range holds the
                    // page.
                    cpx = getItemNode(cps, cp, pageIndex, nodePass);
                }
            }


            Charpter cpz = null;
            if (cp != null)
            {
                // Query mode prefers the root when the deepest match starts on the same page; for
                // example, a chapter starting at page 10 whose first section also starts at 10
                // yields the chapter. Otherwise the deepest match is used, and with no match the
                // root is the fallback in both modes.
                if (querymodel)
                {
                    if (cpx != null)
                    {
                        if (cp.startIndex == cpx.startIndex)
                        {
                            cpz = cp;
                        }
                        else
                        {
                            cpz = cpx;
                        }
                    }
                    else
                    {
                        cpz = cp;
                    }
                }
                else
                {
                    if (cpx != null)
                    {
                        cpz = cpx;
                    }
                    else
                    {
                        cpz = cp;
                    }
                }
            }
            // The result always has one element, which is null when the list has no root chapters.
            return new Charpter[] { cpz };
        }

        /// <summary>
        /// 获取节点，根据页码
        /// </summary>
        /// <param name="pageIndex">页码</param>
        /// <returns></returns>
        public Charpter[] GetCharptersByIndex(List<Charpter> cps, int pageIndex, int defaultpageindex)
        {
            pageIndex = PageIndexAdpterHelper.GetLocalPageIndex(defaultpageindex, pageIndex);
            //页码命中根节点
            var cps_rootnodes = cps.Where(s => s.parentid == "-1" && s.startIndex <= pageIndex && s.endIndex >= pageIndex);

            // Roots here match on the closed range startIndex..endIndex, so overlapping roots can
            // all match and each adds its own deepest nodes; no match gives an empty array.
            int len = cps_rootnodes.Count();
            #region 页码命中多个节点

            List<Charpter> list_cps = new List<Charpter>();
            for (int i = 0; i < len; i++)
            {
                var cp_start = cps_rootnodes.ToArray()[i].startIndex;
                var cp_end = cps_rootnodes.ToArray()[i].endIndex;
                if (pageIndex >= cp_start && pageIndex <= cp_end)
                {
                    var cps_minnodes = GetMinLevelNode(cps, cps_rootnodes.ToArray()[i], pageIndex);
                    list_cps.AddRange(cps_minnodes.ToList());
                }
            }


            return list_cps.ToArray();


            #endregion
        }



        /// <summary>
        /// 获取某章下的目标节点
        /// </summary>
        /// <param name="cps"></param>
        /// <param name="cp"></param>
        /// <returns></returns>
        public Charpter[] GetMinLevelNode(List<Charpter> cps, Charpter cp, int pageIndex)
        {
            // Children of cp whose closed range contains the page. If there are none, cp itself is
            // the deepest match; otherwise each matching child is followed down and all resulting
            // leaves are collected. For example, in a chapter covering pages 1 to 20 with sections
            // 1 to 10 and 10 to 15, page 10 returns both sections or their own matching children.
            var cps_sonnodes = cps.Where(s => s.parentid == cp.pid && s.startIndex <= pageIndex && s.endIndex >= pageIndex).ToArray();
            var len = cps_sonnodes.Count();
            #region 
            List<Charpter> cps_nodes = new List<Charpter>();
            if (len <= 0)
            {
                cps_nodes.Add(cp);

            }
            else
            {

                for (int i = 0; i < len; i++)
                {

                    var cp_start = cps_sonnodes[i].startIndex;
                    var cp_end = cps_sonnodes[i].endIndex;
                    if (pageIndex >= cp_start && pageIndex <= cp_end)
                    {
                        var cp_matchs = GetMinLevelNode(cps, cps_sonnodes[i], pageIndex);
                        cps_nodes.AddRange(cp_matchs);
                    }
                }
            }
            return cps_nodes.ToArray();
            #endregion
        }


        /// <summary>
        /// 获取某章下的所有一级小结
        /// </summary>
        /// <param name="cpsd"></param>
        /// <param name="cp"></param>
        /// <returns></returns>
        public Charpter[] GetCharpter(List<Charpter> cpsd, Charpter cp)
        {
            // Children are the nodes whose parentid equals cp.pid. Excluding -1 means a node whose
            // pid is -1 gets no children. A chapter without children is returned alone in a
            // one-element array.
            var rootnodes = cpsd.Where(s => s.parentid == cp.pid && s.parentid != "-1");

            if (rootnodes == null || rootnodes.Count() == 0)
            {
                return new Charpter[] { cp };
            }
            else
            {
                return rootnodes.ToArray();
            }
        }

        /// <summary>
        /// 在当前章节节点下遍历,找出匹配的子孙节点
        /// </summary>
        /// <param name="cpsd"></param>
        /// <param name="cp"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        private Charpter getItemNode(List<Charpter> cpsd, Charpter cp, int pageIndex, bool nodePass = false)
        {
            // Siblings keep list order, which in the loaders' output is ordernum order. A node
            // without children is the answer and ends the recursion.
            var rootnodes = cpsd.Where(s => s.parentid == cp.pid);
            if (rootnodes == null || rootnodes.Count() == 0)
            {
                return cp;
            }
            var rootnodes1 = rootnodes.ToArray();
            var len = rootnodes1.Length;
            Charpter cpDest = null;
            if (len > 0)
            {
                // This is the same half-open scan as in GetCharpter: child i covers its startIndex
                // up to, but not including, child i+1's startIndex.
                for (int i = 0; i < len - 1; i++)
                {
                    int start = rootnodes1[i].startIndex;
                    int end = rootnodes1[i + 1].startIndex;


                    if (pageIndex >= start && pageIndex < end)
                    {
                        cpDest = rootnodes1[i];
                        break;
                    }
                }

                //可能在最后一个节点内
                if (cpDest == null)
                {
                    if (pageIndex >= rootnodes1[len - 1].startIndex)
                    {
                        cpDest = rootnodes1[len - 1];
                    }

                    // A page at or before the first child's start normally picks that child. With
                    // nodePass the pick is cleared instead, so the method returns null and
                    // GetCharpter falls back to the chapter. This also replaces a last-child pick
                    // when there is only one child.
                    if (pageIndex <= rootnodes1[0].startIndex)
                    {
                        if (nodePass)
                        {
                            cpDest = null;
                        }
                        else
                        {
                            cpDest = rootnodes1[0];
                        }
                    }
                }
            }

            if (cpDest == null)
            {
                return cpDest;
            }
            else
            {
                // Recurses into the chosen child until it reaches a node without children.
                return getItemNode(cpsd, cpDest, pageIndex, nodePass);
            }
        }

        /// <summary>
        /// 根据页码获取节点
        /// </summary>
        /// <param name="cps"></param>
        /// <param name="page"></param>
        /// <param name="align"></param>
        /// <returns></returns>
        private Charpter getcharpterby(List<Charpter> cps, int page, bool align)
        {
            Charpter cp = null;
            List<Charpter> tmps = null;
            // With align, candidates are nodes ending exactly on the page; otherwise they are
            // nodes whose closed range contains it. A single candidate is returned as it is.
            // Otherwise the last candidate without children wins, and the result is null when
            // every candidate has children or there are none.
            if (align)
            {
                tmps = cps.Where(cpter => cpter.endIndex == page).ToList();
            }
            else
            {
                tmps = cps.Where(cpter => cpter.startIndex <= page && cpter.endIndex >= page).ToList();
            }

            if (tmps.Count() == 1)
            {
                return tmps.First();
            }
            else
            {
                //找出最匹配的节点：即选择最精确的目录
                foreach (var tmp in tmps.ToList())
                {
                    // A candidate counts as a leaf when no node names it as parent; parentid is
                    // compared with name, which the loaders also store in pid.
                    var goodone = cps.Where(cpter => cpter.parentid == tmp.name).Count() <= 0;
                    if (goodone)
                    {
                        cp = tmp;
                    }
                }
            }
            return cp;
        }

        /// <summary>
        /// 遍历
        /// </summary>
        /// <param name="pageindex"></param>
        /// <param name="cp"></param>
        /// <param name="align"></param>
        /// <returns></returns>
        private Charpter Loop(int pageindex, Charpter cp, bool align)
        {
            return null;
        }
    }

    public static class test
    {
        /// <summary>
        /// Returns a new list built from each element's own Clone result, which for Charpter is a
        /// memberwise copy; a null element would throw.
        /// </summary>
        public static List<T> Clone<T>(this List<T> originalList) where T : ICloneable
        {
            return originalList.ConvertAll(x => (T)x.Clone());
        }
    }
}
