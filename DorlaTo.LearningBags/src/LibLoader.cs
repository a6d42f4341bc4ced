/*
 * Registers this library with the service locator's IObjectBuilder. The constructor creates the
 * factory first, then adds builders that return that factory and its shared host; both lambdas
 * read _factory when called, not when registered.
 */
using DorlaTo.LearningBags.View;
using DorlaTo.Common;
using DorlaTo.Common.ICore;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.ICore;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Global;

namespace DorlaTo.LearningBags
{
    public class LibLoader
    {
        private LearningBagsFactory _factory;
        public LibLoader()
        {
            CreateFactory();
            var builder = MyApp.ServiceLocator.GetInstance<IObjectBuilder>();
            builder.AddBuilder<IObjectFactory>(() => _factory, "LearningBagsFactory");
            builder.AddBuilder<IHost>(() => _factory.CreateHost(), "moduleXuexidai");
        }
        void CreateFactory()
        {

            if (_factory == null)
                _factory = new LearningBagsFactory();
        }
    }
}
