/*
 * Registers the simulation variant of the movie element under control type ID "simulation". It
 * reuses the movie player and model from AnnimaBasicType but accepts any material. It skips file
 * selection by having ControlNewBegin report success with an empty path, and it shows no property
 * window.
 */
using System;
using System.IO;
using DorlaTo.ICore;
using DorlaTo.ICore.Attribute;
using DorlaTo.ICore.ITeach;
using DorlaTo.Model.TeachModel;
using DorlaTo.ModelService.TeachAction.ObjectAction;

namespace DorlaTo.CommonCon.Annimal
{
    [ControlTypeExport(ControlTypeID = "simulation")]
    public class SimulationControlType : AnnimaBasicType
    {
        public override bool CanShow(string material)
        {
            return true;
        }
        public override Tuple<bool, string> ControlNewBegin()
        {
            return Tuple.Create(true, "");
        }
        public override void LoadTeachControlMetaData()
        {
            this.TeachControlMetaValue = TeachControlMetas.TEACHCONTROL_TYPE_Simulation;
        }

        protected override Func<IObjectBaseAction> GetModelActionNewMehtod()
        {
            return () => new MovieObjectAction();
        }
        /// <summary>
        /// cancel the toolwindow
        /// </summary>
        /// <returns></returns>
        protected override ITeachToolWindow GetPropertyWindow()
        {
            return null;
        }
        protected override ITeachContextWindow GetContextWindow()
        {
            // The context window comes from the per-type cache in the base class, so the same
            // instance is reused and is hidden again on every request.
            var ctx = this.Get<UCPlayerContextWindow>();
            ctx.Visible = false;
            return ctx;
        }
        protected override void DisposedReference()
        {
            base.DisposedReference();
        }
    }
}
