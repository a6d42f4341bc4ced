/*
 * A borderless popup with a drop-down that chooses where to search: public, third-party or shared
 * resources.
 */
using System.Windows.Forms;
using DorlaTo.Read.ResourceManager;

namespace DorlaTo.Read.ToolBar.View
{
    /// <summary>
    /// 搜索框下的弹出框：选择在哪类资源中搜索
    /// </summary>
    public class frmResSearch : Form
    {
        /// <summary>
        /// Same order as the combo entries, so the selected index maps straight to a scope; LOCAL
        /// has no entry.
        /// </summary>
        private static readonly ResourceViewType[] Scopes = { ResourceViewType.PUBLIC, ResourceViewType.OTHER, ResourceViewType.SHARE };
        private readonly ComboBox _scope = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };

        public frmResSearch()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            _scope.Items.AddRange(new object[] { "公共资源", "第三方资源", "共建共享资源" });
            _scope.SelectedIndex = 0;
            // Pointer movement over the combo is forwarded so the form's own MouseEnter and
            // MouseLeave handlers fire.
            _scope.MouseEnter += (s, e) => OnMouseEnter(e);
            _scope.MouseLeave += (s, e) => OnMouseLeave(e);
            Controls.Add(_scope);
        }

        /// <summary>
        /// 搜索范围，默认公共资源
        /// </summary>
        public ResourceViewType ViewType
        {
            get { return Scopes[_scope.SelectedIndex]; }
            set { _scope.SelectedIndex = System.Array.IndexOf(Scopes, value); }
        }
    }
}
