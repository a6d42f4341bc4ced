/*
 * Keeps at most one network-resource window alive, creating it on demand and creating it again
 * after it has been disposed. Closing the window calls the handler passed to the latest ShowForm,
 * and disposing it clears the field so the next call builds a fresh form. The title and type
 * properties read from the current form and return an empty string when none exists.
 */
using System;
using System.Windows.Forms;
using DorlaTo.Resource.NetResource;

namespace DorlaTo.Read.Module
{
    /// <summary>
    /// 网络资源管理器
    /// </summary>
    public class NetResourceManager : ICore.IReader.INetResource
    {
        private FrmNetRes _frmres;
        private EventHandler _handler;
        private string _restype;

        public void ShowForm(EventHandler handler = null)
        {
            // The handler is replaced on every call, so calling ShowForm without a handler removes
            // any earlier close callback.
            _handler = handler;
            if (_frmres == null || _frmres.IsDisposed)
            {
                _frmres = new FrmNetRes();
                // Both events are wired only when a new form is created, so a reused form is not
                // subscribed twice.
                _frmres.FormClosed += _frmres_FormClosed;
                _frmres.Disposed += _frmres_Disposed;
            }
            _frmres.Show();
            _frmres.BringToFront();
        }

        void _frmres_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_handler != null)
            {
                _handler(this, EventArgs.Empty);
            }
        }

        public void HideForm()
        {
            if (_frmres != null && !_frmres.IsDisposed)
                _frmres.Close();
        }

        void _frmres_Disposed(object sender, EventArgs e)
        {
            // Clearing the reference here is what makes ShowForm and the properties treat the
            // window as gone.
            _frmres = null;
        }

        public string Text
        {
            get { return _frmres.Text; }
        }

        public string ResTitle
        {
            get
            {
                if (_frmres == null)
                    return "";
                return _frmres.DragNetResourceTitle;
            }
        }

        public string ResType
        {
            get {
                if (_frmres == null)
                    return "";
                // The getter copies the form's current value into the field before returning it.
                _restype = _frmres.DragNetResourceType;
                return _restype;
            }
            set
            {
                // The value is always kept in the field, but it reaches the form only if one
                // exists at that moment.
                _restype = value;
                if (_frmres != null)
                    _frmres.DragNetResourceType = value;
            }
        }

    }
}
