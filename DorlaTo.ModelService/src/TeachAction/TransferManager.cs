using System.Collections.Generic;

using RestSharp;
using DorlaTo.Common;
using DorlaTo.Define;
using DorlaTo.Model;
using DorlaTo.Model.Database;

using ControlVector = System.Collections.Generic.List<object>;

namespace DorlaTo.ModelService.TeachAction
{
    /// <summary>
    /// Delegate with no return value whose second argument is an untyped object, so handlers must
    /// cast it themselves.
    /// </summary>
    public delegate void TransferInvoke(object sender, object e);
}
