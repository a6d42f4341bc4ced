/*
 * Creates the shop factory and registers it, along with builders for its two hosts, with the
 * service locator's object builder, then builds the shop view on the constructing thread.
 */
using System.Threading;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.ICore;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Shop
{
    public class LibLoader
    {
        private ShopFactory _factory;

        public LibLoader()
        {
            CreateFactory();
            //依赖注入
            var depend = MyApp.ServiceLocator.GetInstance<IObjectBuilder>();
            // The builders are lambdas that call the factory, and its Create methods return cached
            // instances, so repeated requests for each key get the same host.
            depend.AddBuilder<IObjectFactory>(() => _factory, "ShopFactory");
            depend.AddBuilder<IHost>(() => _factory.CreateShopHost(), "moduleShop");
            depend.AddBuilder<IHost>(() => _factory.CreateShopBookDetailHost(), "moduleShopBookDetail");
            //初始化（在界面线程：Mono下在其他线程同时建窗体会使绘图库崩溃）
            _factory.CreateShopView();
        }

        private void CreateFactory()
        {
            if (_factory == null)
            {
                _factory = new ShopFactory();
            }
        }
    }
}
