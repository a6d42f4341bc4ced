/*
 * Base user control for preview tool windows, built like TeachContextWindow. Show stores the
 * target control and forwards a Show action to the static TeachControlDelegate.WindowActionInvoke
 * hook, and Hide clears it and forwards Hide. Disposal drops both the stored control and the
 * instance WindowActionInvoke delegate. LocationOffset and WindowSize give placement data, with a
 * zero offset by default.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.ICore.ITeach;

namespace DorlaTo.CommonCon
{
    public class TeachPreviewToolWindow : UserControl, ITeachPreviewToolWindow
    {
        public TeachPreviewToolWindow()
        {
            InitializeComponent();
            this.Disposed += new EventHandler(TeachPreviewToolWindow_Disposed);
        }

        void TeachPreviewToolWindow_Disposed(object sender, EventArgs e)
        {
            DisposedReference();
        }

        private ITeachControl _currentTeachControl;

        public virtual void Show(ITeachControl control)
        {
            _currentTeachControl = control;
            if (TeachControlDelegate.WindowActionInvoke != null)
            {
                TeachControlDelegate.WindowActionInvoke(control, this, WindowActionType.Show);
            }
        }

        public virtual void Hide(ITeachControl control)
        {
            _currentTeachControl = null;
            if (TeachControlDelegate.WindowActionInvoke != null)
            {
                TeachControlDelegate.WindowActionInvoke(control, this, WindowActionType.Hide);
            }
        }
        public virtual Point LocationOffset(Size ctlSize)
        {
            return new Point(0, 0);
        }

        public void Close()
        {
            this.Dispose();
        }

        public T CurrentTeachControl<T>()
        {
            if (this._currentTeachControl == null)
            {
                return default(T);
            }
            // Casting through object throws InvalidCastException if the stored control does not
            // implement T; default(T) comes back when nothing is being shown.
            return (T)(Object)this._currentTeachControl;
        }

        public Control View
        {
            get { return this; }
        }

        /// <summary>
        /// This instance delegate is separate from the static
        /// TeachControlDelegate.WindowActionInvoke that Show and Hide call; in this class it is
        /// only cleared on dispose.
        /// </summary>
        public System.Action<ITeachControl, ITeachToolWindow, WindowActionType> WindowActionInvoke { get; set; }


        public virtual System.Drawing.Size WindowSize
        {
            get { return this.View.Size; }
        }

        public System.Drawing.Rectangle ShowBound { get; set; }
        protected virtual void DisposedReference()
        {
            this._currentTeachControl = null;
            this.WindowActionInvoke = null;
        }
        #region Control implemnt

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // The designer container exists from construction, so an explicit dispose releases it
            // before the base Dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #endregion
    }
}
