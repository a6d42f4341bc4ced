/*
 * Holds only a parameterless constructor; it has no fields, state or data-access methods.
 */
using DorlaTo.Model.TeachModel;
using DorlaTo.Model.Database;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using DorlaTo.ICore;
using DorlaTo.ICore.Dao;

namespace DorlaTo.ModelService.TeachAction.DaoAction
{
    public class FlowImplDao
    {
        public FlowImplDao()
        { 
        }
    }
}
