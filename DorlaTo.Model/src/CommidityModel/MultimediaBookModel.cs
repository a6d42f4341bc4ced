/*
 * Book model for a commidity of type 2 whose book details live in a separate commidity_book
 * record. That record is loaded on demand: the first read of commidity_book while it is null calls
 * the InitCommidityEx callback inherited from BookModel, which is expected to assign it. Every
 * title, ISBN, page and creator property below reads or writes straight through to that record.
 * CommidityEx exposes the same record untyped, CreateCommidityEx supplies an empty one, and Copy
 * and Clone carry it along with the base commidity. Father links the item to a TeachMatlModel, but
 * nothing here sets it.
 */
using DorlaTo.Model.Database;

namespace DorlaTo.Model.CommidityModel
{
    public class MultimediaBookModel : BookModel
    {
        /// <summary>
        /// Backing field for the lazily loaded detail record; it stays null until it is assigned
        /// directly or by InitCommidityEx.
        /// </summary>
        private commidity_book _commidity_book;

        public MultimediaBookModel()
        {
            // The type code separates this model from TeachMatlModel, which uses 1, and
            // TeachAssModel, which uses 24.
            commidity.com_type = 2;
        }

        public override object CommidityEx
        {
            get { return commidity_book; }
            // The as cast stores null for any object of another type, so the next read of
            // commidity_book runs InitCommidityEx again.
            set { commidity_book = value as commidity_book; }
        }


        public override object CreateCommidityEx()
        {
            return new commidity_book();
        }
        public override string SignString
        {
            get { return "mbook"; }
        }

        public commidity_book commidity_book
        {
            get
            {
                // This loads only once, because later reads find the field already set. If there
                // is no callback, or the callback leaves the field null, the getter returns null
                // and every forwarding property below throws NullReferenceException.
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
        public TeachMatlModel Father;
        public override void Copy(commidity com, object comEx)
        {
            base.Copy(com, comEx);
            // comEx is cast directly, so anything other than a commidity_book throws
            // InvalidCastException. Reading commidity_book here may first trigger InitCommidityEx.
            commidity_book.Copy((commidity_book)comEx);

        }

        public override BookModel Clone()
        {
            MultimediaBookModel mtbm = new MultimediaBookModel();
            mtbm.commidity = new commidity();
            // Fresh records are installed before Copy runs, so Copy finds commidity_book non-null
            // and fills the clone's own objects instead of calling InitCommidityEx. This method
            // does not carry Father over.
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

        public override string source
        {
            get
            {
                // Always empty for this type, and no setter is overridden here.
                return string.Empty;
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
                // Numeric detail fields are cast to int on read and assigned directly on write;
                // the page properties below follow the same pattern.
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
