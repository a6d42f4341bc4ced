/*
 * Shows a modal progress dialog that creates resources on a BackgroundWorker. One constructor
 * prepares a batch insert of dropped files and the other prepares a single hot-zone resource. Each
 * constructor records a CopyType and attaches either OnFileDrop or OnAddHotZone as the worker's
 * DoWork handler. When the form is Shown, the worker starts with the file list or with the
 * hot-zone data. During a batch, ResourceAction calls Progress, which reports a percentage and the
 * shared CopyResourceInfo back to the UI thread; the close button raises a flag that is checked
 * between files, and completion sets the dialog result and disposes the form.
 */
using System;
using DorlaTo.Model.ResModel;
using DorlaTo.ModelService.Service;
using DorlaTo.Common.FileHelper;
using DorlaTo.Model.ResModel.Vo;
using DorlaTo.Model.CommidityModel;
using System.Runtime.InteropServices;
using DorlaTo.ModelService.ServiceEventArgs;
using System.Collections.Generic;
using System.ComponentModel;

namespace DorlaTo.ModelService.ResAction
{
    public class FileCopyProcessView : DorlaTo.Common.Controls.FrmBaseBigMsgDlg
    {
        // 创建资源信息链表
        public List<ResourceBase> ResourceBases { get; set; }

        private string[] filelist;

        /// <summary>
        /// Set by the close button on the UI thread and read by AddResources on the worker thread
        /// before each file, so a file whose copy has already started finishes before the loop
        /// stops.
        /// </summary>
        private bool exit = false;

        /// <summary>
        /// Shared between the worker and ProgressChanged: it is sent as the UserState of every
        /// report and carries the current file name and the stop flag.
        /// </summary>
        private CopyResourceInfo copyResourceInfo;

        /// <summary>
        /// Decides which argument FileCopyProcessView_Shown passes to the worker; set by
        /// InitInsertResource or InitAddHotZone.
        /// </summary>
        private CopyType type;

        /// <summary>
        /// Holds the hot-zone inputs from the second constructor until the worker receives them as
        /// its argument.
        /// </summary>
        private CopyHotZone copyHotzone;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Label filenameLab;

        private System.Windows.Forms.ProgressBar progressbar;

        private System.Windows.Forms.Button closeBtn;

        private DorlaTo.Common.Controls.BorderPanel borderPanel1;

        [DllImport("kernel32.dll ", EntryPoint = "Sleep")]
        private static extern void Sleep(int dwMilliseconds);

        /// <summary>
        /// 创建资源参数
        /// </summary>
        public ResourceParam ResourceParamValue { get; set; }

        /// <summary>
        /// 资源创建事件
        /// </summary>
        public event EventHandler<ResourceEventArgs> AfterCreateResourceHandler;

        /// <summary>
        /// Each instance gets a single DoWork handler, chosen by which constructor ran.
        /// </summary>
        private System.ComponentModel.BackgroundWorker fileDropWorker = new System.ComponentModel.BackgroundWorker();

        /// <summary>
        /// 文件复制界面
        /// </summary>
        /// <param name="fileNames">需要复制的文件集合</param>
        /// <param name="resourceParam">创建资源参数</param>
        public FileCopyProcessView(string[] fileNames, ResourceParam resourceParam)
        {
            // Kept until FileCopyProcessView_Shown, which passes the array to the worker only
            // after the form is displayed.
            filelist = fileNames;//需要复制的文件集合

            ResourceParamValue = resourceParam;
            
            InitializeComponent();

            InitInsertResource();
        }

        /// <summary>
        /// 热区剪切
        /// </summary>
        /// <param name="file">文件名</param>
        /// <param name="vo"></param>
        /// <param name="type"></param>
        /// <param name="guid"></param>
        /// <param name="readername"></param>
        /// <param name="bookModel"></param>
        public FileCopyProcessView(string file,ResourceVo vo, string type, string guid, string readername, BookModel bookModel)
        {
            InitializeComponent();

            // This fresh ResourceParam carries only the book model; OnAddHotZone fills in the
            // position, size and page from the vo before creating the resource.
            ResourceParamValue = new ResourceParam();
            ResourceParamValue.BookModel = bookModel;
            // 热区类型
            InitAddHotZone();

            copyHotzone.vo = vo;
            copyHotzone.filename = file;
            // Here type is the string parameter, which hides the CopyType field of the same name;
            // it becomes the HotzoneType passed with the creation event.
            copyHotzone.type = type;
            copyHotzone.guid = guid;
        }


