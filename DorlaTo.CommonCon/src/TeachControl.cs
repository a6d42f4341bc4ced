/*
 * Base user control for teach elements: it holds the owning control type and the data model,
 * offers empty virtual lifecycle hooks, and binds basic appearance properties to the model.
 * Disposing the control, which UnLoadControl does, clears both ControlType and Model through
 * DisposedReference.
 */
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common.Extension;
using DorlaTo.ICore.ITeach;
using DorlaTo.Model.TeachModel;

namespace DorlaTo.CommonCon
{
    public class TeachControl : UserControl, ITeachControl
    {
        #region implement ITeachControl members
        public TeachControl()
        {
            this.Disposed += new System.EventHandler(TeachControl_Disposed);
        }

        void TeachControl_Disposed(object sender, System.EventArgs e)
        {
            DisposedReference();
        }

        public virtual ITeachControlType ControlType
        {
            get;
            // Only code in this assembly can set the owner, as the control-type factories do when
            // they create a view.
            internal set;
        }

        public TeachObjectBase Model { get; set; }

        public Control View
        {
            get { return this; }
        }

        /// <summary>
        /// Property Window Position
        /// </summary>
        /// <param name="toolWinSize"></param>
        /// <returns></returns>
        public virtual Point OffsetToolWindowLocation(Size toolWinSize)
        {
            return new Point(0, 0);
        }

        /// <summary>
        /// initialize control
        /// </summary>
        /// <param name="paramters"></param>
        public virtual void Initialize(params object[] paramters)
        {
        }
        /// <summary>
        /// Load Control
        /// </summary>
        public virtual void LoadControl()
        {
        }/// <summary>
        /// Unload control
        /// </summary>
        public virtual void UnLoadControl()
        {
            this.Dispose();
        }
        public virtual void SaveData()
        {
        }

        /// <summary>
        /// Data Pinding
        /// </summary>
        public virtual void DataBinding()
        {
            // Each binding pairs a control property with the model property of the same name on
            // whatever Model holds when this runs.
            this.Bind(this.Model, c => c.Name, m => m.Name);//Name
            this.Bind(this.Model, c => c.BackColor, m => m.BackColor);
            this.Bind(this.Model, c => c.ForeColor, m => m.ForeColor);
        }
        /// <summary>
        /// Preview Rectangle
        /// </summary>
        public Rectangle ShowPreviewToolBound
        {
            get
            {
                // This calls GetPreviewToolBound, whose base version throws
                // NotImplementedException, so reading it needs a subclass override.
                return GetPreviewToolBound();
            }
        }
        public virtual Rectangle GetPreviewToolBound()
        {
            throw new System.NotImplementedException();
        }

        public ControlState ControlState
        {
            get;
            set;
        }

        public virtual void ChangingState(ControlState state)
        {
            // The base version only records the state; nothing is redrawn here.
            ControlState = state;
        }
        public virtual void RefreshControl()
        {
            // Invalidate schedules a repaint rather than drawing at once.
            this.Invalidate();
        }
        /// <summary>
        /// Print GDI
        /// </summary>
        /// <param name="g"></param>
        /// <param name="hdc"></param>
        public virtual void Print(Graphics g, System.IntPtr hdc)
        {

        }

        protected virtual void DisposedReference()
        {
            this.ControlType = null;
            this.Model = null;
        }
        #endregion
    }
}
