/*
 * A single shared WinForms window that shows packing progress, driven by the static ZipProgress
 * handlers. UI_Saving opens it with the target file name shortened to fit the label, and stores
 * that text in ZipProgress.zipFileName. The handlers then call UI_Saving_Started,
 * UI_Saving_BeforeWriteEntry for each entry to set the total bar and percentage,
 * UI_Saving_EntryBytesRead to set the current entry's bar, and UI_Saving_Completed to close the
 * window. Every update forces an immediate repaint with Invalidate and Update.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DorlaTo.BookPack.Service;
using DorlaTo.BookPack.Utility;

namespace DorlaTo.BookPack.UI
{
    /// <summary>
    /// 图书资源打包进度条界面
    /// </summary>
    public partial class BuildProgress : Form
    {
        /// <summary>
        /// 全局唯一的打包界面
        /// </summary>
        private static BuildProgress instance = null;

        /// <summary>
        /// 全局唯一的打包界面
        /// </summary>
        public static BuildProgress Instance
        {
            // Creates the shared window on first access, and again once the last one was closed
            // (a closed form is disposed). DisposeInstance only drops the reference.
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new BuildProgress();
                }
                return instance;
            }
        }

        /// <summary>
        /// 释放打包界面
        /// </summary>
        public static void DisposeInstance()
        {
            // Only drops the reference: an open window is neither closed nor disposed, and the
            // next Instance access creates a new one.
            instance = null;
        }

        /// <summary>
        /// 构造
        /// </summary>
        public BuildProgress()
        {
            InitializeComponent();
        }

        #region 在压缩时调用

        /// <summary>
        /// 压缩开始,进度条界面显示
        /// </summary>
        /// <param name="dstFileName"></param>
        public void UI_Saving(string dstFileName)
        {
            //刷新界面字面大小和位置都变化
            BuildProgress bProgress = BuildProgress.Instance; //打包导出界面
           
            //正在压缩目的文件的文件名及路径
            string sShowValue = DorlaTo.BookPack.Utility.ComUtility.StringFormat(this.labelDstFileName.CreateGraphics(), this.labelDstFileName.Font, dstFileName, this.labelDstFileName.Width, 10);
            // Keeps the first ten characters, an ellipsis, and as much of the end of the path as
            // fits the label width.
            this.labelDstFileName.Text = sShowValue;

            // Later ZipProgress events put this shortened text back into the label, so the label
            // keeps the same form for the whole run.
            ZipProgress.zipFileName = sShowValue;
            //单个文件进度值
            this.progressBarSingle.Value = 0;
            //总进度值
            this.progressBarTotal.Value = 0;

            this.Show();
            this.Invalidate(true);
            // Update paints the invalidated area right away rather than waiting for the message
            // loop.
            this.Update();
        }

        /// <summary>
        /// 压缩开始时，进度条界面显示
        /// </summary>
        /// <param name="dstFileName"></param>
        public void UI_Saving_Started(string dstFileName)
        {
            this.progressBarSingle.Value = 0;
            this.progressBarTotal.Value = 0;

            this.labelDstFileName.Text = dstFileName;
            this.Show();
        }

        /// <summary>
        /// 压缩完成时进度条界面关闭
        /// </summary>
        public void UI_Saving_Completed()
        {
          // Closing a form that was shown with Show disposes it, which makes Instance build a new
          // window the next time it is read.
          Instance.Close();
        }

        /// <summary>
        /// 压缩过程中一次处理前,对单个文件进度条和总体进度条进行赋值
        /// </summary>
        /// <param name="dstFileName"></param>
        /// <param name="entriesTotal"></param>
        /// <param name="entriesSaved"></param>
        public void UI_Saving_BeforeWriteEntry(string dstFileName, int entriesTotal, int entriesSaved)
        {
            this.progressBarTotal.Minimum = 0;
            this.progressBarTotal.Maximum = entriesTotal;
            // Value must stay within Minimum and Maximum, so the bounds are set first.
            this.progressBarTotal.Value = entriesSaved;

            this.labelDstFileName.Text = dstFileName;

            //总进度的百分比
            if(entriesTotal>0)
            {
                // Counts the entry about to be written as done, using integer division: with 4
                // entries, 0 saved gives 25% and 3 saved gives 100%. The check on entriesTotal
                // avoids dividing by zero.
                string pectTotalized = ((entriesSaved+1)*100/entriesTotal).ToString()+"%";
                this.labelTotleProgress.Text = pectTotalized;
            } 

            this.Invalidate(true);
            this.Update();
        }

        /// <summary>
        /// 压缩过程中一次处理时各项属性赋值，单个进度的赋值表现为单个文件转换进度的百分比
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="totalBytesToTransfer"></param>
        /// <param name="bytesTransferred"></param>
        public void UI_Saving_EntryBytesRead(string fileName, long totalBytesToTransfer, long bytesTransferred)
        { 
            string sFileName = Path.GetFileName(fileName);
            this.progressBarSingle.Minimum = 0;
            // Both counts are scaled to kilobytes so that byte totals beyond int range fit the
            // bar: 5,000,000 bytes give a Maximum of 4882, and a file under 1024 bytes gives a
            // Maximum of 0.
            this.progressBarSingle.Maximum = (int)(totalBytesToTransfer/1024);
            this.progressBarSingle.Value = (int)(bytesTransferred/1024);

            this.labelIsCompressing.Text = sFileName;

            this.Invalidate(true);
            this.Update();
        }

        #endregion

        #region 属性
        /// <summary>
        /// 取得单个文件进度条对象
        /// </summary>
        public ProgressBar ProgressBarSingle
        {
            get 
            {
                // The property getters expose the designer controls so other code can read or
                // change them directly.
                return this.progressBarSingle;
            }
        }

        /// <summary>
        /// 取得总体进度条对象
        /// </summary>
        public ProgressBar ProgressBarTotal
        {
            get
            {
                return this.progressBarTotal;
            }
        }

        /// <summary>
        /// 正在压缩目的文件的文件目录范围
        /// </summary>
        public Label LabelDstFileName
        {
            get
            {
                return this.labelDstFileName;
            }
        }

        /// <summary>
        /// 取得正在压缩文件的文件名
        /// </summary>
        public Label LabelIsCompressing
        {
            get
            {
                return this.labelIsCompressing;
            }
        }

        /// <summary>
        /// 取得压缩进度百分比
        /// </summary>
        public Label LabelTotleProgress
        {
            get
            {
                return this.labelTotleProgress;
            }
        }

        #endregion
    }
}