        /// <summary>
        /// 热区资源添加信息初始化
        /// </summary>
        public void InitAddHotZone()
        {
            type = CopyType.HOTZONE;

            fileDropWorker.WorkerReportsProgress = true;
            fileDropWorker.WorkerSupportsCancellation = true;

            // OnAddHotZone creates one resource and never calls ReportProgress, so the bar does
            // not move before completion closes the dialog.
            fileDropWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(OnAddHotZone);
            fileDropWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(fileDropWorker_ProgressChanged);
            fileDropWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(fileDropWorker_RunWorkerCompleted);
        }
        /// <summary>
        /// 插入对象资源初始化
        /// </summary>
        private void InitInsertResource()
        {
            type = CopyType.INSERT;

            fileDropWorker.WorkerReportsProgress = true;
            fileDropWorker.WorkerSupportsCancellation = true;

            // OnFileDrop reports through the Progress callback, which AddResources hands to
            // ResourceAction.
            fileDropWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(OnFileDrop);
            fileDropWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(fileDropWorker_ProgressChanged);
            fileDropWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(fileDropWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// 文件拖入任务线程结束完成动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fileDropWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after DoWork returns, whether the work finished or stopped,
            // and ends with OK unless the work threw, in which case it ends with Abort.
            this.DialogResult = (e.Error == null) ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Abort;
            this.Dispose();
        }
        /// <summary>
        /// 文件拖入结果显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fileDropWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The cast holds because Progress is the only place that reports, and it always passes
            // copyResourceInfo.
            CopyResourceInfo copyInfo = (CopyResourceInfo)e.UserState;

            // Once the stop flag is set, the dialog closes with OK instead of updating the bar.
            if (copyInfo.bStop)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Dispose();
                return;
            }

            this.filenameLab.Text = copyInfo.filename;
            // Progress computes a value from 0 to 100 as long as the copied bytes do not exceed
            // the total.
            this.progressbar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// 拷贝进度
        /// </summary>
        /// <param name="filename">当前需要完成的文件</param>
        /// <param name="process">已完成的步数</param>
        private void CurrentProcess(string filename, int process)
        {
            this.filenameLab.Text = filename;
            this.progressbar.Value = process;
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            // Only raises the flag; AddResources reads it before starting each file.
            exit = true;
        }

        /// <summary>
        /// 添加热区资源执行动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddHotZone(Object sender, DoWorkEventArgs e)
        {
            // The argument is the copyHotzone that FileCopyProcessView_Shown passed to
            // RunWorkerAsync.
            CopyHotZone hotzone = (CopyHotZone)e.Argument;

            ResourceAction resAction= new ResourceAction();
            // Adds the form's subscribers as they are at this moment; handlers attached to
            // AfterCreateResourceHandler after this line do not reach this ResourceAction.
            resAction.AfterAddResourceHandler += AfterCreateResourceHandler;
            resAction.HotzoneType = hotzone.type;
            resAction.HotzoneGuid = hotzone.guid;

            // CreateResourceVo turns an IsHotzone value of 1 into vo.isHotzone = true.
            this.ResourceParamValue.IsHotzone = 1;//设置为act类型的热区
            this.ResourceParamValue.X = hotzone.vo.x;
            this.ResourceParamValue.Y = hotzone.vo.y;
            this.ResourceParamValue.Width = hotzone.vo.width;
            this.ResourceParamValue.Height = hotzone.vo.height;
            this.ResourceParamValue.PageIndex = hotzone.vo.indexId;
            // Progress is not set on this ResourceAction, so CreateResourceVo copies the file
            // without progress callbacks; it also saves the record and raises the event with
            // HotzoneType and HotzoneGuid.
            resAction.CreateResourceVo(hotzone.filename, this.ResourceParamValue);    // 计算该热区对应的资源数据

            CommityService.Instance.Altered = true;
        }

        /// <summary>
        /// 执行文件拖放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnFileDrop(Object sender, DoWorkEventArgs e)
        {
            // The argument is the filelist array given to RunWorkerAsync; the as cast yields null
            // for any other kind of object.
            Array _filelist = e.Argument as Array;

            AddResources(_filelist);
        }

