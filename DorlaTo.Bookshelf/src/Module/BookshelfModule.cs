/*
 * Registers the bookshelf as a host module. Initialize builds the view and publishes a
 * BookshelfUIManager under IBookshelfUI in the UI layer, and Dispose withdraws that same instance.
 * The form is created lazily and dropped when it is disposed, so GetFormView returns a fresh form
 * once the old one is gone.
 */
using System;

using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.Core;
using DorlaTo.Platform.Core.Service;
using DorlaTo.Bookshelf.View;
using DorlaTo.ICore.UI;

namespace DorlaTo.Bookshelf.Module
{
    /// <summary>
    /// 书架模块
    /// </summary>
    public class BookshelfModule : HostBase
    {
        FrmBookshelfView instance;
        BookshelfUIManager _BookshelfUIManager;

        public override void Initialize()
        {
            CreateFormView();

            //向外暴露自己的接口
            _BookshelfUIManager = new BookshelfUIManager();

            MyApp.Facade.UILayer().RegisterUIInerface<IBookshelfUI>(_BookshelfUIManager);
        }

        private void CreateFormView()
        {
            if (instance == null)
            {
                instance = new FrmBookshelfView();
                instance.Disposed += instance_Disposed;
            }

        }

        protected override FrmViewBase GetFormView()
        {
            CreateFormView();
            return instance;
        }

        void instance_Disposed(object sender, EventArgs e)
        {
            instance = null;
        }

        public override void Dispose()
        {
            MyApp.Facade.UILayer().UnRegisterUIInerface<IBookshelfUI>(_BookshelfUIManager);
            base.Dispose();
        }

        public override string Name
        {
            // BackSelf in UCSXMoveContent passes this key to PerformClick to select this module.
            get { return "moduleShelf"; }
        }
    }
}
