/*
 * Defines a Panel that carries a selection flag together with its column and row index, so table
 * code can tell which cell a panel stands for.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DorlaTo.CommonCon.TableEx
{
    /// <summary>
    /// 描述：继承Panel的自定义控件，用于表格中一个单元格值的编辑
    /// </summary>
    public class UcTabEx : Panel
    {
        private bool IsSelected;

        public bool IsSelect
        {
            get { return IsSelected; }
            // Setting the flag only stores it: the panel is not repainted and no event is raised
            // here.
            set
            {
                this.IsSelected = value;
            }
        }

        private int _ColIndex;
        public int ColIndex
        {
            get { return _ColIndex; }
            set { _ColIndex = value; }
        }

        private int _RowIndex;
        public int RowIndex
        {
            get { return _RowIndex; }
            set { _RowIndex = value; }
        }

        private System.ComponentModel.IContainer components = null;

        public UcTabEx()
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
        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
