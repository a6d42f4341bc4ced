/*
 * Hands out one StartDapper per DapperDao, created lazily on first request and disposed on release
 * or when the DapperDao is disposed. All instances share one static lock object. Dispose takes
 * that lock and then calls ReleaseStartDapper, which takes it again. Monitor locks are re-entrant,
 * so the same thread can do this without a deadlock.
 */
using System;
using DorlaTo.ICore.Dao;

namespace DorlaTo.DataAccess.Dapper
{
    public class DapperDao : IDapperDao, IDisposable
    {
        private static object _objLocked = new object();

        public IStartDapper CreateStartDapper()
        {
            lock (_objLocked)
            {
                // The instance is created on first request only, and later calls get the same one
                // until it is released.
                if (_startDapper == null)
                {
                    _startDapper = new StartDapper();
                }
            }
            return _startDapper;
        }

        public void ReleaseStartDapper()
        {
            lock (_objLocked)
            {
                if (_startDapper != null)
                {
                    _startDapper.Dispose();
                }
                // The field is cleared, so the next CreateStartDapper call builds a fresh
                // instance.
                _startDapper = null;
            }
        }


        private StartDapper _startDapper;



        protected bool IsDisposed { get; set; }

        public void Dispose()
        {
            lock (_objLocked)
            {
                Dispose(true);
            }
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            try
            {
                if (!IsDisposed)
                {
                    if (isDisposing)
                    {
                        ReleaseStartDapper();
                    }

                }
            }
            finally
            {
                // Set in finally, so even if the release throws, later Dispose calls do nothing.
                IsDisposed = true;
            }
        }

    }
}
