/*
 * A user control for the class room view, with a teacher navigation panel on the left. On the
 * right it shows a web browser, or a centered placeholder when there is no joined class. The
 * navigator and browser are wired both ways: the browser's script object is the navigator, and the
 * navigator holds the browser before loading its data. Resizing keeps the navigator at least as
 * tall as its scrollable panel and recenters the placeholder.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common.Global;
using DorlaTo.Platform.Core.App;
using DorlaTo.Common.Res;

namespace DorlaTo.PersonalCenter
{
    public partial class UCClassRoom : UserControl
    {
        private WebBrowserExt WebBrowser1;

        public IUCNavigateClass ucNavigate = null;
        private UcShowNoJionClass ucNojionClass {get;set;}

        public UCClassRoom()
        {
            InitializeComponent();

            WebBrowser1 = new WebBrowserExt();
            WebBrowser1.Location = new System.Drawing.Point( 4, 4 );
            WebBrowser1.Dock = DockStyle.Fill;
            WebBrowser1.BackColor = Color.White;

            ucNojionClass = new UcShowNoJionClass();
            ucNavigate = new UCNavigateTeacher();
            ucNavigate.UCClassRoom = this;

            pnlNavgate.AutoScroll = true;

            Control _ucNavigate = ucNavigate as Control;
   
            _ucNavigate.Location = new Point( 0, 0 );
            _ucNavigate.Size = new Size( pnlNavgate.Width, pnlNavgate.Height );

            pnlNavgate.Controls.Add( _ucNavigate );
            // Script in the browser page calls into the navigator through this object.
            this.WebBrowser1.ObjectForScripting = ucNavigate;

            WebBrowser1.Initial();

            ucNojionClass.Visible = false;
            ucNojionClass.Location = new Point( (pnlContent.Width - ucNojionClass.Width) / 2, (pnlContent.Height - ucNojionClass.Height) / 2 );

            pnlContent.BackgroundImage = ImageResource.classspace_classbg;

            pnlContent.Controls.Add(ucNojionClass);
            pnlContent.Controls.Add( WebBrowser1 );

            this.ucNavigate.WebBrowser1 = WebBrowser1;
            this.ucNavigate.InitialData();

            // A pageType of 1 or 2 selects the navigator's starting page; any other value leaves
            // its default.
            switch( GlobalVariant.pageType )
            {
                case 1:
                    ((UCNavigateTeacher)this.ucNavigate).SetPage( 1 );
                    break;
                case 2:
                    ((UCNavigateTeacher)this.ucNavigate).SetPage( 2 );
                    break;
            }
        }

        internal void SetParams( object param )
        {
            if( ucNavigate != null )
            {
                ucNavigate.SetParams( param );
            }
        }

        public void ShowNoJionClass()
        {   
            // Every control in the content panel is hidden first, so only the placeholder shows;
            // HideNoJionClass makes only the browser visible again.
            foreach( object obj in this.pnlContent.Controls )
            {
                (obj as Control).Visible = false;
            }

            this.ucNojionClass.BringToFront();
            this.ucNojionClass.Visible = true;

            this.WebBrowser1.Visible = false;

        }
        public void HideNoJionClass()
        {

            this.ucNojionClass.SendToBack();
            this.ucNojionClass.Visible = false;

            this.WebBrowser1.Visible = true;

        }
        private void UCClassRoom_SizeChanged( object sender, EventArgs e )
        {
            // Layout scaling in InitializeComponent can raise this before the controls exist.
            if( ucNavigate == null )
                return;
            Control _ucNavigate = ucNavigate as Control;
           
            // The navigator's height is the larger of the panel height and MixHightShow, so taller
            // content scrolls: with a 498 pixel panel and MixHightShow 600 it becomes 600 and
            // AutoScroll shows a scroll bar.
            if( ucNavigate.MixHightShow < pnlNavgate.Height )
            {
                _ucNavigate.Height = pnlNavgate.Height;
            }
            else
            {
                _ucNavigate.Height = ucNavigate.MixHightShow;
            }
            
            // Centres the placeholder; for example, a 300 by 200 one in a 617 by 498 panel sits at
            // (158, 149).
            ucNojionClass.Location = new Point( (pnlContent.Width - ucNojionClass.Width) / 2, (pnlContent.Height - ucNojionClass.Height) / 2);


        }
    }
}
