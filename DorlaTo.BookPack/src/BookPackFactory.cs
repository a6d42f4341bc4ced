/*
 * Lazily creates and caches one import service and one export service, handing the same instance
 * to every caller until the matching Remove method disposes it and clears the field, after which
 * the next Create call builds a fresh one. Dispose tears down both services and then resets the
 * PubSVariant, Factory and BuildProgress singletons, so it ends the shared state of the whole
 * packing session.
 */
using System;
using DorlaTo.BookPack.Service;
using DorlaTo.Common.ICore;
using DorlaTo.ICore.IBookPack;

namespace DorlaTo.BookPack
{
    public class BookPackFactory : IObjectFactory, IDisposable
    {
        private IBookImport _bookImport;

        public IBookImport CreateBookImport()
        {
            if (_bookImport == null)
            {
                _bookImport = new DorlaTo.BookPack.Service.ImportService();
            }
            return _bookImport;
        }

        public void RemoveBookImport()
        {
            if (_bookImport != null)
            {
                _bookImport.Dispose();
            }
            // The field is cleared even when it was already null, so calling Remove twice, or
            // before Create, does nothing harmful.
            _bookImport = null;
        }

        private IBookExport _bookExport;

     
        /// <summary>
        /// 图书压缩创建类
        /// </summary>
        /// <returns></returns>
        public IBookExport CreateBookExport()
        {
            if (_bookExport == null)
            {
                _bookExport = new DorlaTo.BookPack.Service.ExportService();
            }
            return _bookExport;

        }

        public void RemoveDBTools()
        {
            if (_bookExport != null)
            {
                _bookExport.Dispose();
            }
            _bookExport = null;
        }




        #region IDisposable 成员

        public void Dispose()
        {
            RemoveBookImport();
            RemoveDBTools();
           
            Do.PubSVariant.DisposeInstance();
            Factory.Factory.DisposeInstance();
            DorlaTo.BookPack.UI.BuildProgress.DisposeInstance();
        }

        #endregion
    }
}