        /// <summary>
        /// 执行资源添加
        /// </summary>
        /// <param name="fileList"></param>
        public void AddResources(Array fileList)
        {
            // A new info object and a new list on each run, so results from an earlier run are not
            // mixed in.
            this.copyResourceInfo = new CopyResourceInfo();
            ResourceBases = new List<ResourceBase>();

            ResourceAction resAction= new ResourceAction();

            resAction.Progress = Progress;
            resAction.AfterAddResourceHandler += AfterCreateResourceHandler;

            FileHelper.GetFilesSize((string[])fileList);

            long byteCopied = 0;
            // Files are handled one at a time in array order; each CreateResourceModel call copies
            // the file, saves its record and raises the event before the next file begins.
            for (int i = 0; i < fileList.Length; i++)
            {
                string srcFile = fileList.GetValue(i) as string;//当前进度文件路径

                this.copyResourceInfo.filename = System.IO.Path.GetFileName(srcFile);
                // Cleared before the exit check so each file starts unstopped; Progress returns
                // this value to the copy routine.
                this.copyResourceInfo.bStop = false;

                if (exit)
                {
                    // Stops between files; resources already created for earlier files stay in
                    // ResourceBases and in storage.
                    this.copyResourceInfo.bStop = true;
                    return;
                }
                
                // Needs ResourceParamValue and its BookModel to be non-null, because
                // CreateResourceModel reads BookModel.SignString.
                var resBase = resAction.CreateResourceModel(srcFile, ResourceParamValue);//  存储上传资源数据

                ResourceBases.Add(resBase);
                byteCopied += new System.IO.FileInfo(srcFile).Length;

                CommityService.Instance.Altered = true;
            }
        }

        /// <summary>
        /// 资源添加进度条
        /// </summary>
        /// <param name="byteCopied"></param>
        /// <param name="byteAvaliable"></param>
        /// <returns></returns>
        private bool Progress(long byteCopied, long byteAvaliable)
        {
            // Example: 51200 of 204800 bytes gives 0.25 * 100 = 25; a total of zero or less gives
            // 0, so no division takes place.
            int process = (int)(((byteAvaliable > 0) ? ((float)byteCopied / (float)byteAvaliable) : 0) * 100);

            this.fileDropWorker.ReportProgress(process, this.copyResourceInfo);

            // Returns the stop flag that AddResources sets between files.
            return this.copyResourceInfo.bStop;
        }

        private void FileCopyProcessView_Shown(object sender, EventArgs e)
        {
            // Starting the work here rather than in the constructor means the dialog is already
            // visible when the first progress report updates its controls.
            if ( type == CopyType.INSERT )
            {
                fileDropWorker.RunWorkerAsync(this.filelist);
            }

            if ( type == CopyType.HOTZONE )
            {
                fileDropWorker.RunWorkerAsync(this.copyHotzone);
            }
            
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
            this.label1 = new System.Windows.Forms.Label();
            this.filenameLab = new System.Windows.Forms.Label();
            this.progressbar = new System.Windows.Forms.ProgressBar();
            this.closeBtn = new System.Windows.Forms.Button();
            this.borderPanel1 = new DorlaTo.Common.Controls.BorderPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pbxClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pspliter)).BeginInit();
            this.SuspendLayout();
            // 
            // pbxClose
            // 
            this.pbxClose.Location = new System.Drawing.Point(311, 12);
            // 
            // pspliter
            // 
            this.pspliter.Location = new System.Drawing.Point(298, 0);
            this.pspliter.Size = new System.Drawing.Size(14, 0);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "正在复制文件";
            // 
            // filenameLab
            // 
            this.filenameLab.AutoSize = true;
            this.filenameLab.Location = new System.Drawing.Point(113, 66);
            this.filenameLab.Name = "filenameLab";
            this.filenameLab.Size = new System.Drawing.Size(0, 12);
            this.filenameLab.TabIndex = 1;
            // 
            // progressbar
            // 
            this.progressbar.Location = new System.Drawing.Point(26, 85);
            this.progressbar.Name = "progressbar";
            this.progressbar.Size = new System.Drawing.Size(300, 16);
            this.progressbar.TabIndex = 2;
            // 
            // closeBtn
            // 
            this.closeBtn.Location = new System.Drawing.Point(142, 143);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(75, 23);
            this.closeBtn.TabIndex = 3;
            this.closeBtn.Text = "关闭";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // borderPanel1
            // 
            this.borderPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.borderPanel1.BackColor = System.Drawing.Color.FromArgb(208, 234, 249);
            this.borderPanel1.BorderColor = System.Drawing.Color.Empty;
            this.borderPanel1.BorderWidth = 0;
            this.borderPanel1.Location = new System.Drawing.Point(2, 136);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(344, 1);
            this.borderPanel1.TabIndex = 8;
            this.borderPanel1.UseCustomDraw = true;
            // 
            // FileCopyProcessView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(347, 199);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.progressbar);
            this.Controls.Add(this.filenameLab);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.label1);
            this.Name = "FileCopyProcessView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "正在复制文件";
            this.Shown += new System.EventHandler(this.FileCopyProcessView_Shown);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.closeBtn, 0);
            this.Controls.SetChildIndex(this.filenameLab, 0);
            this.Controls.SetChildIndex(this.progressbar, 0);
            this.Controls.SetChildIndex(this.pbxClose, 0);
            this.Controls.SetChildIndex(this.pspliter, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pbxClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pspliter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
