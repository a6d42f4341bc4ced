/*
 * Book model for a commidity of type 24, tagged "tass", whose descriptive fields are stored in a
 * separate commidity_book record. The record is fetched lazily through the inherited
 * InitCommidityEx callback the first time commidity_book is read while null. All title, ISBN,
 * language, page and creator properties pass through to that record. CommidityEx gives untyped
 * access to the same object for generic code, and Copy and Clone move both the base commidity and
 * this record. currentMultimediaBookModel can hold a related multimedia book, but nothing in this
 * class assigns it.
 */
using DorlaTo.Model.Database;

namespace DorlaTo.Model.CommidityModel
{
    public class TeachAssModel : BookModel
    {
        public TeachAssModel()
        {
            commidity.com_type = 24;
        }

        /// <summary>
        /// Null until it is set directly, through CommidityEx, or by InitCommidityEx.
        /// </summary>
        private commidity_book _commidity_book;
        public commidity_book commidity_book
        {
            get
            {
                // The callback runs only while the field is still null. Without a callback, or if
                // the callback assigns nothing, the getter returns null and the pass-through
                // properties below throw NullReferenceException.
                if (_commidity_book == null && this.InitCommidityEx != null)
                {
                    InitCommidityEx(this);
                }
                return _commidity_book;
            }
            set
            {
                this._commidity_book = value;
            }
        }

        public override object CommidityEx
        {
            get { return commidity_book; }
            // An object that is not a commidity_book becomes null through the as cast, which makes
            // the next read reload the record.
            set { commidity_book = value as commidity_book; }
        }
        public override string SignString
        {
            get { return "tass"; }
        }


        public override object CreateCommidityEx()
        {
            return new commidity_book();
        }

        /// <summary>
        /// A reference to a related multimedia book that the caller sets; Clone does not copy it.
        /// </summary>
        public MultimediaBookModel currentMultimediaBookModel;

        public override void Copy(commidity com, object comEx)
        {
            base.Copy(com, comEx);
            // The hard cast throws InvalidCastException for any other extension type, and the
            // getter may load the record before it is copied into.
            commidity_book.Copy((commidity_book)comEx);

        }

        public override BookModel Clone()
        {
            TeachAssModel mtbm = new TeachAssModel();
            mtbm.commidity = new commidity();
            // The new record is assigned before Copy, so the clone's getter sees a non-null field
            // and copies into its own object instead of invoking InitCommidityEx.
            mtbm.commidity_book = new commidity_book();
            mtbm.Copy(this.commidity, this.CommidityEx);
            return mtbm;
        }

        public override string main_creator
        {
            get
            {
                return this.commidity_book.main_creator;
            }
            set
            {
                this.commidity_book.main_creator = value;
            }
        }

        public override string printedinfo
        {
            get
            {
                return this.commidity_book.printedinfo;
            }
            set
            {
                this.commidity_book.printedinfo = value;
            }
        }

        public override string rightinfo
        {
            get
            {
                return this.commidity_book.rightinfo;
            }
            set
            {
                this.commidity_book.rightinfo = value;
            }
        }

        public override string title
        {
            get
            {
                return this.commidity_book.title;
            }
            set
            {
                this.commidity_book.title = value;
            }
        }

        public override string isbn
        {
            get
            {
                return this.commidity_book.isbn;
            }
            set
            {
                this.commidity_book.isbn = value;
            }
        }

        public override int printed_time
        {
            get
            {
                // Integer properties convert the stored value with an explicit (int) cast, and
                // their setters assign the int back unchanged.
                return (int)this.commidity_book.printed_time;
            }
            set
            {
                this.commidity_book.printed_time = value;
            }
        }

        public override string language
        {
            get
            {
                return this.commidity_book.language;
            }
            set
            {
                this.commidity_book.language = value;
            }
        }

        public override string pagesize
        {
            get
            {
                return this.commidity_book.pagesize;
            }
            set
            {
                this.commidity_book.pagesize = value;
            }
        }

        public override int pagecount
        {
            get
            {
                return (int)this.commidity_book.pagecount;
            }
            set
            {
                this.commidity_book.pagecount = value;
            }
        }

        public override int def_page_index
        {
            get
            {
                return (int)this.commidity_book.def_page_index;
            }
            set
            {
                this.commidity_book.def_page_index = value;
            }
        }

        public override int content_page_index
        {
            get
            {
                return (int)this.commidity_book.content_page_index;
            }
            set
            {
                this.commidity_book.content_page_index = value;
            }
        }

        public override string leaner
        {
            get
            {
                return this.commidity_book.leaner;
            }
            set
            {
                this.commidity_book.leaner = value;
            }
        }
    }

}
