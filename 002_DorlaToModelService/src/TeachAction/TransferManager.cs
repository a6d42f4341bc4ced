using System.Collections.Generic;

using RestSharp;
using DorlaTo.Common;
using DorlaTo.Define;
using DorlaTo.MiddleDataA;
using DorlaTo.Model;
using DorlaTo.Model.Database;
using DorlaTo.Platform.JsonHttpClient;

using ControlVector = System.Collections.Generic.List<object>;
using ControlList = System.Collections.Generic.List<DorlaTo.Model.Database.WindowsControlVo>;
using DorlaTo.ModelService.BookAction;

namespace DorlaTo.ModelService.TeachAction
{
    /// <summary>
    /// Callback for transfer operations; the second argument is untyped object, so handlers must
    /// cast it themselves.
    /// </summary>
    public delegate void TransferInvoke(object sender, object e);
}
