/*
 * Shows one attached file with an icon, a text label and a progress bar, driven by transfer
 * progress events. InitialData must run first. It stores the task info, sizes the bar and fills it
 * at once if the transfer is already completed. Last, it attaches the handler to the transfer's
 * progress event. Events may come from any thread, so they are throttled and passed through Invoke
 * to UpdateControlProgress, which copies the byte counts into the bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Res;
using DorlaTo.ICore.ITransfer;
using DorlaTo.ModelService.TeachAction;

namespace DorlaTo.Homework
{
    public class UCShowFileProgras : UserControl
    {
        public ResourceFileTaskInf ResourceFileTaskInf;
        private TransferInvoke TransferProgressInvoke;
        /// <summary>
        /// Byte count at the last forwarded update. It starts at 0 and is the baseline for the 1%
        /// throttle in Transfer_TransferProgress.
        /// </summary>
        private long lastTransferred;

        private System.ComponentModel.IContainer components;
        private PictureBox pbxload;
        private Label lblMsg;
        private FileTransfersBar fileTransfersBar;
        private Label label1;
        public LinkLabel llblDelete;

        public string fileName = "";
        public string fileTitle = "";
        public string relativeUrl = "";
        public string size = "";

        public UCShowFileProgras()
        {
            InitializeComponent();
            
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!DesignMode)
            {
                InitialImage();

            }
        }


        private void InitialImage()
        {
            pbxload.SetImage(t => t.Image, ImageResource.homework_annex);
        }

        public void InitialData(ResourceFileTaskInf resinf)
        {
            ResourceFileTaskInf = resinf;
            fileTransfersBar.FileSize = resinf.FileTransferInf.RemoteFileSize;
            // The delegate is built before the handler is attached at the end of this method, so
            // the first progress event already finds it set.
            TransferProgressInvoke = new TransferInvoke(UpdateControlProgress);
            if (resinf.FileTransferInf.FileTransferState == FileTransferState.Completed)
            {
                fileTransfersBar.TotalTransfersSize = fileTransfersBar.FileSize;
            }
            resinf.FileTransferInf.Transfer.TransferProgress += Transfer_TransferProgress;
        }

        private void Transfer_TransferProgress(object sender, TransferProgressEventArgs e)
        {
            // Invoke needs a window handle, so events that arrive while no handle exists are
            // dropped.
            if (!IsHandleCreated)
            {
                return;
            }

            // An event is forwarded only when progress has grown by more than 1% of the total
            // since the last forwarded one. With a total of 10,000,000 bytes the step is 100,000,
            // so an event 100,001 bytes past the baseline goes through. Integer division makes the
            // step 0 for totals under 100, so then any increase goes through.
            if (e.BytesTransferred - lastTransferred > e.BytesTotalNeedTransferred / 100)
            {
                lastTransferred = e.BytesTransferred;
                Invoke(TransferProgressInvoke, sender, e);
            }
            else if (e.BytesTransferred == e.BytesTotalNeedTransferred)
            {
                // The final event is forwarded even when it is below the step, so the bar ends
                // full. It does not move the baseline.
                Invoke(TransferProgressInvoke, sender, e);
            }
        }

        public bool Compeleted
        {
            // This is also true in the initial state, where both sizes are 0. Setting false leaves
            // the bar unchanged.
            get { return fileTransfersBar.TotalTransfersSize == fileTransfersBar.FileSize; }
            set
            {
                if (value)
                {
                    fileTransfersBar.TotalTransfersSize = fileTransfersBar.FileSize;
                }
            }
        }

        public string ShowText
        {
            get { return lblMsg.Text; }
            set { lblMsg.Text = value; }
        }

        private void UpdateControlProgress(object sender, object data)
        {
            TransferProgressEventArgs args = data as TransferProgressEventArgs;
            // The total from the event replaces the RemoteFileSize that InitialData put on the
            // bar.
            fileTransfersBar.FileSize = args.BytesTotalNeedTransferred;
            fileTransfersBar.TotalTransfersSize = args.BytesTransferred;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pbxload = new PictureBox();
            this.lblMsg = new Label();
            this.llblDelete = new LinkLabel();
            this.label1 = new Label();
            this.fileTransfersBar = new FileTransfersBar();
            ((System.ComponentModel.ISupportInitialize)(this.pbxload)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxload
            // 
            this.pbxload.Location = new Point(22, 6);
            this.pbxload.Name = "pbxload";
            this.pbxload.Size = new Size(13, 13);
            this.pbxload.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbxload.TabIndex = 0;
            this.pbxload.TabStop = false;
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.ForeColor = Color.Black;
            this.lblMsg.Location = new Point(49, 6);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new Size(239, 12);
            this.lblMsg.TabIndex = 1;
            this.lblMsg.Text = "英语一年级第一棵阅读复习。doc（35.2mb）";
            // 
            // llblDelete
            // 
            this.llblDelete.AutoSize = true;
            this.llblDelete.LinkColor = Color.Black;
            this.llblDelete.Location = new Point(245, 26);
            this.llblDelete.Name = "llblDelete";
            this.llblDelete.Size = new Size(29, 12);
            this.llblDelete.TabIndex = 3;
            this.llblDelete.TabStop = true;
            this.llblDelete.Text = "删除";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(20, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(35, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "进度 ";
            // 
            // fileTransfersBar
            // 
            this.fileTransfersBar.FileSize = 0L;
            this.fileTransfersBar.Location = new Point(73, 26);
            this.fileTransfersBar.Name = "fileTransfersBar";
            this.fileTransfersBar.Size = new Size(147, 12);
            this.fileTransfersBar.TabIndex = 2;
            this.fileTransfersBar.Text = "fileTransfersBar1";
            this.fileTransfersBar.TotalTransfersSize = 0L;
            // 
            // UCShowFileProgras
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(254, 245, 204);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.llblDelete);
            this.Controls.Add(this.fileTransfersBar);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.pbxload);
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.ForeColor = Color.Black;
            this.Name = "UCShowFileProgras";
            this.Size = new Size(465, 54);
            ((System.ComponentModel.ISupportInitialize)(this.pbxload)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
