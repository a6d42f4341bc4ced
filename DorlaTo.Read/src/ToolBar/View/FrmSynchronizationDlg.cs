/*
 * Lets the user tick chapters of a book and, on sync, uploads every local resource whose chapter
 * id matches a ticked chapter. It uses the user's private or public upload setting through
 * ReaderService. The upload blocks until all files are done, and then the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.Common.Catelog;
using DorlaTo.DataAccess;
using DorlaTo.Model.Database;
using DorlaTo.Read.Service;

namespace DorlaTo.Read.ToolBar.View
{
    /// <summary>
    /// 同步：把选中章节上的本地资源按用户的上传设置传到资源平台
    /// </summary>
    public class FrmSynchronizationDlg : Form
    {
        private readonly CheckedListBox _chapters = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = "NodeName" };
        private readonly commidity_book _book;
        private readonly string _readerbz;

        public FrmSynchronizationDlg(List<Charpter> chapters, commidity_book book, string readerbz)
        {
            _book = book;
            _readerbz = readerbz;
            Text = "同步资源";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 360);
            foreach (Charpter chapter in chapters ?? new List<Charpter>())
            {
                _chapters.Items.Add(chapter);
            }
            var sync = new Button { Text = "同步", Dock = DockStyle.Bottom };
            sync.Click += Sync_Click;
            Controls.Add(_chapters);
            Controls.Add(sync);
        }

        private void Sync_Click(object sender, EventArgs e)
        {
            // Chapters are matched by pid against each resource's chapter_id. With nothing ticked
            // the set is empty, an empty list is uploaded and the summary shows 0 and 0.
            HashSet<string> ids = new HashSet<string>(_chapters.CheckedItems.Cast<Charpter>().Select(c => c.pid));
            List<resource> resources = DaoFactory.CreateResourceDao(RepositoryType.Sqlite).GetResourceByPackageid(_book.id)
                .Where(r => ids.Contains(r.chapter_id)).ToList();
            ReaderService.Instance.UploadResource(_readerbz, ReaderService.Instance.ConvertToVo(resources));
            DialogResult = DialogResult.OK;
        }
    }
}
