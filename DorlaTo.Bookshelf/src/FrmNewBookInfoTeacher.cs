/*
 * A small tool-window menu for one book. InitiaData stores the book and shows its name, and each
 * button raises EventDoBook with its action code and this form. The form neither closes itself nor
 * acts on the book, so the handler decides what happens and may close the form it is given.
 * StartPosition is Manual, so the caller must set Location before showing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Model.CommidityModel;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 单击书本时弹出的操作框：阅读、更新、删除。选中的操作以代码发出EventDoBook：0删除，1更新，2阅读
    /// </summary>
    public class FrmNewBookInfoTeacher : Form
    {
        private readonly Label _lblName = new Label { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
        private readonly FlowLayoutPanel _pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8) };

        /// <summary>
        /// 选了一个操作：操作代码和这个弹出框
        /// </summary>
        public event Action<int, Form> EventDoBook;

        public FrmNewBookInfoTeacher()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(260, 90);
            BackColor = Color.White;
            // The Fill panel is added before the Top label, so the label is docked first and the
            // buttons get the space below it.
            Controls.Add(_pnlButtons);
            Controls.Add(_lblName);
            // The flow panel lays buttons out in the order they are added, so 阅读 comes first and
            // 删除 last.
            AddButton("阅读", 2);
            AddButton("更新", 1);
            AddButton("删除", 0);
        }

        /// <summary>
        /// 书架是大图标（缩略图）方式
        /// </summary>
        public bool ThumbModel { get; set; }

        public BookModel Book { get; private set; }

        public void InitiaData(BookModel book)
        {
            Book = book;
            _lblName.Text = book.commidity.com_name;
            Text = book.commidity.com_name;
        }

        private void AddButton(string text, int action)
        {
            var button = new Button { Text = text, Width = 72, Tag = action };
            // Each button captures its own action code. Nothing is raised when no handler is
            // attached.
            button.Click += (s, e) =>
            {
                if (EventDoBook != null)
                {
                    EventDoBook(action, this);
                }
            };
            _pnlButtons.Controls.Add(button);
        }
    }
}
