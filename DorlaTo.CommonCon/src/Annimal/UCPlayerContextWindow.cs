/*
 * Provides an empty context window built on TeachContextWindow; it adds only a designer container
 * and font-based auto-scaling, and SimulationControlType fetches it from its cache.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DorlaTo.ICore.ITeach;

namespace DorlaTo.CommonCon.Annimal
{
    public class UCPlayerContextWindow : TeachContextWindow
    {
        private System.ComponentModel.IContainer components = null;

        public UCPlayerContextWindow()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The container is created in InitializeComponent and is released only on an explicit
            // dispose, before the base class cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();

            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion
    }
}
