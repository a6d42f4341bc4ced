/*
 * Host module that supplies the learning-archive view, creating it when first requested and
 * reusing it until it is disposed.
 */
using System;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Read.View;

namespace DorlaTo.Read.Module
{
    /// <summary>
    /// 阅读记录
    /// </summary>
    public class ReaderArchive : HostBase
    {
        private FrmLearningArchives _archives;

        protected override FrmViewBase GetFormView()
        {
            if (_archives == null )
            {
                _archives = new FrmLearningArchives();
                  _archives.Disposed += _archives_Disposed;
            }
            return _archives;
        }

        /// <summary>
        /// Setting the field to null on dispose makes the next GetFormView call create a new form.
        /// </summary>
        void _archives_Disposed(object sender, System.EventArgs e)
        {
            if (_archives != null)
            {
                _archives = null;
            }
        }

        public override string Name
        {
            get
            {
                // The host uses this fixed identifier to tell this module apart from the others.
                return "modulearchive";
            }
        }
    }
}
