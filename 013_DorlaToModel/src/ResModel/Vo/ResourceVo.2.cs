using DorlaTo.Common.DataMan;
using DorlaTo.Common.CalcOrder;
using DorlaTo.Common.SkinManage;
using DorlaTo.Common.Global;
using DorlaTo.Common.Constant;
using DorlaTo.Common.BookPagerPage;
using DorlaTo.Model.Database;

namespace DorlaTo.Model.ResModel.Vo
{
    public partial class ResourceVo
    {

    }
}
