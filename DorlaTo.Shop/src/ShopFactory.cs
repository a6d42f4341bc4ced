/*
 * Caches one shop host, one book detail host and one shop view, creating each on first request and
 * clearing the reference on removal. The two host slots hold separate ShopModule instances. A view
 * clears its own slot when it is disposed, so the next GetShopView builds a new one. Dispose only
 * drops the three references and does not dispose the cached objects.
 */
using System;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Platform.ICore;
using DorlaTo.Shop.Module;
using DorlaTo.Shop.View;
using DorlaTo.Common.ICore;

namespace DorlaTo.Shop
{
    public class ShopFactory : IObjectFactory, IDisposable
    {
        #region 模块
        private IHost _shopHost;

        public IHost CreateShopHost()
        {
            if (_shopHost == null)
            {
                _shopHost = new ShopModule();
            }
            return _shopHost;
        }

        public void RemoveShopHost()
        {
            _shopHost = null;
        }
        #endregion

        #region 小模块
        private IHost _shopBookDetailHost;

        public IHost CreateShopBookDetailHost()
        {
            if (_shopBookDetailHost == null)
            {
                // This is a second ShopModule, separate from the one in _shopHost, so the two
                // registered hosts never share an instance.
                _shopBookDetailHost = new ShopModule();
            }
            return _shopBookDetailHost;
        }

        public void RemoveShopBookDetailHost()
        {
            _shopBookDetailHost = null;

        }
        #endregion

        #region view
        private FrmViewBase _shopView;

        public void CreateShopView()
        {
            // Any existing view is replaced without a check; LibLoader calls this once at startup,
            // and GetShopView calls it only when the slot is empty.
            _shopView = new FrmTeachShopView();
            _shopView.Disposed += _toolView_Disposed;
        }
        void _toolView_Disposed(object sender, EventArgs e)
        {
            RemoveShopView();
        }
        public FrmViewBase GetShopView()
        {
            if (_shopView == null)
            {
                CreateShopView();
            }
            return _shopView;
        }

        public void RemoveShopView()
        {
            _shopView = null;
        }
        #endregion

        #region 释放
        public void Dispose()
        {
            RemoveShopBookDetailHost();
            RemoveShopHost();
            RemoveShopView();
        }
        #endregion
    }
}
