/*
 * Wraps a DorlaToDetailInList panel in a fixed-size modal dialog with a button row below it. The
 * caller fills it through InitiaData and reads the choice from ShowDialog.
 */
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Model.CommidityModel;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 书籍信息对话框：书名、学科、年级、出版社等；"阅读"返回OK，"关闭"返回Cancel
    /// </summary>
    public class FrmBookInfo : Form
    {
        private readonly DorlaToDetailInList _detail = new DorlaToDetailInList { Dock = DockStyle.Top };

        public FrmBookInfo()
        {
            Text = "书籍信息";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // The client area is the detail panel plus 44 pixels for the button row. Both buttons
            // sit 8 pixels below the panel, placed 180 and 90 pixels in from the right edge.
            ClientSize = new Size(_detail.Width, _detail.Height + 44);
            var read = new Button { Text = "阅读", DialogResult = DialogResult.OK, Location = new Point(ClientSize.Width - 180, _detail.Height + 8) };
            var close = new Button { Text = "关闭", DialogResult = DialogResult.Cancel, Location = new Point(ClientSize.Width - 90, _detail.Height + 8) };
            Controls.Add(_detail);
            Controls.Add(read);
            Controls.Add(close);
            // Enter triggers 阅读, which returns OK, and Esc triggers 关闭, which returns Cancel.
            AcceptButton = read;
            CancelButton = close;
        }

        public void InitiaData(BookModel book)
        {
            _detail.InitiaData(book);
            // book.commidity must be set, and the window title becomes the book name.
            Text = book.commidity.com_name;
        }
    }
}
