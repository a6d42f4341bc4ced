/*
 * A preview window for a found network resource. The caller sets Resource, shows the form and
 * calls DownloadResFile, which starts a ResourceHelper download. The completion and fault events
 * may arrive off the UI thread and after the form has closed, so both are marshalled with
 * BeginInvoke and ignored once the form is disposed. On completion the file is shown by format:
 * images in a zoomed picture box, txt as read-only text, and anything else as a link that opens it
 * with the associated program.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorlaTo.Model.ResModel;
using DorlaTo.ModelService.ResAction;
using DorlaTo.ModelService.ServiceEventArgs;

namespace DorlaTo.Read.ToolBar.View
{
    /// <summary>
    /// 网络资源预览：下载资源文件，图片和文本直接显示，其他文件给出打开链接
    /// </summary>
    public class FrmPreView : Form
    {
        /// <summary>
        /// Lower-case extensions; the resource type is lower-cased before comparing.
        /// </summary>
        private static readonly string[] Pictures = { "jpg", "jpeg", "png", "bmp", "gif" };
        private readonly Label _state = new Label { Dock = DockStyle.Top, Height = 24, Text = "正在下载..." };
        private readonly string _readerbz;
        private ResourceHelper _helper;

        public FrmPreView(string readerbz)
        {
            _readerbz = readerbz;
            ClientSize = new Size(640, 480);
            Controls.Add(_state);
        }

        public ResourceDownloadInfo Resource { get; set; }

        /// <summary>
        /// 开始下载；资源中心的本组、公共、其他分别按公共库、公共库、其他厂商库下载
        /// </summary>
        public void DownloadResFile()
        {
            // A copy is sent so that Resource keeps its search type. Group and public searches
            // download from the public library, other searches from the other-vendor library, and
            // any other type is passed on unchanged.
            ResourceDownloadInfo info = new ResourceDownloadInfo { vo = Resource.vo, type = Resource.type };
            switch (Resource.type)
            {
                case ResourceSearchType.GROUP:
                case ResourceSearchType.PUBLIC:
                    info.type = ResourceSearchType.PublicRes;
                    break;
                case ResourceSearchType.OTHER:
                    info.type = ResourceSearchType.OtherRes;
                    break;
            }
            _helper = new ResourceHelper();
            _helper.DownloadCompleted += Helper_DownloadCompleted;
            _helper.DownloadFault += (s, e) => ShowState("下载失败");
            _helper.DownloadResource(this, info, 0, 0);
        }

        private void ShowState(string text)
        {
            // Skipped after close, since BeginInvoke on a disposed form throws.
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(ShowState), text);
                return;
            }
            _state.Text = text;
        }

        private void Helper_DownloadCompleted(object sender, DownloadCompletedArg e)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<DownloadCompletedArg>(Helper_DownloadCompleted), sender, e);
                return;
            }
            string file = e.param.filename;
            string format = e.param.vo.resType.ToLowerInvariant();
            Control view;
            if (Pictures.Contains(format))
            {
                // The bytes are read into memory first so the image does not keep the downloaded
                // file open.
                view = new PictureBox { Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(file))), SizeMode = PictureBoxSizeMode.Zoom };
            }
            else if (format == "txt")
            {
                view = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = File.ReadAllText(file) };
            }
            else
            {
                var link = new LinkLabel { Text = "打开 " + Path.GetFileName(file), TextAlign = ContentAlignment.MiddleCenter };
                link.LinkClicked += (s, a) => Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
                view = link;
            }
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
            view.BringToFront();
            _state.Text = "已下载：" + Resource.vo.title;
        }
    }
}
