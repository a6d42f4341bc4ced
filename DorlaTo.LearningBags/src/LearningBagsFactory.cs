/*
 * Hands out one shared LearningBagsModule host, creating it on the first CreateHost call and
 * reusing it until RemoveHost disposes and clears it; Dispose removes the host only when one
 * exists.
 */
using System;
using DorlaTo.Common.ICore;
using DorlaTo.Platform.ICore;

namespace DorlaTo.LearningBags
{
    public class LearningBagsFactory : IObjectFactory, IDisposable
    {
        private IHost _LearningBagsHost;

        public IHost CreateHost()
        {
            if (_LearningBagsHost == null)
            {
                _LearningBagsHost = new Module.LearningBagsModule();
            }
            return _LearningBagsHost;
        }

        public void RemoveHost()
        {
            _LearningBagsHost.Dispose();
            _LearningBagsHost = null;
        }

        public void Dispose()
        {
            if (_LearningBagsHost != null)
                RemoveHost();
        }
    }
}
