using System;
using System.IO;
using System.Windows.Forms;
using AxShockwaveFlashObjects;

namespace DorlaTo.CommonCon.Annimal
{
    /// <summary>
    /// swf动画播放控件：Flash ActiveX 播放器铺满控件。
    /// 解密后的动画(LoadStream)先写到临时文件再装载，控件释放时删除该文件。
    /// </summary>
    public class UcSWFPlayer : TeachControl
    {
        private AxShockwaveFlash _flash;
        private string _tempFile;

        public UcSWFPlayer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 装载动画文件
        /// </summary>
        public void LoadFile(string fileName)
        {
            _flash.LoadMovie(0, fileName);
        }

        /// <summary>
        /// 装载内存中的动画
        /// </summary>
        public void LoadStream(byte[] data)
        {
            DeleteTempFile();
            _tempFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".swf");
            File.WriteAllBytes(_tempFile, data);
            LoadFile(_tempFile);
        }

        public void Play()
        {
            _flash.Play();
        }

        /// <summary>
        /// 暂停在当前帧
        /// </summary>
        public void Pause()
        {
            _flash.Stop();
        }

        /// <summary>
        /// 停止并回到第一帧
        /// </summary>
        public void Stop()
        {
            _flash.Stop();
            _flash.Rewind();
        }

        /// <summary>
        /// 前后移动step帧，不早于第一帧
        /// </summary>
        public void ScrollFrame(int step)
        {
            _flash.GotoFrame(Math.Max(0, _flash.CurrentFrame() + step));
        }

        protected override void DisposedReference()
        {
            DeleteTempFile();
            base.DisposedReference();
        }

        private void DeleteTempFile()
        {
            if (_tempFile == null)
            {
                return;
            }
            try
            {
                File.Delete(_tempFile);
            }
            catch (IOException)
            {
            }
            _tempFile = null;
        }

        private void InitializeComponent()
        {
            this._flash = new AxShockwaveFlash();
            ((System.ComponentModel.ISupportInitialize)(this._flash)).BeginInit();
            this.SuspendLayout();
            this._flash.Dock = DockStyle.Fill;
            this._flash.Name = "flash";
            this.Controls.Add(this._flash);
            ((System.ComponentModel.ISupportInitialize)(this._flash)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
