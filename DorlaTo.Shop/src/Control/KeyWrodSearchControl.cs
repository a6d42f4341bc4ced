/*
 * A keyword box with a search button and a clear button over a tiled background image. Either
 * button raises KeywordSearch with the box's text; the clear button empties the box first, and it
 * is visible only while the box holds text. The constructor runs InitializeComponent before
 * LoadImage and Registor because both use the child controls it creates.
 */
using System;
using DorlaTo.Common.Res;
using System.Windows.Forms;
using System.Drawing;
namespace DorlaTo.Shop.Control
{
    public partial class KeyWrodSearchControl : UserControl
    {
        public event EventHandler<KeywordSearchArgs> KeywordSearch;
        private Image _background = ImageResource.shop_keyword_background;
        /// <summary>
        /// Hides the control's own Text, so reads and writes go to the inner text box.
        /// </summary>
        public string Text
        {
            get
            {
                return keywordTxt.Text;
            }
            set
            {
                keywordTxt.Text = value;
            }
        }
        public KeyWrodSearchControl()
        {
            InitializeComponent();
            Inital();
            LoadImage();
            Registor();
        }
        private void Inital()
        {

        }
        private void Registor()
        {
            this.Paint += new PaintEventHandler(KeyWrodSearchControl_Paint);
            searchBtn.Click += new EventHandler(searchBtn_Click);
            this.clearBtn.Click += new EventHandler(clearBtn_Click);
            keywordTxt.TextChanged += new EventHandler(keywordTxt_TextChanged);
            this.Load += new EventHandler(KeyWrodSearchControl_Load);
        }
        private void LoadImage()
        {
            // Button images are set only at run time, not in the designer.
            if (!this.DesignMode)
            {
                searchBtn.Image = ImageResource.shop_keyword_button;
                clearBtn.Image = ImageResource.shop_clear_button;
            }
        }
        private void OnKeywordSearch()
        {
            if (KeywordSearch != null)
            {
                KeywordSearch(this, new KeywordSearchArgs(this.keywordTxt.Text));
            }
        }

        private void KeyWrodSearchControl_Paint(object sender, PaintEventArgs e)
        {
            if (!this.DesignMode)
            {
                // The texture brush repeats the background image from the top-left corner across
                // the whole control and is disposed after each paint.
                TextureBrush tb = new TextureBrush(this._background);
                e.Graphics.FillRectangle(tb, new Rectangle(0, 0, this.Width, this.Height));
                tb.Dispose();
            }
        }

        private void searchBtn_Click(object sender, EventArgs e)
        {
            OnKeywordSearch();
        }

        private void clearBtn_Click(object sender, EventArgs e)
        {
            // Emptying the box fires TextChanged, which hides the clear button, and the search
            // that follows carries an empty keyword.
            this.keywordTxt.Text = string.Empty;
            OnKeywordSearch();
        }

        /// <summary>
        /// The clear button starts hidden only once the control has its size: Mono moves no hidden
        /// control by its anchor, so one hidden in the designer stays where the scaled size put it.
        /// </summary>
        private void KeyWrodSearchControl_Load(object sender, EventArgs e)
        {
            keywordTxt_TextChanged(sender, e);
        }

        /// <summary>
        /// The clear button is shown only while there is text.
        /// </summary>
        private void keywordTxt_TextChanged(object sender, EventArgs e)
        {
            if (this.keywordTxt.Text.Length > 0)
            {
                clearBtn.Visible = true;
            }
            else
            {
                clearBtn.Visible = false;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
    /// <summary>
    /// Holds the keyword that was in the text box when the search was raised.
    /// </summary>
    public class KeywordSearchArgs : EventArgs
    {
        private string _keyworkd=string.Empty;
        public string Keywrod
        {
            get
            {
                return _keyworkd;
            }
            set
            {
                _keyworkd = value;
            }
        }
        public KeywordSearchArgs(string keyword)
        {
            this._keyworkd = keyword;
        }
    }
    
}
