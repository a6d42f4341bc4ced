using DorlaTo.Model.Database.Extension;

namespace DorlaTo.Model.Database
{
}
