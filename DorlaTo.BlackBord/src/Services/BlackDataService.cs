using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Ionic.Zip;
using System.Drawing;
using System.Xml;

namespace DorlaTo.BlackBord.Services
{
    /// <summary>
    /// Instances come only through Instance. Path1, ReadFilepath, FileLoaclList and fileNum are
    /// instance state shared by every method, so calls that reassign them affect later calls.
    /// </summary>
    public class BlackDataService
    {
        /// <summary>
        /// Location of the single data file beside the executable; GetBlackList reads it only at
        /// its "\bin" to "\db" rewritten path, after migration has moved it there.
        /// </summary>
        private string PathOld = AppDomain.CurrentDomain.BaseDirectory + "BlackBord\\" + "DataBlackBord.xml";
        /// <summary>
        /// Old root folder that CopyOldPathToNewPath empties into its "\db" counterpart and then
        /// removes.
        /// </summary>
        private string dicpathOld = AppDomain.CurrentDomain.BaseDirectory + "BlackBord\\";

        /// <summary>
        /// Starts as the base directory with "\bin" replaced by "\db", e.g. "C:\App\bin\Debug\"
        /// gives "C:\App\db\Debug\". Every save, update, delete or rename then overwrites it with
        /// the year and month folder of the model in hand, and UpdateBlackDataEx writes thumbnails
        /// under whatever value it holds at that moment.
        /// </summary>
        private string Path1 = AppDomain.CurrentDomain.BaseDirectory.Replace("\\bin", "\\db");
        /// <summary>
        /// Root of the stored bookmarks for the current user; the constructor appends usetid and a
        /// backslash to it.
        /// </summary>
        private string dicpath1 = AppDomain.CurrentDomain.BaseDirectory.Replace("\\bin", "\\db") + "BlackBord\\";

        /// <summary>
        /// Created on first access to Instance and kept for the life of the process.
        /// </summary>
        private static BlackDataService _Instance = null;
        /// <summary>
        /// Guards only the creation of _Instance; the methods themselves take no lock.
        /// </summary>
        private static object _lockobj = new object();

        /// <summary>
        /// Scratch folder: UnZip empties and refills it, and ZipFileDB writes the .dbb archives
        /// here before copying them out.
        /// </summary>
        private string CachePath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\valtetro\\DB\\out\\";

        /// <summary>
        /// XML file the Ex methods read and rewrite; set by UnZip to an XML file found at the top
        /// level of the cache, or by SaveBlackDataEx to the cache path its XML will have once
        /// unpacked.
        /// </summary>
        private string ReadFilepath = null;
        /// <summary>
        /// Archive that GetBlackListEx unpacks; when it is not null, ZipFileDB copies each new
        /// archive over this path.
        /// </summary>
        public static string ReadZipFilepath = null;
        /// <summary>
        /// Folder prefix used by ZipFileDB when ReadZipFilepath is null; it is joined to the file
        /// name by plain concatenation, so it must end with a separator. SaveBlackDataEx sets it to
        /// null after packing.
        /// </summary>
        public static string NewFilepath = null;
        /// <summary>
        /// Full path of the archive ZipFileDB last copied into NewFilepath; UpdateBlackDataEx
        /// unpacks it when it is not null.
        /// </summary>
        public static string NewFileName = null;

        /// <summary>
        /// Read once, in the constructor, so it must be set before Instance is first used; later
        /// changes do not move dicpath1.
        /// </summary>
        public static String usetid;//当前登陆用户id

        public static IntPtr MainHandle;

        /// <summary>
        /// Holds the archive being built only during a ZipFileDB call; on success it is disposed
        /// and set back to null.
        /// </summary>
        protected ZipFile zipfile;

        /// <summary>
        /// XML paths gathered for GetBlackList; both list methods clear it on entry so results do
        /// not accumulate across calls.
        /// </summary>
        private List<string> FileLoaclList = new List<string>();

        /// <summary>
        /// Nothing resets this counter, so GetFileNum and UnZip keep adding to it and the value
        /// grows across calls on the one instance.
        /// </summary>
        private int fileNum = 0;

        private BlackDataService()
        {
            // String concatenation treats a null usetid as empty, so with no user set the path
            // ends in "BlackBord\" followed by an empty segment and a second backslash; with
            // usetid "7" it ends "BlackBord\7\".
            dicpath1 = dicpath1 + usetid + "\\";
        }

        /// <summary>
        /// 写入黑板数据库对象
        /// </summary>
        public static BlackDataService Instance
        {
            get
            {
                // The lock makes the null check and the construction one step, so two threads
                // asking at once cannot build two instances with different dicpath1 values.
                lock (_lockobj)
                {
                    if (_Instance == null)
                    {
                        _Instance = new BlackDataService();
                    }
                    return _Instance;
                }
            }

        }

