/*
 * A WinForms user control that shows a header with an icon and title above a scrolling flow panel
 * holding one card per chapter passed to the constructor. The constructor reads the book's content
 * type to choose between two card builders. Each builder first loads the user's bookmarks for the
 * book through GetMark, then shows the mark icon on the card whose name matches the first
 * bookmark's label. Clicks on the header or the card area move focus to the parent's txt control.
 * The Disposed handler drops references, clears the title image and unhooks its own handlers.
 */
#pragma warning disable 1591
using DorlaTo.Common.Extension;

namespace DorlaTo.Bookshelf.MicroClassroomTeacher
{
    public class UCCelllist : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Added to the 20 px base left margin of every card, in both card kinds.
        /// </summary>
        private int _padding = 0;
        private System.Collections.Generic.List<DorlaTo.Common.Catelog.Charpter> _cps;
        private DorlaTo.Model.CommidityModel.CurrentCommidity _BookId;
        private DorlaTo.Bookshelf.BDWX.UCPanertMain _parentControl;
        DorlaTo.Read.Dao.DalBookMark dalmark;
        /// <summary>
        /// Bookmarks from the latest GetMark call. The builders read only its Count and index 0.
        /// </summary>
        System.Collections.Generic.List<DorlaTo.Model.Database.book_mark> _ls;
        private VideoPlayConfig _videplayconfig;

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// cps and usec must not be null, because the cards are built inside this constructor from
        /// cps and read usec's _TitleTip.
        /// </summary>
        public UCCelllist(int padding, System.Collections.Generic.List<DorlaTo.Common.Catelog.Charpter> cps, DorlaTo.Model.CommidityModel.CurrentCommidity bookid, string nametitle, VideoPlayConfig videplayconfig, DorlaTo.Bookshelf.BDWX.UCPanertMain usec)
        {
            _padding = padding;
            this._parentControl = usec;
            // Must run before the title label, header panel and image are touched. _parentControl
            // is set earlier because building the cards reads its _TitleTip.
            InitializeComponent();
            InitialImage();
            _cps = cps;
            _BookId = bookid;
            lblTitle.Text = nametitle;
            _videplayconfig = videplayconfig;
            // Must exist before either builder runs, because both call GetMark, which queries
            // through it.
            dalmark = new DorlaTo.Read.Dao.DalBookMark();
            // Only an empty string hides the header. A null title leaves it shown.
            if (nametitle == "")
            {
                panel1.Visible = false;
            }
            // Content type 198 gets the smaller 161x155 cards, and every other type gets 235x245.
            // The cast throws if ExcResourceModel is not a BookModel.
            if ((((DorlaTo.Model.CommidityModel.BookModel)_BookId.ExcResourceModel).commidity.content_type == 198L))
            {
                InitanlControlBDWX();
            }
            else
            {
                InitanlControl();
            }
            // Lets disposal clear the fields. UnRegisterEvents removes this hookup again.
            this.Disposed += UCCelllist_Disposed;
        }



        private void InitanlControl()
        {
            // Fills _ls before the loop reads its Count.
            GetMark();
            foreach (DorlaTo.Common.Catelog.Charpter cp in _cps)
            {
                UCCell UCcell = new UCCell(cp, this._BookId, this._videplayconfig, _parentControl._TitleTip);
                UCcell.Size = new System.Drawing.Size(235, 245);
                // The left margin grows with the caller's padding, so padding 10 gives a 30 px
                // gap.
                UCcell.Margin = new System.Windows.Forms.Padding(20 + (_padding), 15, 0, 5);
                if (_ls.Count > 0)
                {
                    // Only the first returned mark is checked. Its label needs at least three
                    // '&'-separated fields, and the third is matched to the chapter name, so
                    // "a&b&Unit 2" marks the card named "Unit 2".
                    var strarray = _ls[0].label.Split('&');
                    // A label with fewer than two '&' characters makes strarray[2] throw
                    // IndexOutOfRangeException.
                    if (cp.name == strarray[2])
                    {
                        UCcell.pboxMark.Visible = true;
                    }

                }
                FFblCellList.Controls.Add(UCcell);
            }
        }
        /// <summary>
        /// 博大文学
        /// </summary>
        private void InitanlControlBDWX()
        {
            // Follows the same steps as InitanlControl but builds UCCellBDWX cards at 161x155,
            // with the same margin and the same first-mark rule.
            GetMark();
            foreach (DorlaTo.Common.Catelog.Charpter cp in _cps)
            {
                DorlaTo.Bookshelf.BDWX.UCCellBDWX UCBDWX = new BDWX.UCCellBDWX(cp, this._BookId, this._videplayconfig, _parentControl._TitleTip);
                UCBDWX.Size = new System.Drawing.Size(161, 155);
                UCBDWX.Margin = new System.Windows.Forms.Padding(20 + (_padding), 15, 0, 5);
                if (_ls.Count > 0)
                {
                    var strarray = _ls[0].label.Split('&');
                    if (cp.name == strarray[2])
                    {
                        UCBDWX.pboxMark.Visible = true;
                    }

                }
                FFblCellList.Controls.Add(UCBDWX);
            }
        }

