/*
 * Base user control for context windows. Show records the target teach control and forwards a Show
 * action to the shared TeachControlDelegate.ContextActionInvoke hook, and Hide clears the record
 * and forwards Hide. Disposing the window drops the stored reference through DisposedReference.
 * Subclasses override the virtual members, and the base versions keep the stored control and the
 * hook in step.
 */
using System;
using System.Windows.Forms;
using DorlaTo.ICore.ITeach;

namespace DorlaTo.CommonCon
{
    public class TeachContextWindow : UserControl, ITeachContextWindow
    {
        public TeachContextWindow()
        {
            // Hooking Disposed means that Close, which disposes the window, also clears the stored
            // control through DisposedReference.
            this.Disposed += new EventHandler(TeachContextWindow_Disposed);
        }

        void TeachContextWindow_Disposed(object sender, EventArgs e)
        {
            DisposedReference();
        }

        private ITeachControl _currentTeachControl;



        public virtual void SelectedContextItem(System.Windows.Forms.Control control)
        {

        }

        public virtual void Show(ITeachControl control)
        {
            _currentTeachControl = control;
            if (TeachControlDelegate.ContextActionInvoke != null)
            {
                TeachControlDelegate.ContextActionInvoke(control, this, WindowActionType.Show);
            }
        }

        public virtual void Hide(ITeachControl control)
        {
            _currentTeachControl = null;
            if (TeachControlDelegate.ContextActionInvoke != null)
            {
                TeachControlDelegate.ContextActionInvoke(control, this, WindowActionType.Hide);
            }
        }

        public void Close()
        {
            this.Dispose();
        }

        public T CurrentTeachControl<T>()
        {
            if (_currentTeachControl == null)
            {
                return default(T);
            }
            // The cast goes through object, so asking for a type the stored control does not
            // implement throws InvalidCastException; with no control stored it returns default(T).
            return (T)(Object)_currentTeachControl;
        }

        public Control View
        {
            get { return this; }
        }

        public virtual System.Drawing.Size WindowSize
        {
            get { return View.Size; }
        }

        public string[] EnableButtonNames;
        public string[] GetButtonEnable()
        {
            return EnableButtonNames;
        }

        protected virtual void DisposedReference()
        {
            this._currentTeachControl = null;
        }
    }
}
