/*
 * A modal dialog for one local resource: the user edits the title, picks private or public upload
 * and presses one of four buttons. Each button records its operation in Result and closes the
 * dialog with OK. Only the save button copies the trimmed title into the resource and raises Save.
 * The caller reads Result afterwards to open, upload or delete, and uses GetUploadConfig for the
 * upload kind.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Model.Database;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.Read.Argment;

namespace DorlaTo.Read.ToolBar.View
{
    /// <summary>
    /// 本地资源的信息框：改标题（保存），或选择打开、上传（私有或公共）、删除。
    /// 不选操作就关闭时Result为SAVE且不保存
    /// </summary>
    public class ResourceInfoDlg : Form
    {
        private readonly TextBox _title = new TextBox { Width = 260 };
        /// <summary>
        /// Private is checked at start.
        /// </summary>
        private readonly RadioButton _private = new RadioButton { Text = "私有", AutoSize = true, Checked = true };
        private readonly RadioButton _public = new RadioButton { Text = "公共", AutoSize = true };
        private readonly ResourceVo _resource;

        public event EventHandler<ResourceVoArgs> Save;

        public ResourceInfoDlg(ResourceVo resource, commidity commidity)
        {
            _resource = resource;
            // Default when the dialog closes without a button press; nothing is saved in that
            // case.
            Result = ResourceOprate.SAVE;
            Text = "资源信息";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 190);
            _title.Text = resource.title;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10) };
            panel.Controls.Add(_title);
            // indexId is zero-based, so it is shown one higher: index 0 appears as page 1.
            panel.Controls.Add(new Label { AutoSize = true, Text = string.Format("类型：{0}    页码：{1}", resource.resTypeName, resource.indexId + 1) });
            panel.Controls.Add(new Label { AutoSize = true, Text = "所属：" + (commidity == null ? "" : commidity.com_name) });
            var upload = new FlowLayoutPanel { AutoSize = true };
            upload.Controls.Add(new Label { AutoSize = true, Text = "上传为：" });
            upload.Controls.Add(_private);
            upload.Controls.Add(_public);
            panel.Controls.Add(upload);
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(Button("打开", ResourceOprate.OPEN));
            buttons.Controls.Add(Button("上传", ResourceOprate.UPLOAD));
            buttons.Controls.Add(Button("删除", ResourceOprate.DELETE));
            buttons.Controls.Add(Button("保存", ResourceOprate.SAVE));
            panel.Controls.Add(buttons);
            Controls.Add(panel);
        }

        /// <summary>
        /// 选的操作
        /// </summary>
        public ResourceOprate Result { get; private set; }

        public ResourceVo Resource
        {
            get { return _resource; }
        }

        public void SetUploadConfig(UploadType type)
        {
            // A value that is neither PRIVATE nor PUBLIC unchecks both, and GetUploadConfig then
            // reports PRIVATE.
            _private.Checked = type == UploadType.PRIVATE;
            _public.Checked = type == UploadType.PUBLIC;
        }

        public UploadType GetUploadConfig()
        {
            return _public.Checked ? UploadType.PUBLIC : UploadType.PRIVATE;
        }

        private Button Button(string text, ResourceOprate oprate)
        {
            // The caption also serves as the control name.
            var button = new Button { Text = text, Name = text, AutoSize = true };
            button.Click += (s, e) => Choose(oprate);
            return button;
        }

        private void Choose(ResourceOprate oprate)
        {
            Result = oprate;
            if (oprate == ResourceOprate.SAVE)
            {
                // The resource is changed in place, so the caller's object has the new title even
                // before any handler stores it.
                _resource.title = _title.Text.Trim();
                if (Save != null)
                {
                    Save(this, new ResourceVoArgs(_resource));
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
