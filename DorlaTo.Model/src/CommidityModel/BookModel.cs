/*
 * Base model for a commodity that pairs a commidity row with a type-specific extension row
 * supplied by subclasses, along with the flags and paths the program works with. File locations
 * are all derived from the user directory, the subclass's SignString and the row's platform_id or
 * id. The package sits beside a content folder that holds pages, thumbs, entity, chapter.xml and
 * cover.png. BookState combines the delete bit stored in the row with the in-memory ReDownLoading
 * flag. Subclasses must provide CommidityEx, CreateCommidityEx, SignString and Clone, and they
 * override the book-info properties when they carry book data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using DorlaTo.Common.Global;
using DorlaTo.Common.Miscellaneous;
using DorlaTo.Model.Database;

namespace DorlaTo.Model.CommidityModel
{
    /// <summary>
    /// 商品模型基类：commidity 表行加上各类商品自己的扩展表行(CommidityEx)。
    /// 商品文件放在用户目录下按类型(SignString)分的目录里：
    /// 用户目录\SignString\平台ID.epub 为商品包，用户目录\SignString\商品ID\ 为解开的内容
    /// （entity、pages、thumbs、file、resource、database 子目录，cover.png，chapter.xml）。
    /// </summary>
    public abstract class BookModel
    {
        /// <summary>
        /// Created in the constructor, so every derived property has a row to read until the setter
        /// replaces it.
        /// </summary>
        private commidity _commidity;

        protected BookModel()
        {
            _commidity = new commidity();
        }

        /// <summary>
        /// 模型属性修改事件（子类实现 INotifyPropertyChanged 时用）
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 商品表行
        /// </summary>
        public commidity commidity
        {
            get { return _commidity; }
            set { _commidity = value; }
        }

        /// <summary>
        /// 商品类型(commidity.com_type)
        /// </summary>
        public long com_type
        {
            get { return commidity.com_type; }
        }

        /// <summary>
        /// 扩展表行未加载时调用，由加载者设置，用来从数据库读出扩展表行
        /// </summary>
        public Action<BookModel> InitCommidityEx { get; set; }

        /// <summary>
        /// 扩展表行（commidity_book、commidity_res_treasure、teach_project）
        /// </summary>
        public abstract object CommidityEx { get; set; }

        /// <summary>
        /// 新建一个本类型的扩展表行
        /// </summary>
        public abstract object CreateCommidityEx();

        /// <summary>
        /// 类型标识，也是用户目录下存放本类型商品的目录名
        /// </summary>
        public abstract string SignString { get; }

        /// <summary>
        /// 复制商品表行，子类再复制扩展表行
        /// </summary>
        public virtual void Copy(commidity com, object comEx)
        {
            // Only the shared row is copied here; comEx is ignored by the base and left for
            // overriding subclasses.
            commidity.Copy(com);
        }

        /// <summary>
        /// 复制出一个有独立表行的同类模型
        /// </summary>
        public abstract BookModel Clone();

        #region 图书信息（有图书扩展表的子类覆盖）

        public virtual string main_creator { get; set; }
        public virtual string printedinfo { get; set; }
        public virtual string rightinfo { get; set; }

        public virtual string source
        {
            // The base has no source, so it reports an empty string rather than null.
            get { return string.Empty; }
        }

        public virtual string title
        {
            // The title is stored as com_name in the row, so setting title renames the commodity
            // itself.
            get { return commidity.com_name; }
            set { commidity.com_name = value; }
        }

        public virtual string isbn { get; set; }
        public virtual int printed_time { get; set; }
        public virtual string language { get; set; }
        public virtual string pagesize { get; set; }
        public virtual int pagecount { get; set; }
        public virtual int def_page_index { get; set; }
        public virtual int content_page_index { get; set; }
        public virtual string leaner { get; set; }

        #endregion

        #region 状态

        /// <summary>
        /// 正在重新下载，下载完成前不能打开
        /// </summary>
        public bool ReDownLoading { get; set; }

        /// <summary>
        /// 正在下载时的下载任务信息(BookFileTaskInf)，没有下载任务时为 null
        /// </summary>
        public object BookFileTaskInf { get; set; }

        /// <summary>
        /// 服务器上的商品版本（SYS_VERSION_ENTITY），用来检查更新
        /// </summary>
        public string Sever_Version { get; set; }

        /// <summary>
        /// 图书状态：删除状态存在 commidity.data_status 的删除位中，随商品表保存；
        /// 未删除时正在重新下载为 NotComple，否则为正常
        /// </summary>
        public BookState BookState
        {
            get
            {
                // The deleted check runs first, so a deleted item reads as Deleted even while
                // ReDownLoading is true; a null data_status counts as not deleted.
                if (commidity.data_status.HasValue && commidity.IsDataDeleted())
                {
                    return BookState.Deleted;
                }
                return ReDownLoading ? BookState.NotComple : BookState.Nomal;
            }
            set
            {
                // A null status is first turned into 0 so that the delete bit is then written onto
                // a concrete value.
                if (!commidity.data_status.HasValue)
                {
                    commidity.data_status = 0;
                }
                commidity.SetDataDeleteStatus(value == BookState.Deleted ? 1 : 0);
                // Setting NotComple clears the delete bit and sets ReDownLoading, so reading back
                // gives NotComple; setting Nomal clears both, and setting Deleted clears
                // ReDownLoading.
                ReDownLoading = value == BookState.NotComple;
            }
        }

        /// <summary>
        /// 本地内容版本加1（商品重新打包导出时）
        /// </summary>
        public void IncreaseLocalContentVersion()
        {
            // The helper's result replaces the stored sys_version string.
            commidity.sys_version = SysVersionHelper.IncreaseLocalContentVersion(commidity.sys_version);
        }

        /// <summary>
        /// 按标题排序用：标题的第一个字（大写），没有标题时为空串
        /// </summary>
        public string TitleFirstWord
        {
            get
            {
                string t = title;
                // Only one UTF-16 character is taken and upper-cased culture-invariantly, so "abc"
                // sorts under "A".
                return string.IsNullOrEmpty(t) ? string.Empty : t.Substring(0, 1).ToUpperInvariant();
            }
        }

        #endregion

        #region 目录和文件

        /// <summary>
        /// 当前用户目录（以分隔符结尾）
        /// </summary>
        public string UserDir
        {
            get { return GlobalVariant.Instance.UserDir; }
        }

        /// <summary>
        /// 当前用户的资源目录（用户目录\resource\）
        /// </summary>
        public string GetUserResourceDir()
        {
            // The trailing backslash keeps the returned path ending with a separator.
            return Path.Combine(UserDir, "resource\\");
        }

        /// <summary>
        /// 商品包文件：用户目录\SignString\平台ID.epub
        /// </summary>
        public string GetCommidityDestFileName()
        {
            // The package file is named by platform_id, while the content folder uses id, so the
            // two names can differ for the same commodity.
            return Path.Combine(UserDir, SignString, commidity.platform_id + ".epub");
        }

        /// <summary>
        /// 商品内容目录：用户目录\SignString\商品ID
        /// </summary>
        public string GetResurceCommidityIDDir()
        {
            return Path.Combine(UserDir, SignString, commidity.id);
        }

        /// <summary>
        /// 书页目录
        /// </summary>
        public string GetBookPageDir()
        {
            // Subfolders are joined with a literal backslash instead of Path.Combine, so these
            // paths use the Windows separator.
            return GetResurceCommidityIDDir() + "\\pages";
        }

        /// <summary>
        /// 缩略图目录
        /// </summary>
        public string ThumbsDir
        {
            get { return GetResurceCommidityIDDir() + "\\thumbs"; }
        }

        /// <summary>
        /// 实体文件：entity 目录中的文件（商品只有一个实体文件），目录为空时为 entity\商品文件名
        /// </summary>
        public string GetEntityFileName()
        {
            string dir = GetResurceCommidityIDDir() + "\\entity";
            if (Directory.Exists(dir))
            {
                // When the entity folder holds several files, they are sorted by case-insensitive
                // ordinal name so the same file is picked on every call.
                string[] files = Directory.GetFiles(dir);
                if (files.Length > 0)
                {
                    Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                    return files[0];
                }
            }
            // This fallback is only a computed name; the file may not exist.
            return dir + "\\" + commidity.filename;
        }

        /// <summary>
        /// 目录文件 chapter.xml，所在目录也放着 thumbs
        /// </summary>
        public string UserCurrentChapter
        {
            get { return GetResurceCommidityIDDir() + "\\chapter.xml"; }
        }

        /// <summary>
        /// 封面文件 cover.png
        /// </summary>
        public string ConverFullFileName
        {
            get { return GetResurceCommidityIDDir() + "\\cover.png"; }
        }

        /// <summary>
        /// 封面图：封面文件存在时从文件读（不锁定文件），否则用商品表中的封面数据，都没有时为 null
        /// </summary>
        public Image ConverBmp
        {
            get
            {
                byte[] data = null;
                string file = ConverFullFileName;
                if (File.Exists(file))
                {
                    // Reading all bytes up front closes the file at once, so cover.png is not
                    // locked while the image is in use.
                    data = File.ReadAllBytes(file);
                }
                else if (commidity.cover != null && commidity.cover.Length > 0)
                {
                    data = commidity.cover;
                }
                if (data == null)
                {
                    return null;
                }
                try
                {
                    using (var stream = new MemoryStream(data))
                    using (var image = Image.FromStream(stream))
                    {
                        // GDI+ needs the source stream kept open for an Image from FromStream, so
                        // a Bitmap copy is returned that stays valid after both usings dispose;
                        // the caller owns it and should dispose it.
                        return new Bitmap(image);
                    }
                }
                catch (ArgumentException)
                {
                    // Image.FromStream throws ArgumentException for bytes that are not a readable
                    // image, which is treated the same as having no cover.
                    return null;
                }
            }
        }

        #endregion
    }
}
