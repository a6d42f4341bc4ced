/*
 * Creates one BookPackFactory and registers it, plus import and export builders, with the
 * application's IObjectBuilder under fixed names.
 */
using DorlaTo.Common.ICore;
using DorlaTo.ICore.IBookPack;
using DorlaTo.BookPack.Service;
using DorlaTo.Platform.Core.App;

namespace DorlaTo.BookPack
{
    public class LibLoader
    {
        private BookPackFactory _factory = null;

        public LibLoader()
        {

            CreateFactory();

            IObjectBuilder oBulider = MyApp.ServiceLocator.GetInstance<IObjectBuilder>();
            oBulider.AddBuilder<IObjectFactory>(() => { return _factory; },"BookPackFactory");
            // The lambdas call into the cached factory on each resolution, so callers get the
            // factory's current shared service rather than a new object every time.
            oBulider.AddBuilder<IBookImport>(() => { return _factory.CreateBookImport(); }, "BookImport");
            oBulider.AddBuilder<IBookExport>(() => { return _factory.CreateBookExport(); }, "BookExport");
        }

        private void CreateFactory()
        {
            if (_factory == null)
            {
                _factory = new BookPackFactory();
            }

        }

    }
}