        private void GetMark()
        {
            // Needs GlobalVariant's User to be set. The list is refilled on each call.
            _ls = dalmark.QueryMarks(DorlaTo.Common.Global.GlobalVariant.Instance.User.id, (((DorlaTo.Model.CommidityModel.BookModel)_BookId.ExcResourceModel).commidity.id), 1, 999);

        }
        /// <summary>
        /// The header panel's Click is wired to this handler too.
        /// </summary>
        private void FFblCellList_Click(object sender, System.EventArgs e)
        {
            // Moves keyboard focus to the parent's txt control, away from this control.
            _parentControl.txt.Focus();
        }

        private void InitialImage()
        {
            pboxTitle.SetImage(t => t.Image, DorlaTo.Common.Res.ImageResource.bookshelf_MicroCTeacher_title);
        }
        private void DisposeImage()
        {
            // Passing null clears the image that InitialImage set.
            pboxTitle.SetImage(t => t.Image, null);
        }
        private void UnRegisterEvents()
        {
            // Removes the Disposed hookup made in the constructor and the card area's Click hookup
            // made in InitializeComponent.
            this.Disposed -= UCCelllist_Disposed;
            this.FFblCellList.Click -= FFblCellList_Click;
        }
        /// <summary>
        /// Drops references to the parent, data and mark lookup so this control holds none of them
        /// after disposal, and clears the title image.
        /// </summary>
        private void UCCelllist_Disposed(object sender, System.EventArgs e)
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
        #region 组件设计器生成的代码

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this branch runs only if a
            // container is set elsewhere.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, whether or not a container was disposed above.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pboxTitle = new System.Windows.Forms.PictureBox();
            this.FFblCellList = new DorlaTo.Shop.Control.FixedBackgroundFlowLayoutPanel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxTitle)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(66)))), ((int)(((byte)(66)))));
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Controls.Add(this.pboxTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(886, 60);
            this.panel1.TabIndex = 0;
            this.panel1.Click += new System.EventHandler(this.FFblCellList_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 28F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.lblTitle.Location = new System.Drawing.Point(73, 12);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(275, 36);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "第一单元 大叔的认识";
            // 
            // pboxTitle
            // 
            this.pboxTitle.BackColor = System.Drawing.Color.Transparent;
            this.pboxTitle.Location = new System.Drawing.Point(36, 13);
            this.pboxTitle.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pboxTitle.Name = "pboxTitle";
            this.pboxTitle.Size = new System.Drawing.Size(32, 32);
            this.pboxTitle.TabIndex = 0;
            this.pboxTitle.TabStop = false;
            // 
            // FFblCellList
            // 
            this.FFblCellList.AutoScroll = true;
            this.FFblCellList.AutoScrollMinSize = new System.Drawing.Size(100, 120);
            this.FFblCellList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(233)))), ((int)(((byte)(233)))));
            this.FFblCellList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FFblCellList.DrawLineImage = null;
            this.FFblCellList.Location = new System.Drawing.Point(0, 60);
            this.FFblCellList.LogonImage = null;
            this.FFblCellList.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.FFblCellList.Name = "FFblCellList";
            this.FFblCellList.Size = new System.Drawing.Size(886, 268);
            this.FFblCellList.TabIndex = 1;
            this.FFblCellList.Click += new System.EventHandler(this.FFblCellList_Click);
            // 
            // UCCelllist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FFblCellList);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "UCCelllist";
            this.Size = new System.Drawing.Size(886, 328);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxTitle)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Created in InitializeComponent. panel1 is the header, which the constructor hides for an
        /// empty title, and FFblCellList receives the cards.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pboxTitle;
        private System.Windows.Forms.Label lblTitle;
        private DorlaTo.Shop.Control.FixedBackgroundFlowLayoutPanel FFblCellList;
    }
}
