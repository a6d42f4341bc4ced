using System.Windows.Forms;

namespace DorlaTo.CommonCon.TextArea
{
    /// <summary>
    /// 元素类型默认的上下文窗口（没有自己上下文窗口的元素共用）
    /// </summary>
    public class UcTextAreaContextWindow : TeachContextWindow
    {
        private System.ComponentModel.IContainer components = null;

        public UcTextAreaContextWindow()
        {
            InitializeComponent();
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
