/*
 * A search bar whose subject and grade lists are filled from the books passed to InitialData. Each
 * list is headed by a catch-all item, which is selected again after every refill. The key box
 * shows a placeholder that is cleared on focus and put back on leaving when only blanks remain, so
 * anyone reading tbxSearchKey must treat that text as no key. The constructor fills both lists
 * from an empty book list, so they always hold the catch-all item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.Model.CommidityModel;

namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 书籍搜索条：关键字、学科、年级、排序和搜索按钮。
    /// 学科、年级的第一项"学科"、"年级"和关键字的提示文字"请输入关键字"表示不限
    /// </summary>
    public class UCSearch : UserControl
    {
        public TextBox tbxSearchKey;
        public ComboBox cbxSubject;
        public ComboBox cbxGrade_level;
        public ComboBox cbxSort;
        public PictureBox pbxSearch;

        public UCSearch()
        {
            tbxSearchKey = new TextBox { Text = "请输入关键字", Location = new System.Drawing.Point(0, 4), Width = 180 };
            cbxSubject = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(190, 4), Width = 110 };
            cbxGrade_level = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(310, 4), Width = 110 };
            cbxSort = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(430, 4), Width = 110 };
            pbxSearch = new PictureBox { Location = new System.Drawing.Point(550, 4), Size = new System.Drawing.Size(60, 22), Cursor = Cursors.Hand, BorderStyle = BorderStyle.FixedSingle };
            // The sort list has items but no initial selection, so its SelectedIndex stays -1
            // until the user picks one.
            cbxSort.Items.AddRange(new object[] { "下载时间", "名称", "大小" });
            tbxSearchKey.Enter += (s, e) => { if (tbxSearchKey.Text == "请输入关键字") tbxSearchKey.Text = ""; };
            // Blank means empty after Trim, so a key of only spaces also brings back the
            // placeholder.
            tbxSearchKey.Leave += (s, e) => { if (tbxSearchKey.Text.Trim() == "") tbxSearchKey.Text = "请输入关键字"; };
            Controls.AddRange(new Control[] { tbxSearchKey, cbxSubject, cbxGrade_level, cbxSort, pbxSearch });
            Size = new System.Drawing.Size(620, 30);
            InitialData(new List<BookModel>());
        }

        /// <summary>
        /// 学科、年级下拉框列出这些书中出现过的值（按首次出现的顺序），并选中"不限"
        /// </summary>
        public void InitialData(List<BookModel> bookList)
        {
            Fill(cbxSubject, "学科", bookList.Select(b => b.commidity.subject));
            Fill(cbxGrade_level, "年级", bookList.Select(b => b.commidity.grade_level));
        }

        private static void Fill(ComboBox box, string all, IEnumerable<string> values)
        {
            box.Items.Clear();
            box.Items.Add(all);
            // Null and empty values are skipped and duplicates dropped, keeping the order of first
            // appearance. For example, subjects 数学, "", 语文, 数学 give the items 学科, 数学, 语文.
            foreach (string value in values.Where(v => !string.IsNullOrEmpty(v)).Distinct())
            {
                box.Items.Add(value);
            }
            // Clearing resets the selection to -1, so selecting index 0 raises
            // SelectedIndexChanged on every refill, even when the values have not changed.
            box.SelectedIndex = 0;
        }
    }
}
