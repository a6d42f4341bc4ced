/*
 * A borderless popup listing media types from the dictionary. The owner sets its position and the
 * current type is preselected. A click on an item raises MediaTypeChanged with that type and then
 * closes the popup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DorlaTo.Model.Database;
using DorlaTo.Read.Argment;

namespace DorlaTo.Read.ToolBar.View
{
    /// <summary>
    /// 媒体类型下拉列表：点选一项后引发MediaTypeChanged并关闭
    /// </summary>
    public class FrmMediaTypeList : Form
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "dic_name" };

        public event EventHandler<MediatypeChangedArgs> MediaTypeChanged;

        public FrmMediaTypeList(List<sys_dic> dics, sys_dic current)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            // Twenty pixels per item plus 4, with at least one row and at most 300: 5 items give
            // 104, while 20 items would give 404 and are capped at 300.
            Height = Math.Min(300, Math.Max(1, dics.Count) * 20 + 4);
            Controls.Add(_list);
            _list.DataSource = dics;
            if (current != null)
            {
                // When current is not in the list, FindIndex returns -1, which leaves no item
                // selected.
                _list.SelectedIndex = dics.FindIndex(d => d.id == current.id);
            }
            _list.Click += List_Click;
        }

        private void List_Click(object sender, EventArgs e)
        {
            sys_dic dic = _list.SelectedItem as sys_dic;
            if (dic == null)
            {
                return;
            }
            if (MediaTypeChanged != null)
            {
                MediaTypeChanged(this, new MediatypeChangedArgs(dic));
            }
            Close();
        }
    }
}
