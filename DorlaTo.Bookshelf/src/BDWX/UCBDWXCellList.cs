/*
 * Builds a titled list of chapter cells for one book. The constructor derives a header title from
 * the given name, then fills the flow panel with one cell per chapter. It picks the smaller
 * UCCellBDWX layout or the larger UCCell layout from the book's content type. Before filling, it
 * loads the user's bookmarks for the book and shows the mark icon on the cell whose chapter name
 * matches the first bookmark. Clicks on the header or the list move focus to the parent's text
 * box, and disposal clears references, images and handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.Bookshelf.MicroClassroomTeacher;
using DorlaTo.Common;
using DorlaTo.Common.Catelog;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Global;
using DorlaTo.Common.Res;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Model.Database;
using DorlaTo.Read;
using DorlaTo.Read.Dao;
using DorlaTo.Shop;

namespace DorlaTo.Bookshelf.BDWX
{
    public partial class UCBDWXCellList : UserControl
    {
        /// <summary>
        /// 边距
        /// </summary>
        private int _padding;
        //目录集合
        private List<Charpter> _cps;
        CurrentCommidity _BookId;
        UCPanertMain _parentControl;
        DalBookMark dalmark;
        List<book_mark> _ls;
        VideoPlayConfig _videplayconfig;
        public UCBDWXCellList(int padding, List<Charpter> cps,
            CurrentCommidity bookid,
            string nametitle,
            VideoPlayConfig videplayconfig, UCPanertMain usec)
        {
            this._padding = padding;
            // The parent must be stored before either fill method runs, because each cell is given
            // _parentControl._TitleTip.
            this._parentControl = usec;
            InitializeComponent();
            // This follows InitializeComponent because pboxTitle and panel1 exist only after it.
            InitialImage();
            _cps = cps;
           
            _BookId = bookid;
            string title = string.Empty;
            // For subjects other than "英语", only the second piece after the first separator found
            // is kept; space, '、' and '.' are tried in that order. For example "A B C" gives "B".
            // English names are kept whole.
            if (((BookModel)_BookId.ExcResourceModel).commidity.subject != "英语")
            {
                if (nametitle.Contains(" "))
                {
                    title = nametitle.Split(' ')[1];
                }
                else if(nametitle.Contains("、"))
                {
                    title = nametitle.Split('、')[1];
                }
                else if (nametitle.Contains("."))
                {
                    title = nametitle.Split('.')[1];
                }
                else
                {
                    title = nametitle;
                } 
            }
            else
            {
                title = nametitle;
            }
           
            this.lblTitle.Text = title;
            _videplayconfig = videplayconfig;
            this.dalmark = new DalBookMark();
            // An empty name yields an empty title, so the header is hidden rather than shown
            // blank.
            if (nametitle == "")
                this.panel1.Visible = false;
            // Content type 198 gets the smaller 161x155 cells; all other books get 235x245 cells.
            if (((BookModel)bookid.ExcResourceModel).commidity.content_type == 198)
            {
                this.InitanlControlBDWX();
            }
            else
            {
                this.InitanlControl();
            }
            this.Disposed += new EventHandler(UCCelllist_Disposed);
        }
        private void InitanlControl()
        {
            GetMark();
            //显示单元目录
            foreach (Charpter item in _cps)
            {
                UCCell c = new UCCell(item, _BookId, _videplayconfig, _parentControl._TitleTip);
                c.Size = new Size(235, 245);
                // The left margin grows with the constructor's padding, so every cell shifts by
                // the same 20 + _padding pixels.
                c.Margin = new Padding(0 + 20 + _padding, 15, 0, 5);
                // Only the first bookmark counts. Its label is split on '&' and the third field is
                // compared with the chapter name, so labels need at least three fields.
                if (_ls.Count > 0)
                {
                    string[] strlist = _ls[0].label.Split('&');
                    if (item.name == strlist[2])
                    {
                        c.pboxMark.Visible = true;
                    }
                }
                FFblCellList.Controls.Add(c);
            }

        }


        private void InitanlControlBDWX()
        {
            GetMark();
            //显示单元目录
            foreach (Charpter item in _cps)
            {
                UCCellBDWX c = new UCCellBDWX(item, _BookId, _videplayconfig, _parentControl._TitleTip);
                c.Size = new Size(161, 155);
                c.Margin = new Padding(0 + 20 + _padding, 15, 0, 5);
                if (_ls.Count > 0)
                {
                    string[] strlist = _ls[0].label.Split('&');
                    if (item.name == strlist[2])
                    {
                        c.pboxMark.Visible = true;
                    }
                }
                FFblCellList.Controls.Add(c);
            }
        }

        private void GetMark()
        {
            // _ls is read by both fill methods, so it has to be loaded before their loops run.
            _ls = dalmark.QueryMarks(GlobalVariant.Instance.User.id, ((BookModel)_BookId.ExcResourceModel).commidity.id,  1, 999);
        }
       
        private void FFblCellList_Click(object sender, EventArgs e)
        {
            _parentControl.txt.Focus();
        }
        #region image
        private void InitialImage()
        {
            pboxTitle.SetImage(t => t.Image, ImageResource.bookshelf_MicroCTeacher_ttitle);
            panel1.SetImage(t => t.BackgroundImage, ImageResource.bookshelf_MicroCTeacher_listtitlebg);
        }

        private void DisposeImage()
        {
            pboxTitle.SetImage(t => t.Image, null);
            panel1.SetImage(t => t.BackgroundImage, null);
        }
        #endregion

        #region events
        private void UnRegisterEvents()
        {
            this.Disposed -= UCCelllist_Disposed;
            this.FFblCellList.Click -= FFblCellList_Click;
        }

        /// <summary>
        /// Fields are cleared so the disposed control no longer holds the book, bookmarks or
        /// parent. The images are also released and the handlers unhooked.
        /// </summary>
        void UCCelllist_Disposed(object sender, EventArgs e)
        {

            _cps = null;
            dalmark = null;
            _BookId = null;
            _ls = null;
            _videplayconfig = null;
            _parentControl = null;
            DisposeImage();
            UnRegisterEvents();
        }

        #endregion

    }
}
