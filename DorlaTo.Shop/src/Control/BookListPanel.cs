/*
 * Hosts a list of items in an inner scrolling flow panel that fills the control apart from a
 * one-pixel border. Callers append controls with AddItem and empty the list with Clear. The
 * constructor hooks size, scroll and wheel handlers and Dispose unhooks them, so in between the
 * panel is resized on each size change and repainted on each scroll.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DorlaTo.Shop.Control
{
    public partial class BookListPanel : UserControl
    {
        public BookListPanel()
        {
            InitializeComponent();
            Registor();
            
        }
        public void Clear()
        {
            // The collection is copied first because disposing a child removes it from
            // panel.Controls, which would change the collection during enumeration; only BookItem
            // children are disposed, and the rest are just removed below.
            foreach (System.Windows.Forms.Control ctrl in new System.Collections.ArrayList(panel.Controls))
            {
                if (ctrl is BookItem)
                {
                    ctrl.Dispose();
                }
            }
            panel.Controls.Clear();
        }
        private void Registor()
        {
            this.SizeChanged += new EventHandler(BookListPanel_SizeChanged);
            panel.Scroll+=new ScrollEventHandler(panel_Scroll);
            panel.MouseWheel += new MouseEventHandler(panel_MouseWheel);
        }
        private void UnRegistor()
        {
            this.SizeChanged -= new EventHandler(BookListPanel_SizeChanged);
            panel.Scroll-=new ScrollEventHandler(panel_Scroll);
            panel.MouseWheel -= new MouseEventHandler(panel_MouseWheel);
        }
        private List<System.Windows.Forms.Control> _controls = new List<System.Windows.Forms.Control>();
        public void AddItem(System.Windows.Forms.Control control)
        {
            this.panel.Controls.Add(control);

        }
        void BookListPanel_SizeChanged(object sender, EventArgs e)
        {
            this.panel.Location = new System.Drawing.Point(1, 1);
            // Keeps the one-pixel inset on every side: a 671 by 475 control gives a 669 by 473
            // panel at (1,1), the same as the designer layout.
            this.panel.Size = new System.Drawing.Size(this.Size.Width - 2, this.Size.Height - 2);
           
            this.Refresh();
        }
        void panel_MouseWheel(object sender, MouseEventArgs e)
        {
            panel.Refresh();
        }

        void panel_Scroll(object sender, ScrollEventArgs e)
        {
            panel.Refresh();
        }
        protected override void Dispose(bool disposing)
        {
            UnRegistor();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
