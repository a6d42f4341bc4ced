/*
 * Hands out a single BusFacade per factory, creating it on first request and reusing it until
 * RemoveBusFacade disposes it and clears the field, so the next request builds a fresh one.
 * Disposing the factory removes the facade and then tears down the static instances of
 * CommidityQueue, CommityService and CommidityCrud, in that order.
 */
using DorlaTo.Common.ICore;
using DorlaTo.ICore.Bus;
using System;
using DorlaTo.ModelService.CommidityQueueImp;
using DorlaTo.ModelService.Service;

namespace DorlaTo.ModelService
{
    /// <summary>
    /// 总线门面模式实现的工厂类
    /// 代理：获取总线接口
    /// </summary>
    public class BusFactory : IObjectFactory, IDisposable
    {
        /// <summary>
        /// 总线业务接口的句柄
        /// </summary>
        IBusFacade _busFacade = null;

        #region Instance
        
        /// <summary>
        /// 只放回一个bus对象实例(因为采用总线门面模式，此类都是维护一个对象)
        /// </summary>
        /// <returns></returns>
        public IBusFacade CreateBusFacade()
        {
            if (this._busFacade == null)
                _busFacade = new BusFacade();
            
            return _busFacade;
        }

        /// <summary>
        /// 卸载总线门面模式接口实现
        /// </summary>
        public void RemoveBusFacade()
        {
            if (this._busFacade != null)
                ((IDisposable)_busFacade).Dispose();

            // Cleared even when already null, so calling this twice does nothing more the second
            // time.
            this._busFacade = null;
        }


        #endregion

        void IDisposable.Dispose()
        {
            RemoveBusFacade();
            CommidityQueue.DisposeInstance();
            CommityService.DiposeInstance();
            CommidityCrud.DisposeInstance();
        }
    }
}