        /// <summary>
        /// 获取黑板书签列表
        /// </summary>
        /// <returns></returns>
        public List<BlackBordModel> GetBlackList()
        {
            // The list is built up model by model, so an exception part way leaves the models
            // parsed so far as the result.
            List<BlackBordModel> lis = new List<BlackBordModel>();
            FileLoaclList.Clear();
            try
            {

                // Migration runs on each listing; once the old folder has been moved and deleted,
                // later calls find nothing to copy.
                CopyOldPathToNewPath(dicpathOld);
                // Fills FileLoaclList with every file under dicpath1, at any depth, whose path
                // contains ".xml"; the returned count is not used here.
                GetFileNum(dicpath1);
                // The single old data file (PathOld) was moved to the top of the db folder, outside
                // the user folder, so it is listed from there.
                if (File.Exists(PathOld.Replace("\\bin", "\\db")))
                {
                    FileLoaclList.Add(PathOld.Replace("\\bin", "\\db"));
                }

                // Files are parsed one after another, and bookmarks from all year, month and date
                // files end up in one flat list.
                foreach (string s in FileLoaclList)
                {
                    if (File.Exists(s))
                    {
                        //创建XmlDocment对象
                        XmlDocument doc = new XmlDocument();
                        // A file that is not well-formed XML throws here, and the outer catch then
                        // ends the whole listing, returning only the models from earlier files.
                        doc.Load(s);

                        //获取元素节点
                        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                        {
                            // Each child of the root element is read as one bookmark; a missing
                            // ID, DateTime, name or index attribute throws and ends the listing.
                            // _SaveDate is reformatted to yyyy-MM-dd, the form SaveBlackData uses
                            // in its file names, so update, delete and rename find the same file
                            // again.
                            BlackBordModel model = new BlackBordModel();
                            //ID
                            model.ID = node.Attributes["ID"].Value;
                            //时间
                            model._SaveDate = Convert.ToDateTime(node.Attributes["DateTime"].Value).ToString("yyyy-MM-dd");
                            //名称
                            model.name = node.Attributes["name"].Value;
                            //排序
                            model.Index = Convert.ToInt32(node.Attributes["index"].Value);
                            //保存状态
                            model.IsSave = true;
                            //页面集合
                            foreach (XmlNode child in node.ChildNodes)
                            {
                                // Each child of a bookmark element is one page, and each of its
                                // children one shape.
                                List<Shape> paintpage = new List<Shape>();
                                //每页的图像模型
                                foreach (XmlNode child1 in child.ChildNodes)
                                {
                                    // Width and the r, g and b values are required; Color.FromArgb
                                    // with three components gives a fully opaque colour because no
                                    // alpha is stored.
                                    Shape shape = new Shape();
                                    //宽度
                                    shape.Width = Convert.ToInt32(child1.Attributes["width"].Value);
                                    //颜色
                                    shape.Color = Color.FromArgb(Convert.ToInt32(child1.Attributes["r"].Value), Convert.ToInt32(child1.Attributes["g"].Value), Convert.ToInt32(child1.Attributes["b"].Value));
                                    // The frame size is optional in this reader: a missing
                                    // Frmheight or Frmwidth attribute throws inside this try, and
                                    // both values fall back to 0 rather than failing the bookmark.
                                    try
                                    {
                                        shape.FrmHeight = Convert.ToInt32(child1.Attributes["Frmheight"].Value);
                                        shape.FrmWidth = Convert.ToInt32(child1.Attributes["Frmwidth"].Value);
                                    }
                                    catch (Exception ex2)
                                    {
                                        // Both are reset together, so a file holding only one of
                                        // the two attributes still yields 0 for both.
                                        shape.FrmHeight = 0;
                                        shape.FrmWidth = 0;
                                    }
                                    //点集合
                                    List<Point> Points = new List<Point>();
                                    // Each child of a shape is one point whose X and Y attributes
                                    // must parse as integers.
                                    foreach (XmlNode child2 in child1.ChildNodes)
                                    {
                                        Point point = new Point(Convert.ToInt32(child2.Attributes["X"].Value), Convert.ToInt32(child2.Attributes["Y"].Value));
                                        Points.Add(point);
                                    }
                                    //将页面点集添加到中
                                    shape._points = Points;

                                    // Shapes keep file order, which is the order they were written
                                    // in.
                                    paintpage.Add(shape);
                                }
                                //将页面集合添加到Dictionary中
                                model.Dicpagelist.Add(Convert.ToInt32(child.Attributes["index"].Value), paintpage);
                                // The same list object goes into both dictionaries, so changing a
                                // shape list through one is seen through the other.
                                model.DicpagelistOld.Add(Convert.ToInt32(child.Attributes["index"].Value), paintpage);
                                //获取缩略图
                                try
                                {
                                    // Thumbnail files sit beside the XML they belong to, named
                                    // ID&page.data; for an XML file in "...\7\Y\M\" with ID "abc"
                                    // and page "2" this gives "...\7\Y\M\abc&2.data".
                                    string DataPath = s.Substring(0, s.LastIndexOf(Path.DirectorySeparatorChar)) + "\\" + model.ID + "&" + child.Attributes["index"].Value + ".data";
                                    // Thumbnail errors are caught by the inner try, so a bad or
                                    // unreadable file drops only that page's image, not the
                                    // bookmark.
                                    if (File.Exists(DataPath))
                                    {
                                        // Only pages that have shapes keep a thumbnail.
                                        if (paintpage.Count > 0)
                                        {
                                            model.DicthumImage.Add(Convert.ToInt32(child.Attributes["index"].Value), GetThumByFile(DataPath));
                                        }
                                        else
                                        {
                                            // A thumbnail found for an empty page is deleted from
                                            // disk while listing, so reading the list can remove
                                            // files.
                                            File.Delete(DataPath);
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {

                                }
                            }
                            // The model is added only after all of its pages parsed; a page error
                            // skips the whole bookmark and the rest of the listing.
                            lis.Add(model);
                        }
                    }
                }

            }
            catch
            {

            }
            // On any caught failure this is the partial list, not null.
            return lis;
        }

        /// <summary>
        /// Moves an entire folder tree: each file goes to the same path with "\bin" replaced by
        /// "\db", and each folder is removed once emptied.
        /// </summary>
        private void CopyOldPathToNewPath(string srcPath)
        {
            try
            {
                // A missing source, the normal case after the first run, makes the method do
                // nothing.
                if (Directory.Exists(srcPath))
                {
                    // Subfolders recurse first, so the tree is handled depth first.
                    string[] zipFiles = Directory.GetFileSystemEntries(srcPath);
                    foreach (string file in zipFiles)
                    {
                        if (Directory.Exists(file))
                        {
                            CopyOldPathToNewPath(file);
                        }
                        else
                        {
                            // The target folder is made only for folders that contain files;
                            // CreateDirectory also makes any missing parents.
                            if (!Directory.Exists(srcPath.Replace("\\bin", "\\db")))
                            {
                                Directory.CreateDirectory(srcPath.Replace("\\bin", "\\db"));
                            }
                            // Copy without overwrite throws if the target already exists; the
                            // catch then stops the whole migration, leaving that file and the
                            // remaining entries in the old folder for the next call.
                            File.Copy(file, file.Replace("\\bin", "\\db"));
                            // Deleting right after the copy makes copy plus delete a move.
                            File.Delete(file);
                        }
                    }
                    // Non-recursive delete; it succeeds here because every entry was moved or
                    // removed above.
                    Directory.Delete(srcPath);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Counts every file under srcPath at any depth into fileNum and records the ones whose
        /// path contains ".xml" in FileLoaclList.
        /// </summary>
        public int GetFileNum(string srcPath)
        {
            try
            {
                if (Directory.Exists(srcPath))
                {
                    string[] zipFiles = Directory.GetFileSystemEntries(srcPath);
                    foreach (string file in zipFiles)
                    {
                        // Recursion shares fileNum and FileLoaclList, so nested calls add to the
                        // same totals.
                        if (Directory.Exists(file))
                        {
                            GetFileNum(file);
                        }
                        else
                        {
                            fileNum++;
                            // A substring test, so a name such as "x.xml.bak" also matches and is
                            // parsed later.
                            if (file.Contains(".xml"))
                            {
                                FileLoaclList.Add(file);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Returns the running total across all calls on the instance, not just the files under
            // srcPath.
            return fileNum;
        }
        /// <summary>
        /// 保存页码信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool SaveBlackData(BlackBordModel model)
        {
            // Stays false unless the XML file is saved; any exception ends at the catch below with
            // false.
            bool flag = false;
            try
            {
                // _SaveDate must parse as a date; the year is four digits while the month is not
                // padded, so May gives folder "5".
                string year = Convert.ToDateTime(model._SaveDate).ToString("yyyy");
                string Month = Convert.ToDateTime(model._SaveDate).Month.ToString();
                //创建文件夹
                if (!Directory.Exists(dicpath1))
                {
                    // The three checks build dicpath1\year\month\ step by step; each is skipped
                    // when the folder already exists.
                    Directory.CreateDirectory(dicpath1);
                }
                if (!Directory.Exists(dicpath1 + year + "\\"))
                {
                    Directory.CreateDirectory(dicpath1 + year + "\\");
                }
                if (!Directory.Exists(dicpath1 + year + "\\" + Month + "\\"))
                {
                    Directory.CreateDirectory(dicpath1 + year + "\\" + Month + "\\");
                }
                // Path1 now names the folder of this model's date and stays so for later calls.
                Path1 = dicpath1 + year + "\\" + Month + "\\";
                //判断文件是否存在
                if (File.Exists(Path1 + model._SaveDate + "DataBlackBord.xml"))
                {

                    //创建一个XmlDocument对象

                    XmlDocument doc = new XmlDocument();

                    // An existing date file receives the bookmark as one more element; no element
                    // with the same ID is removed first, so saving one ID twice leaves two
                    // elements, and the update and delete calls act only on the first.
                    doc.Load(Path1 + model._SaveDate + "DataBlackBord.xml");
                    //创建子节点
                    //<ROOT></ROOT>
                    XmlNode root = doc.SelectSingleNode("ROOT");

                    //<black></black>
                    XmlElement blacknode = doc.CreateElement("", "black", "");

                    // Attribute names match those GetBlackList reads; DateTime is written as the
                    // stored _SaveDate string.
                    blacknode.SetAttribute("ID", model.ID);
                    blacknode.SetAttribute("name", model.name);
                    blacknode.SetAttribute("index", model.Index.ToString());
                    blacknode.SetAttribute("DateTime", model._SaveDate);
                    //添加属性
                    //节点
                    for (int i = 0; i < model.Dicpagelist.Count; i++)
                    {
                        //生成缩略图
                        if (model.DicthumImage.Count > 0)
                        {
                            // Pages are written as 0 to Count-1 and looked up by that number in
                            // both dictionaries; thumbnail bytes go to ID&page.data beside the XML
                            // before the page XML is built.
                            string datapath = Path1 + model.ID + "&" + i + ".data";
                            CreateThum(datapath, model.DicthumImage[i]);
                        }

                        XmlElement pagenode = doc.CreateElement("", "page", "");
                        // The stored page index is the loop counter, so pages are renumbered from
                        // 0 on every save.
                        pagenode.SetAttribute("index", i.ToString());
                        blacknode.AppendChild(pagenode);
                        for (int j = 0; j < model.Dicpagelist[i].Count; j++)
                        {

                            XmlElement shapenode = doc.CreateElement("", "Shape", "");
                            // Only R, G and B are written; the alpha of the colour is lost on
                            // reload.
                            shapenode.SetAttribute("width", model.Dicpagelist[i][j].Width.ToString());
                            shapenode.SetAttribute("r", model.Dicpagelist[i][j].Color.R.ToString());
                            shapenode.SetAttribute("g", model.Dicpagelist[i][j].Color.G.ToString());
                            shapenode.SetAttribute("b", model.Dicpagelist[i][j].Color.B.ToString());
                            shapenode.SetAttribute("Frmwidth", model.Dicpagelist[i][j].FrmWidth.ToString());
                            // Writing both frame attributes means files from this method never
                            // need the zero fallback in GetBlackList.
                            shapenode.SetAttribute("Frmheight", model.Dicpagelist[i][j].FrmHeight.ToString());
                            //添加属性Point
                            for (int k = 0; k < model.Dicpagelist[i][j]._points.Count; k++)
                            {
                                XmlElement pointnode = doc.CreateElement("", "point", "");
                                pointnode.SetAttribute("X", model.Dicpagelist[i][j]._points[k].X.ToString());
                                pointnode.SetAttribute("Y", model.Dicpagelist[i][j]._points[k].Y.ToString());
                                // Points keep their list order, which the reader reproduces.
                                shapenode.AppendChild(pointnode);
                            }


                            pagenode.AppendChild(shapenode);
                        }


                    }
                    // The new element goes after all existing bookmarks in the file.
                    root.AppendChild(blacknode);
                    doc.Save(Path1 + model._SaveDate + "DataBlackBord.xml");
                    // Reached only after Save, so true means the XML file was written; thumbnail
                    // failures inside CreateThum do not change it.
                    flag = true;
                }
                else
                {
                    //创建一个XmlDocument对象

                    XmlDocument doc = new XmlDocument();

                    //创建一个XmlNode对象,命名空间的URI，设置空
                    XmlNode tihnode = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    //添加节点
                    doc.AppendChild(tihnode);

                    //创建一个element的XmlElement
                    XmlElement rootnode = doc.CreateElement("", "ROOT", "");
                    //添加根节点
                    doc.AppendChild(rootnode);

                    //创建一个element的XmlElement
                    XmlElement blacknode = doc.CreateElement("", "black", "");
                    //添加根节点
                    rootnode.AppendChild(blacknode);
                    // The element is already attached to ROOT; setting attributes afterwards still
                    // reaches the document because the node is the same object.
                    blacknode.SetAttribute("ID", model.ID);
                    blacknode.SetAttribute("name", model.name);
                    blacknode.SetAttribute("index", model.Index.ToString());
                    blacknode.SetAttribute("DateTime", model._SaveDate);
                    //添加属性
                    //节点
                    for (int i = 0; i < model.Dicpagelist.Count; i++)
                    {
                        if (model.DicthumImage.Count > 0)
                        {
                            string datapath = Path1 + model.ID + "&" + i + ".data";
                            // Same thumbnail rule as the branch above: written when the model has
                            // any thumbnails.
                            CreateThum(Path1 + model.ID + "&" + i + ".data", model.DicthumImage[i]);

                        }
                        XmlElement pagenode = doc.CreateElement("", "page", "");
                        pagenode.SetAttribute("index", i.ToString());
                        blacknode.AppendChild(pagenode);
                        for (int j = 0; j < model.Dicpagelist[i].Count; j++)
                        {

                            XmlElement shapenode = doc.CreateElement("", "Shape", "");
                            shapenode.SetAttribute("width", model.Dicpagelist[i][j].Width.ToString());
                            shapenode.SetAttribute("r", model.Dicpagelist[i][j].Color.R.ToString());
                            shapenode.SetAttribute("g", model.Dicpagelist[i][j].Color.G.ToString());
                            shapenode.SetAttribute("b", model.Dicpagelist[i][j].Color.B.ToString());
                            shapenode.SetAttribute("Frmwidth", model.Dicpagelist[i][j].FrmWidth.ToString());
                            shapenode.SetAttribute("Frmheight", model.Dicpagelist[i][j].FrmHeight.ToString());
                            //添加属性Point
                            for (int k = 0; k < model.Dicpagelist[i][j]._points.Count; k++)
                            {
                                XmlElement pointnode = doc.CreateElement("", "point", "");
                                pointnode.SetAttribute("X", model.Dicpagelist[i][j]._points[k].X.ToString());
                                pointnode.SetAttribute("Y", model.Dicpagelist[i][j]._points[k].Y.ToString());
                                shapenode.AppendChild(pointnode);
                            }


                            pagenode.AppendChild(shapenode);
                        }


                    }

                    // Creates the date file; the parent folders were made above.
                    doc.Save(Path1 + model._SaveDate + "DataBlackBord.xml");
                    flag = true;
                }

            }
            catch
            {

            }
            // False means either the date could not be parsed or an exception occurred before the
            // XML file was saved.
            return flag;
        }
        /// <summary>
        /// 修改页码信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateBlackData(BlackBordModel model)
        {
            // Replaces a bookmark inside its date file by removing the old element and appending a
            // rebuilt one.
            bool flag = false;
            try
            {
                string year = Convert.ToDateTime(model._SaveDate).ToString("yyyy");
                string Month = Convert.ToDateTime(model._SaveDate).Month.ToString();
                // Rebuilds Path1 from the model's date; the file must already exist, since this
                // method never creates one.
                Path1 = dicpath1 + "\\" + year + "\\" + Month + "\\";
                if (File.Exists(Path1 + model._SaveDate + "DataBlackBord.xml"))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(Path1 + model._SaveDate + "DataBlackBord.xml");
                    // SelectSingleNode returns the first element whose ID matches.
                    XmlNode oldnode = doc.SelectSingleNode("/ROOT/black[@ID='" + model.ID + "']");
                    // If no element has this ID, this step fails and the catch returns false
                    // before anything is saved.
                    doc.DocumentElement.RemoveChild(oldnode);

                    //创建子节点
                    //<ROOT></ROOT>
                    XmlNode root = doc.SelectSingleNode("ROOT");

                    //<black></black>
                    XmlElement blacknode = doc.CreateElement("", "black", "");

                    // The rebuilt element is appended after all others, so an updated bookmark
                    // moves to the end of the file.
                    blacknode.SetAttribute("ID", model.ID);
                    blacknode.SetAttribute("name", model.name);
                    blacknode.SetAttribute("index", model.Index.ToString());
                    blacknode.SetAttribute("DateTime", model._SaveDate);

                    //添加属性
                    //节点
                    for (int i = 0; i < model.Dicpagelist.Count; i++)
                    {
                        // Unlike the save methods, a page is skipped here when it has no thumbnail
                        // key, and any .data file already on disk for that page stays as it was.
                        if (model.DicthumImage.ContainsKey(i))
                        {
                            CreateThum(Path1 + model.ID + "&" + i + ".data", model.DicthumImage[i]);
                        }
                        XmlElement pagenode = doc.CreateElement("", "page", "");
                        // Pages are renumbered from 0, as in SaveBlackData.
                        pagenode.SetAttribute("index", i.ToString());
                        blacknode.AppendChild(pagenode);
                        for (int j = 0; j < model.Dicpagelist[i].Count; j++)
                        {

                            XmlElement shapenode = doc.CreateElement("", "Shape", "");
                            shapenode.SetAttribute("width", model.Dicpagelist[i][j].Width.ToString());
                            shapenode.SetAttribute("r", model.Dicpagelist[i][j].Color.R.ToString());
                            shapenode.SetAttribute("g", model.Dicpagelist[i][j].Color.G.ToString());
                            shapenode.SetAttribute("b", model.Dicpagelist[i][j].Color.B.ToString());
                            shapenode.SetAttribute("Frmwidth", model.Dicpagelist[i][j].FrmWidth.ToString());
                            shapenode.SetAttribute("Frmheight", model.Dicpagelist[i][j].FrmHeight.ToString());
                            //添加属性Point
                            for (int k = 0; k < model.Dicpagelist[i][j]._points.Count; k++)
                            {
                                XmlElement pointnode = doc.CreateElement("", "point", "");
                                pointnode.SetAttribute("X", model.Dicpagelist[i][j]._points[k].X.ToString());
                                pointnode.SetAttribute("Y", model.Dicpagelist[i][j]._points[k].Y.ToString());
                                shapenode.AppendChild(pointnode);
                            }


                            pagenode.AppendChild(shapenode);
                        }
                    }
                    root.AppendChild(blacknode);
                    // The whole document is written back only once the new element is complete; an
                    // exception earlier leaves the file unchanged.
                    doc.Save(Path1 + model._SaveDate + "DataBlackBord.xml");
                    flag = true;
                }

            }
            catch
            {

            }

            return flag;
        }

        /// <summary>
        /// 删除黑板书签
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool DelteBlackpage(BlackBordModel model)
        {
            // Removes the bookmark element from its date file, then the thumbnail files named by
            // the model's thumbnail keys.
            bool flag = false;

            try
            {
                string year = Convert.ToDateTime(model._SaveDate).ToString("yyyy");
                string Month = Convert.ToDateTime(model._SaveDate).Month.ToString();
                // The path must match the one used when saving, so _SaveDate must still hold the
                // date the bookmark was saved under.
                Path1 = dicpath1 + "\\" + year + "\\" + Month + "\\";
                if (File.Exists(Path1 + model._SaveDate + "DataBlackBord.xml"))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(Path1 + model._SaveDate + "DataBlackBord.xml");
                    XmlNode node = doc.SelectSingleNode("/ROOT/black[@ID='" + model.ID + "']");
                    // The XML is saved before any thumbnail is touched, so the bookmark is gone
                    // from the list even if file deletion fails.
                    doc.DocumentElement.RemoveChild(node);
                    doc.Save(Path1 + model._SaveDate + "DataBlackBord.xml");

                    // Only pages listed in DicthumImage are cleaned; a .data file for a page
                    // without a key stays on disk.
                    foreach (int a in model.DicthumImage.Keys)
                    {
                        // Each deletion has its own catch, so one locked file neither stops the
                        // others nor changes the result.
                        try
                        {
                            if (File.Exists(Path1 + model.ID + "&" + a + ".data"))
                            {
                                File.Delete(Path1 + model.ID + "&" + a + ".data");
                            }
                        }
                        catch (Exception ex)
                        {
                        }

                    }

                    // True means the XML was updated, whatever happened to the thumbnails.
                    flag = true;
                }



            }
            catch
            {

            }

            return flag;
        }

        /// <summary>
        /// 修改黑板书签名称
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool ChangeBlackPageName(BlackBordModel model, string name)
        {
            // Only the name attribute in the file changes; the model passed in keeps its old name.
            bool flag = false;

            try
            {
                string year = Convert.ToDateTime(model._SaveDate).ToString("yyyy");
                string Month = Convert.ToDateTime(model._SaveDate).Month.ToString();
                Path1 = dicpath1 + "\\" + year + "\\" + Month + "\\";
                if (File.Exists(Path1 + model._SaveDate + "DataBlackBord.xml"))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(Path1 + model._SaveDate + "DataBlackBord.xml");
                    XmlNode node = doc.SelectSingleNode("/ROOT/black[@ID='" + model.ID + "']");
                    // Operates on the first element with this ID; if none matches, the catch
                    // returns false and the file is not saved.
                    node.Attributes["name"].Value = name;
                    doc.Save(Path1 + model._SaveDate + "DataBlackBord.xml");
                    flag = true;
                }



            }
            catch
            {

            }

            return flag;
        }

        /// <summary>
        /// 判断文件是否已有495M
        /// </summary>
        /// <returns></returns>
        public bool GetSpageSize()
        {
            // True when the user's data folder holds at least 495 MiB.
            bool flag = false;

            long size = 0;

            // A missing folder counts as 0 bytes, so the result is false.
            if (Directory.Exists(dicpath1))
            {
                size = FileSize(dicpath1);
            }

            // Bytes become MiB by dividing by 1024 twice: 519,045,120 bytes gives exactly 495.0,
            // which already returns true.
            double fs = size / 1024.0 / 1024.0;
            if (fs >= 495)
            {
                flag = true;
            }

            return flag;
        }

        /// <summary>
        /// Sums file lengths under a path recursively; anything that is not an existing file is
        /// treated as a folder and listed.
        /// </summary>
        private long FileSize(string filePath)
        {
            //记录文件大小   
            long s = 0;

            if (!File.Exists(filePath))
            {
                // No catch here: an entry that vanishes or cannot be listed makes the exception
                // reach GetSpageSize, which has no try.
                string[] zipFiles = Directory.GetFileSystemEntries(filePath);
                foreach (string file in zipFiles)
                {
                    s += FileSize(file);
                }

            }
            else
            {
                FileInfo fi = new FileInfo(filePath);
                // A file path returns its own length directly without adding to s.
                return fi.Length;//计算文件的大小   
            }
            return s;
        }

        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="thumpath">缩略图路径</param>
        /// <param name="image">图片</param>
        private void CreateThum(string thumpath, byte[] image)
        {
            // Writes the thumbnail bytes to a file, replacing any earlier one.
            FileStream fs = null;
            try
            {
                // FileMode.Create truncates an existing file, so the new bytes fully replace the
                // old thumbnail.
                fs = new FileStream(thumpath, FileMode.Create);


                byte[] buffer = image;

                // A null image throws here after the file was created, leaving an empty file; the
                // catch only closes the stream.
                fs.Write(buffer, 0, buffer.Length);

                fs.Flush();
                fs.Close();

            }
            catch (Exception ex)
            {
                // Errors are swallowed, so a failed thumbnail never makes a save report false.
                if (fs != null)
                {
                    fs.Flush();
                    fs.Close();
                }
            }
        }
        /// <summary>
        /// 获取图片
        /// </summary>
        /// <param name="thumpath">图片位置</param>
        /// <returns></returns>
        private byte[] GetThumByFile(string thumpath)
        {

            // Reads a whole thumbnail into a new byte array; callers check File.Exists first,
            // since OpenOrCreate would otherwise create an empty file.
            FileStream fs = new FileStream(thumpath, FileMode.OpenOrCreate);
            // The buffer is sized from the file length, so an empty file gives an empty array.
            byte[] thumbyte = new byte[fs.Length];
            fs.Read(thumbyte, 0, thumbyte.Length);
            fs.Flush();
            fs.Close();
            return thumbyte;

        }


        #region 黑板版需求修改

        /// <summary>
        /// 解压文件到指定目录
        /// </summary>
        /// <param name="file">解压的压缩文件</param>
        /// <param name="dir">解压到的目录</param>
        /// <returns></returns>
        private bool UnpackFiles(string file, string dir)
        {
            // Extracts a zip archive into dir; returns false if the archive is missing or any
            // exception occurs.
            try
            {
                if (!File.Exists(file))
                    return false;

                // Separators are made backslashes and a trailing one is added, so the prefix check
                // below compares whole folder names.
                dir = dir.Replace(@"/", @"\");
                if (!dir.EndsWith(@"\"))
                    dir = dir + @"\";

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }


                // Full path of the target folder, used as the prefix every extracted path must
                // start with.
                string baseDir = Path.GetFullPath(dir);

                ZipInputStream s = new ZipInputStream(File.OpenRead(file));
                //得到zip档案里的每个实体(文件和目录)
                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // Entries that resolve outside the target are skipped: with dir "C:\c\out\",
                    // an entry "..\x.xml" resolves to "C:\c\x.xml", which does not start with
                    // "C:\c\out\".
                    string entryPath = Path.GetFullPath(Path.Combine(dir, theEntry.FileName));
                    if (!entryPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                        continue;

                    string directoryName = Path.GetDirectoryName(theEntry.FileName);
                    string fileName = Path.GetFileName(theEntry.FileName);

                    // An entry with a folder part gets its folder created at the resolved location
                    // before its file is written.
                    if (directoryName != String.Empty)
                        //创建相关的目录

                        Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                    // Folder entries have an empty file name and produce only the folder.
                    if (fileName != String.Empty)
                    {
                        //创建文件
                        FileStream streamWriter = File.Create(entryPath);
                        // Each entry is copied in 2048-byte chunks until Read returns 0, which
                        // marks the end of the current entry's data.
                        int size = 2048;
                        //根据实际缓冲区内容写数据到解压文件
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                        streamWriter.Close();
                    }
                }

                // The archive stream is closed only on success.
                s.Close();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 压缩数据库文件
        /// </summary>
        /// <param name="FileList">要压缩的文件列表</param>
        /// <param name="ZipedFile">压缩后的位置</param>
        private bool ZipFileDB(List<string> FileList, string ZipedFile)
        {
            // Builds a zip at ZipedFile from the listed files, then copies it to ReadZipFilepath
            // or into NewFilepath.
            try
            {
                zipfile = new ZipFile();

                // An older archive of the same name is removed first, so the result holds only the
                // listed files.
                if (File.Exists(ZipedFile)) //存在则删除
                    File.Delete(ZipedFile);
                // The cache folder is otherwise made only when an archive is unpacked.
                if (!Directory.Exists(CachePath))
                    Directory.CreateDirectory(CachePath);

                //文件
                foreach (var file in FileList)//压缩文件 
                {
                    // Listed files that do not exist are skipped silently rather than failing the
                    // archive.
                    if (File.Exists(file))
                    {
                        FileInfo fileInfo = new FileInfo(file);
                        // The empty folder name puts each file at the archive root, so unpacking
                        // places the XML at the top level of the cache where UnZip looks for it.
                        zipfile.AddFile(file, "");
                    }

                }
                zipfile.Save(ZipedFile);
                // ReadZipFilepath takes priority: the archive is copied over the file that was
                // opened. Otherwise it is copied into NewFilepath and that path is remembered in
                // NewFileName for UpdateBlackDataEx.
                if (ReadZipFilepath != null)
                {
                    File.Copy(ZipedFile, ReadZipFilepath, true);
                }
                else
                {
                    File.Copy(ZipedFile, NewFilepath + Path.GetFileName(ZipedFile), true);
                    NewFileName = NewFilepath + Path.GetFileName(ZipedFile);
                }

                zipfile.Dispose();
                zipfile = null;

                // True means the archive was saved and copied; any failure, including the copy,
                // returns false with zipfile left undisposed.
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>  
        /// 递归方式清除缓存临时文件  
        /// </summary>  
        /// <param name="srcPath"></param>  
        private void DeleteCacheTempFile(string srcPath)
        {
            // Deletes every file under srcPath at any depth; the folders themselves are kept, only
            // emptied.
            if (Directory.Exists(srcPath))
            {
                string[] zipFiles = Directory.GetFileSystemEntries(srcPath);
                foreach (string file in zipFiles)
                {
                    if (Directory.Exists(file))
                    {
                        DeleteCacheTempFile(file);
                    }
                    else
                    {
                        File.Delete(file);
                    }
                }
            }
        }
        /// <summary>
        /// 将数据库解压到临时目录（黑板板）
        /// </summary>
        /// <param name="zipfilepath"></param>
        /// <returns></returns>
        private bool UnZip(string zipfilepath)
        {
            try
            {
                // Clearing first removes the previous XML, thumbnails and .dbb archives, so only
                // the new archive's contents remain.
                DeleteCacheTempFile(CachePath);
                if (!Directory.Exists(CachePath))
                {
                    Directory.CreateDirectory(CachePath);
                }

                // Unpacks into the cache; the result is kept only in flag.
                bool flag = UnpackFiles(zipfilepath, CachePath);

                if (Directory.Exists(CachePath))
                {
                    // Only top-level entries are scanned; if several match, the last in listing
                    // order becomes ReadFilepath, and if none match ReadFilepath keeps its earlier
                    // value.
                    string[] zipFiles = Directory.GetFileSystemEntries(CachePath);
                    foreach (string file in zipFiles)
                    {
                        if (!Directory.Exists(file))
                        {
                            if (file.Contains(".xml"))
                            {
                                ReadFilepath = file;
                                // Each XML found adds to the shared running counter.
                                fileNum++;
                            }

                        }
                    }
                }
                // True whenever no exception reached this catch, whatever UnpackFiles reported.
                return true;


            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 获取黑板书签列表
        /// </summary>
        /// <returns></returns>
        public List<BlackBordModel> GetBlackListEx()
        {
            // Unpacks the archive named by ReadZipFilepath into the cache, so the previous cache
            // contents are lost before reading.
            bool f = UnZip(ReadZipFilepath);
            List<BlackBordModel> lis = new List<BlackBordModel>();
            // Cleared for parity with GetBlackList; this method reads only ReadFilepath.
            FileLoaclList.Clear();
            try
            {
                if (ReadFilepath != null && File.Exists(ReadFilepath))
                {
                    //创建XmlDocment对象
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, loading does not fetch external DTDs or entities
                    // referenced by the file.
                    doc.XmlResolver = null;
                    doc.Load(ReadFilepath);

                    //获取元素节点
                    foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                    {
                        // Same bookmark layout as GetBlackList, read from a single XML file.
                        BlackBordModel model = new BlackBordModel();
                        //ID
                        model.ID = node.Attributes["ID"].Value;
                        //时间
                        model._SaveDate = Convert.ToDateTime(node.Attributes["DateTime"].Value).ToString("yyyy-MM-dd");
                        //名称
                        model.name = node.Attributes["name"].Value;
                        //排序
                        model.Index = Convert.ToInt32(node.Attributes["index"].Value);
                        //保存状态
                        model.IsSave = true;
                        //页面集合
                        foreach (XmlNode child in node.ChildNodes)
                        {
                            List<Shape> paintpage = new List<Shape>();
                            //每页的图像模型
                            foreach (XmlNode child1 in child.ChildNodes)
                            {
                                Shape shape = new Shape();
                                //宽度
                                shape.Width = Convert.ToInt32(child1.Attributes["width"].Value);
                                //颜色
                                shape.Color = Color.FromArgb(Convert.ToInt32(child1.Attributes["r"].Value), Convert.ToInt32(child1.Attributes["g"].Value), Convert.ToInt32(child1.Attributes["b"].Value));
                                // Here the frame attributes are required: a file without them
                                // throws and the outer catch returns the bookmarks read so far.
                                shape.FrmHeight = Convert.ToInt32(child1.Attributes["Frmheight"].Value);
                                shape.FrmWidth = Convert.ToInt32(child1.Attributes["Frmwidth"].Value);
                                //点集合
                                List<Point> Points = new List<Point>();
                                foreach (XmlNode child2 in child1.ChildNodes)
                                {
                                    Point point = new Point(Convert.ToInt32(child2.Attributes["X"].Value), Convert.ToInt32(child2.Attributes["Y"].Value));
                                    Points.Add(point);
                                }
                                //将页面点集添加到中
                                shape._points = Points;

                                paintpage.Add(shape);
                            }
                            //将页面集合添加到Dictionary中
                            model.Dicpagelist.Add(Convert.ToInt32(child.Attributes["index"].Value), paintpage);
                            model.DicpagelistOld.Add(Convert.ToInt32(child.Attributes["index"].Value), paintpage);

                            //获取缩略图
                            try
                            {
                                // Thumbnails are taken from the folder of ReadFilepath, which is
                                // the cache after unpacking.
                                string DataPath = ReadFilepath.Substring(0, ReadFilepath.LastIndexOf(Path.DirectorySeparatorChar)) + "\\" + model.ID + "&" + child.Attributes["index"].Value + ".data";
                                if (File.Exists(DataPath))
                                {
                                    if (paintpage.Count > 0)
                                    {
                                        model.DicthumImage.Add(Convert.ToInt32(child.Attributes["index"].Value), GetThumByFile(DataPath));
                                    }
                                    else
                                    {
                                        // A thumbnail for an empty page is deleted from the cache
                                        // only; the archive keeps it.
                                        File.Delete(DataPath);
                                    }
                                }

                            }
                            catch (Exception ex)
                            {

                            }
                        }
                        // Models are added once all their pages have parsed.
                        lis.Add(model);
                    }
                }


            }
            catch
            {

            }
            return lis;
        }
        /// <summary>
        /// 保存页码信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool SaveBlackDataEx(BlackBordModel model)
        {
            // Saves one bookmark into its own ID-named XML file under the year and month folder,
            // then packs it with its thumbnails into CachePath as name_ID.dbb; for name "Lesson"
            // and ID "12" the files are "12_DataBlackBord.xml" and "Lesson_12.dbb".
            bool flag = false;
            try
            {
                // Collects the thumbnail paths and the XML path handed to ZipFileDB.
                List<string> sourceFile = new List<string>();//要压缩的文件路径
                // The date rules match SaveBlackData: four-digit year, unpadded month.
                string year = Convert.ToDateTime(model._SaveDate).ToString("yyyy");
                string Month = Convert.ToDateTime(model._SaveDate).Month.ToString();
                //创建文件夹
                if (!Directory.Exists(dicpath1))
                {
                    Directory.CreateDirectory(dicpath1);
                }
                if (!Directory.Exists(dicpath1 + year + "\\"))
                {
                    Directory.CreateDirectory(dicpath1 + year + "\\");
                }
                if (!Directory.Exists(dicpath1 + year + "\\" + Month + "\\"))
                {
                    Directory.CreateDirectory(dicpath1 + year + "\\" + Month + "\\");
                }
                // Path1 is left pointing at this folder, where UpdateBlackDataEx later writes
                // thumbnails.
                Path1 = dicpath1 + year + "\\" + Month + "\\";
                //判断文件是否存在
                if (File.Exists(Path1 + model.ID + "_DataBlackBord.xml"))
                {

                    //创建一个XmlDocument对象

                    XmlDocument doc = new XmlDocument();

                    // An existing XML for this ID receives another element; the earlier one stays
                    // in the file.
                    doc.Load(Path1 + model.ID + "_DataBlackBord.xml");
                    //创建子节点
                    //<ROOT></ROOT>
                    XmlNode root = doc.SelectSingleNode("ROOT");

                    //<black></black>
                    XmlElement blacknode = doc.CreateElement("", "black", "");


                    blacknode.SetAttribute("ID", model.ID);
                    blacknode.SetAttribute("name", model.name);
                    blacknode.SetAttribute("index", model.Index.ToString());
                    blacknode.SetAttribute("DateTime", model._SaveDate);
                    //添加属性
                    //节点
                    for (int i = 0; i < model.Dicpagelist.Count; i++)
                    {
                        //生成缩略图
                        if (model.DicthumImage.Count > 0)
                        {
                            string datapath = Path1 + model.ID + "&" + i + ".data";
                            // Each written thumbnail is also added to the archive list.
                            CreateThum(datapath, model.DicthumImage[i]);
                            sourceFile.Add(datapath);
                        }

                        XmlElement pagenode = doc.CreateElement("", "page", "");
                        pagenode.SetAttribute("index", i.ToString());
                        blacknode.AppendChild(pagenode);
                        for (int j = 0; j < model.Dicpagelist[i].Count; j++)
                        {

                            XmlElement shapenode = doc.CreateElement("", "Shape", "");
                            shapenode.SetAttribute("width", model.Dicpagelist[i][j].Width.ToString());
                            shapenode.SetAttribute("r", model.Dicpagelist[i][j].Color.R.ToString());
                            shapenode.SetAttribute("g", model.Dicpagelist[i][j].Color.G.ToString());
                            shapenode.SetAttribute("b", model.Dicpagelist[i][j].Color.B.ToString());
                            shapenode.SetAttribute("Frmwidth", model.Dicpagelist[i][j].FrmWidth.ToString());
                            shapenode.SetAttribute("Frmheight", model.Dicpagelist[i][j].FrmHeight.ToString());
                            //添加属性Point
                            for (int k = 0; k < model.Dicpagelist[i][j]._points.Count; k++)
                            {
                                XmlElement pointnode = doc.CreateElement("", "point", "");
                                pointnode.SetAttribute("X", model.Dicpagelist[i][j]._points[k].X.ToString());
                                pointnode.SetAttribute("Y", model.Dicpagelist[i][j]._points[k].Y.ToString());
                                shapenode.AppendChild(pointnode);
                            }


                            pagenode.AppendChild(shapenode);
                        }


                    }
                    root.AppendChild(blacknode);
                    // The XML is saved before packing, so the archive holds the new content.
                    doc.Save(Path1 + model.ID + "_DataBlackBord.xml");
                    sourceFile.Add(Path1 + model.ID + "_DataBlackBord.xml");
                    //压缩
                    ZipFileDB(sourceFile, CachePath + model.name + "_" + model.ID + ".dbb");
                    // Clearing NewFilepath means the next packing must copy to ReadZipFilepath or
                    // have NewFilepath set again.
                    NewFilepath = null;
                    // Points ReadFilepath at where UnZip places this XML in the cache; the file is
                    // only there after an archive holding it has been unpacked.
                    ReadFilepath = CachePath + model.ID + "_DataBlackBord.xml";
                    flag = true;
                }
                else
                {
                    //创建一个XmlDocument对象
                    //创建一个XmlNode对象,命名空间的URI，设置空
                    XmlDocument doc = new XmlDocument();
                    // A new file gets a declaration and a ROOT element holding just this bookmark,
                    // the same layout as SaveBlackData.
                    XmlNode tihnode = doc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    //添加节点
                    doc.AppendChild(tihnode);

                    //创建一个element的XmlElement
                    XmlElement rootnode = doc.CreateElement("", "ROOT", "");
                    //添加根节点
                    doc.AppendChild(rootnode);

                    //创建一个element的XmlElement
                    XmlElement blacknode = doc.CreateElement("", "black", "");
                    //添加根节点
                    rootnode.AppendChild(blacknode);
                    blacknode.SetAttribute("ID", model.ID);
                    blacknode.SetAttribute("name", model.name);
                    blacknode.SetAttribute("index", model.Index.ToString());
                    blacknode.SetAttribute("DateTime", model._SaveDate);
                    //添加属性
                    //节点
                    for (int i = 0; i < model.Dicpagelist.Count; i++)
                    {
                        if (model.DicthumImage.Count > 0)
                        {
                            string datapath = Path1 + model.ID + "&" + i + ".data";
                            // Thumbnails go beside the XML under Path1 and are listed for the
                            // archive.
                            CreateThum(Path1 + model.ID + "&" + i + ".data", model.DicthumImage[i]);
                            sourceFile.Add(datapath);
                        }
                        XmlElement pagenode = doc.CreateElement("", "page", "");
                        pagenode.SetAttribute("index", i.ToString());
                        blacknode.AppendChild(pagenode);
                        for (int j = 0; j < model.Dicpagelist[i].Count; j++)
                        {

                            XmlElement shapenode = doc.CreateElement("", "Shape", "");
                            shapenode.SetAttribute("width", model.Dicpagelist[i][j].Width.ToString());
                            shapenode.SetAttribute("r", model.Dicpagelist[i][j].Color.R.ToString());
                            shapenode.SetAttribute("g", model.Dicpagelist[i][j].Color.G.ToString());
                            shapenode.SetAttribute("b", model.Dicpagelist[i][j].Color.B.ToString());
                            shapenode.SetAttribute("Frmwidth", model.Dicpagelist[i][j].FrmWidth.ToString());
                            shapenode.SetAttribute("Frmheight", model.Dicpagelist[i][j].FrmHeight.ToString());
                            //添加属性Point
                            for (int k = 0; k < model.Dicpagelist[i][j]._points.Count; k++)
                            {
                                XmlElement pointnode = doc.CreateElement("", "point", "");
                                pointnode.SetAttribute("X", model.Dicpagelist[i][j]._points[k].X.ToString());
                                pointnode.SetAttribute("Y", model.Dicpagelist[i][j]._points[k].Y.ToString());
                                shapenode.AppendChild(pointnode);
                            }


                            pagenode.AppendChild(shapenode);
                        }


                    }



                    // Same finishing steps as the branch above: save, pack, then reset
                    // ReadFilepath and NewFilepath.
                    doc.Save(Path1 + model.ID + "_DataBlackBord.xml");
                    sourceFile.Add(Path1 + model.ID + "_DataBlackBord.xml");
                    ZipFileDB(sourceFile, CachePath + model.name + "_" + model.ID + ".dbb");
                    ReadFilepath = CachePath + model.ID + "_DataBlackBord.xml";
                    NewFilepath = null;

                    // True once the XML is saved, even if packing failed.
                    flag = true;
                }

            }
            catch
            {

            }
            return flag;
        }
        /// <summary>
        /// 修改页码信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool UpdateBlackDataEx(BlackBordModel model)
        {
            // Rewrites one bookmark inside the cached XML and repacks it, returning whether the
            // archive was produced.
            bool flag = false;
            try
            {
                List<string> sourceFile = new List<string>();//要压缩的文件路径
                // When the last packing copied an archive into NewFilepath, that archive is
                // unpacked so ReadFilepath points at its XML; otherwise the current ReadFilepath
                // is used as is.
                if (NewFileName != null)
                {
                    //解压缩数据库文件到缓存获取xml
                    UnZip(NewFileName);
                }
                // A null or missing ReadFilepath skips all work and returns false.
                if (File.Exists(ReadFilepath))
                {
                    XmlDocument doc = new XmlDocument();
                    // Loaded without a resolver, as in GetBlackListEx.
                    doc.XmlResolver = null;
                    doc.Load(ReadFilepath);
                    // The first element with this ID is removed; if none exists the catch returns
                    // false before saving.
                    XmlNode oldnode = doc.SelectSingleNode("/ROOT/black[@ID='" + model.ID + "']");
                    doc.DocumentElement.RemoveChild(oldnode);

                    //创建子节点
                    //<ROOT></ROOT>
                    XmlNode root = doc.SelectSingleNode("ROOT");


                    XmlElement blacknode = doc.CreateElement("", "black", "");
                    // The rebuilt element is appended after all others, as in UpdateBlackData.
                    blacknode.SetAttribute("ID", model.ID);
                    blacknode.SetAttribute("name", model.name);
                    blacknode.SetAttribute("index", model.Index.ToString());
                    blacknode.SetAttribute("DateTime", model._SaveDate);

                    //添加属性
                    //节点
                    for (int i = 0; i < model.Dicpagelist.Count; i++)
                    {
                        if (model.DicthumImage.Count > 0)
                        {
                            // Thumbnails are written under Path1, the folder set by the last call
                            // that assigned it, not the cache, and those paths go into the new
                            // archive.
                            string datapath = Path1 + model.ID + "&" + i + ".data";
                            CreateThum(Path1 + model.ID + "&" + i + ".data", model.DicthumImage[i]);
                            sourceFile.Add(datapath);
                        }
                        XmlElement pagenode = doc.CreateElement("", "page", "");
                        // Pages are renumbered from 0.
                        pagenode.SetAttribute("index", i.ToString());
                        blacknode.AppendChild(pagenode);
                        for (int j = 0; j < model.Dicpagelist[i].Count; j++)
                        {

                            XmlElement shapenode = doc.CreateElement("", "Shape", "");
                            shapenode.SetAttribute("width", model.Dicpagelist[i][j].Width.ToString());
                            shapenode.SetAttribute("r", model.Dicpagelist[i][j].Color.R.ToString());
                            shapenode.SetAttribute("g", model.Dicpagelist[i][j].Color.G.ToString());
                            shapenode.SetAttribute("b", model.Dicpagelist[i][j].Color.B.ToString());
                            shapenode.SetAttribute("Frmwidth", model.Dicpagelist[i][j].FrmWidth.ToString());
                            shapenode.SetAttribute("Frmheight", model.Dicpagelist[i][j].FrmHeight.ToString());
                            //添加属性Point
                            for (int k = 0; k < model.Dicpagelist[i][j]._points.Count; k++)
                            {
                                XmlElement pointnode = doc.CreateElement("", "point", "");
                                pointnode.SetAttribute("X", model.Dicpagelist[i][j]._points[k].X.ToString());
                                pointnode.SetAttribute("Y", model.Dicpagelist[i][j]._points[k].Y.ToString());
                                shapenode.AppendChild(pointnode);
                            }


                            pagenode.AppendChild(shapenode);
                        }
                    }
                    root.AppendChild(blacknode);
                    // The cache XML is overwritten in place and then packed together with the
                    // thumbnails.
                    doc.Save(ReadFilepath);
                    sourceFile.Add(ReadFilepath);
                    // The result of packing is returned, so false means the archive was not
                    // written.
                    flag = ZipFileDB(sourceFile, CachePath + model.name + "_" + model.ID + ".dbb");
                }

            }
            catch
            {

            }

            return flag;
        }

        #endregion
    }
}
