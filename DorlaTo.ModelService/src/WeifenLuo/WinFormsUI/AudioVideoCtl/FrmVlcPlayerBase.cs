/*
 * A small fixed-size window that shows a media file's path and hands the file to whatever program
 * the system associates with it. InitialData must be called before the form is shown, because Play
 * runs on Shown and again on each click of the button. Problems are written into the title label
 * instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.AudioVideoCtl
{
    /// <summary>
    /// 媒体播放窗口：显示文件名，打开时交给系统中与扩展名关联的播放器播放，可再次播放
    /// </summary>
    public class FrmVlcPlayerBase : Form
    {
        private readonly Label _title = new Label();
        private readonly Button _play = new Button();

        public FrmVlcPlayerBase()
        {
            ClientSize = new Size(420, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            _title.SetBounds(12, 12, 396, 48);
            _title.TextAlign = ContentAlignment.MiddleLeft;
            _play.Text = "播放";
            _play.SetBounds(320, 76, 88, 30);
            _play.Click += (s, e) => Play();
            Controls.Add(_title);
            Controls.Add(_play);
            Shown += (s, e) => Play();
        }

        /// <summary>
        /// 要播放的文件
        /// </summary>
        public string MediaFile { get; private set; }

        /// <summary>
        /// 标题（默认显示文件名）
        /// </summary>
        public Label lblTitle
        {
            get { return _title; }
        }

        public void InitialData(string fileName)
        {
            MediaFile = fileName;
            // The caption holds only the file name without its extension, while the label shows
            // the full path.
            Text = Path.GetFileNameWithoutExtension(fileName);
            _title.Text = fileName;
        }

        private void Play()
        {
            // 网上的视频（http、https地址）直接交给播放器，本地文件要先存在
            Uri uri;
            // Only absolute http and https addresses skip the existence check; a null or relative
            // path goes to File.Exists, which returns false for null.
            bool web = Uri.TryCreate(MediaFile, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
            if (!web && !File.Exists(MediaFile))
            {
                _title.Text = "文件不存在：" + MediaFile;
                return;
            }
            try
            {
                // Process.Start opens the path or URL with its associated program; errors such as
                // a missing association land in the catch.
                Process.Start(MediaFile);
            }
            catch (Exception ex)
            {
                _title.Text = "启动本地播放器出错：" + ex.Message;
            }
        }
    }
}
