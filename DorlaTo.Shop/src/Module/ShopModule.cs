/*
 * Hosts the shop module by resolving a ShopFactory from the service locator once at construction,
 * then giving the base class that factory's shop view whenever it requests the form.
 */
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.MVVM;
using DorlaTo.Shop.Service;

namespace DorlaTo.Shop.Module
{
    public class ShopModule:HostBase
    {
        ShopFactory _factory = null;
        
        /// <summary>
        /// 构造函数 
        /// </summary>
        public ShopModule()
        {
            _factory = MyApp.ServiceLocator.GetInstance<ShopFactory>("ShopFactory");
        }


        protected override FrmViewBase GetFormView()
        {
            return this._factory.GetShopView();
        }

        /// <summary>
        /// 模块名
        /// </summary>
        public override string Name
        {
            get
            {
                // Fixed identifier, the same for every instance.
                return "moduleShop";
            }
        }
    }
}
