/*
 * Reader host module. Initialize creates a ReaderSvr and registers it as the IReaderUI with the
 * application facade, and Dispose unregisters it and disposes it, so Initialize must run first.
 * GetFormView creates one of two reader forms when none exists and sets B_ViewExist. When that
 * form is disposed, the module clears its state and creates a Flash player while holding a writer
 * lock.
 */
using System.Threading;
using DorlaTo.ModelService.Service;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.ModelService.FlashService;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Read.View;
using System;

namespace DorlaTo.Read.Module
{
    /// <summary>
    /// 阅读模块
    /// </summary>
    public class ReaderModule : HostBase
    {
        private FrmViewBase _reader;

        private readonly ReaderWriterLock _rwlock = new ReaderWriterLock();

        private ReaderSvr _readersvr;
        /// <summary>
        /// 创建UI实体，
        /// 将UI实体通过MyApp.Facade.RegisterUIInerface()注册到{主模块APP}
        /// </summary>
        public override void Initialize()
        {
            _readersvr = new ReaderSvr();

            MyApp.Facade.UILayer().RegisterUIInerface<ICore.UI.IReaderUI>(_readersvr);
        }

        protected override FrmViewBase GetFormView()
        {
            // Waits up to 10000 ms; ReaderWriterLock throws if the lock cannot be taken within
            // that time.
            _rwlock.AcquireReaderLock(10000);
            if (_reader == null)
            {
                // A true result chooses the multimedia reader form; false chooses FrmReadeView.
                if (CommityService.Instance.UseWhichReader())
                {
                    _reader = new FrmMuMediaReader();
                }
                else
                {
                    _reader = new FrmReadeView();
                }
                _reader.Disposed += _reader_Disposed;
                // Tells the base class that a reader view now exists; the dispose handler sets it
                // back to false.
                base.B_ViewExist = true;
            }
            _rwlock.ReleaseReaderLock();

            return _reader;
        }

        /// <summary>
        /// 主模块APP释放回调
        /// 注意：MyApp.Facade.UnRegisterUIInerface()取消注册UIService
        ///       IUIBase接口Dispose()释放此模块资源
        /// </summary>
        public override void Dispose()
        {
            MyApp.Facade.UILayer().UnRegisterUIInerface<ICore.UI.IReaderUI>(_readersvr);

            _readersvr.Dispose();
        }

        void _reader_Disposed(object sender, EventArgs e)
        {
            // Unsubscribing before clearing the field means this handler is not left attached to a
            // form that is no longer tracked.
            _reader.Disposed -= _reader_Disposed;
            _reader = null;
            base.B_ViewExist = false;
            // The writer lock waits only 1000 ms and keeps GetFormView callers, who take the
            // reader lock, out while the player is created.
            _rwlock.AcquireWriterLock(1000);
            new FlashLoader().CreatePlayer();
            _rwlock.ReleaseWriterLock();
        }

        /// <summary>
        /// 模块名称
        /// </summary>
        public override string Name
        {
            get { return "moduleReader"; }
        }
    }
}
