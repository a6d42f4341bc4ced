/*
 * Book model for a commidity of type 1, tagged "book", that keeps its title, ISBN, print, page and
 * creator data in a separate commidity_book record. The record is created only on demand: reading
 * commidity_book while it is null calls the inherited InitCommidityEx callback, which is expected
 * to fill it. Each overridden property reads or writes that record directly. Copy and Clone
 * duplicate the base commidity along with the record. MultimediaBookModel points back to this type
 * through its Father field.
 */
using DorlaTo.Model.Database;

namespace DorlaTo.Model.CommidityModel
{
    public class TeachMatlModel : BookModel
    {
        public TeachMatlModel()
        {
            commidity.com_type = 1;
        }

        /// <summary>
        /// This stays unset until a setter, CommidityEx or InitCommidityEx assigns a record.
        /// </summary>
        private commidity_book _commidity_book;
        public commidity_book commidity_book
        {
            get
            {
                // The callback runs only while the record is missing; if it leaves the record
                // null, every forwarding property throws NullReferenceException.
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

        public override string SignString
        {
            get { return "book"; }
        }

        public override object CommidityEx
        {
            get { return commidity_book; }
            // A value of any other type is stored as null through the as cast, so the next read
            // tries InitCommidityEx again.
            set { commidity_book = value as commidity_book; }
        }

        public override object CreateCommidityEx()
        {
            return new commidity_book();
        }

        /// <summary>
        /// A related multimedia book that callers assign; the clone made below does not receive it.
        /// </summary>
        public MultimediaBookModel currentMultimediaBookModel;

        public override void Copy(commidity com, object comEx)
        {
            base.Copy(com, comEx);
            // comEx must be a commidity_book or the cast throws InvalidCastException; reading
            // commidity_book first may trigger InitCommidityEx.
            commidity_book.Copy((commidity_book)comEx);

        }

        public override BookModel Clone()
        {
            TeachMatlModel mtbm = new TeachMatlModel();
            mtbm.commidity = new commidity();
            // Both records are replaced with new objects before Copy, so the clone never shares
            // them with this instance and its getter does not call InitCommidityEx during the
            // copy.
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
                // The stored value is cast to int on read, and the setters of the numeric
                // properties assign the int unchanged.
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
