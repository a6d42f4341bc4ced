using DorlaTo.Common.Global;
using DorlaTo.Model.Database;

namespace DorlaTo.Model.ResModel.Vo
{
    public partial class ResourceVo
    {

    }
}
