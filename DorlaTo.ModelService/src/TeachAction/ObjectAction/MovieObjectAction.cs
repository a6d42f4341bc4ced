/*
 * Object action for movies with one extra helper. DecryptMovie resolves the crypto service
 * registered as "crypto" through the Unity container and returns the decrypted bytes of the named
 * file.
 */
using System;
using DorlaTo.Model.TeachModel;
using TeachModels = DorlaTo.Model.TeachModel.Object;
using DorlaTo.Common;
using DorlaTo.Common.ICore;
using DorlaTo.Common.Crypto;
using DorlaTo.Platform.Core.App;
using Microsoft.Practices.Unity;

namespace DorlaTo.ModelService.TeachAction.ObjectAction
{
  public  class MovieObjectAction:ObjectBaseAction
    {
      public MovieObjectAction()
            : base()
        {
        }

       public byte[] DecryptMovie(string filename)
        {
            return MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<ICryptoService>("crypto").Decrypt(filename, new SignInfo3());
        }
    }
}
