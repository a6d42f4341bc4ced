/*
 * Defines the control type for .swf movie elements: it supplies the UcSWFPlayer view and
 * MovieObject model types and factories, and it exposes command handlers that drive the current
 * player. Each handler returns at once when the metadata's TypeID is "simulation". Otherwise it
 * acts only when the command carries a context, and for Scroll and Change also a parameter, and it
 * reaches the player through CurrentTeachControl, which the base class sets in ControlNewEnd.
 * EnableControl gates creation on the global Flash flag, so the base ControlNewMethod substitutes
 * an error control when Flash is unavailable.
 */
using System;
using DorlaTo.Model.ResModel;
using DorlaTo.Model.TeachModel;
using DorlaTo.Platform.Core.Command;
using DorlaTo.ModelService.TeachAction.ObjectAction;
using DorlaTo.Model.TeachModel.Object;
using DorlaTo.ICore.ITeach;
using DorlaTo.Define;
using System.Collections.Generic;

namespace DorlaTo.CommonCon.Annimal
{
    /// <summary>
    /// .swf document element type
    /// </summary>
    public class AnnimaBasicType : TeachControlType
    {
        #region Override virtual 
        protected override System.Type GetControlType()
        {
            return typeof(UcSWFPlayer);
        }
        protected override System.Type GetModelType()
        {
            return typeof(MovieObject);
        }
        #endregion

        #region command method

        public void Play(object sender, CommandContextEventArgs e)
        {
            // Types whose metadata TypeID is "simulation" ignore playback commands, so every
            // handler here does nothing for them.
            if (this.TeachControlMetaValue.TypeID == "simulation")
            {
                return;
            }
            if (e.CommandContext != null)
            {
                // The player is whichever control was last recorded as current; the base class
                // clears that reference when the control is disposed.
                var pView = this.CurrentTeachControl as UcSWFPlayer;
                pView.Play();
            }
        }

        public void Pause(object sender, CommandContextEventArgs e)
        {
            if (this.TeachControlMetaValue.TypeID == "simulation")
            {
                return;
            }
            if (e.CommandContext != null)
            {
                var pView = this.CurrentTeachControl as UcSWFPlayer;
                pView.Pause();
            }
        }

        public void Stop(object sender, CommandContextEventArgs e)
        {
            if (this.TeachControlMetaValue.TypeID == "simulation")
            {
                return;
            }
            if (e.CommandContext != null)
            {
                var pView = this.CurrentTeachControl as UcSWFPlayer;
                pView.Stop();
            }
        }

        public void Scroll(object sender, CommandContextEventArgs e)
        {
            if (this.TeachControlMetaValue.TypeID == "simulation")
            {
                return;
            }
            if (e.CommandContext != null && e.CommandContext.CommandParameter != null)
            {
                var pView = this.CurrentTeachControl as UcSWFPlayer;
                // The parameter must be a boxed int, because unboxing to int needs that exact
                // type; a step such as 5 is passed straight to ScrollFrame.
                var vStep = (int)e.CommandContext.CommandParameter;
                pView.ScrollFrame(vStep);
            }
        }

        public void Change(object sender, CommandContextEventArgs e)
        {
            if (this.TeachControlMetaValue.TypeID == "simulation")
            {
                return;
            }
            if (e.CommandContext != null && e.CommandContext.CommandParameter != null)
            {
                var pView = this.CurrentTeachControl as UcSWFPlayer;
                // The parameter must be a string, which is handed to LoadFile as the path to load.
                var vPath = (string)e.CommandContext.CommandParameter;
                pView.LoadFile(vPath);
            }
        }
        #endregion

        #region Protected override virtual Method
        protected override Func<List<object>, ITeachControl> GetControlNewMehtod()
        {
            // The argument list is ignored; each call creates a new player whose ControlType
            // points back to this type.
            return p =>
            {
                return new UcSWFPlayer() { ControlType = this };
            };
        }
        protected override Func<ResourceBase, PageModel, List<object>, TeachObjectBase> GetModelNewMehtod()
        {
            return (r, p, l) =>
            {
                // The metadata, resource, page and extra arguments are all forwarded to the
                // MovieObject constructor.
                return new MovieObject(this.TeachControlMetaValue, r, p, l);
            };
        }

        protected override Func<IObjectBaseAction> GetModelActionNewMehtod()
        {
            return () =>
            {
                return new MovieObjectAction();
            };
        }

        protected override System.Tuple<bool, string, string> EnableControl()
        {
            // When Flash is unavailable this returns false with a title and a message, and
            // ControlNewMethod turns them into an error control instead of a player.
            if (!GlobalEnvironment.Instance.SwfEnable)
            {
                return Tuple.Create(false, "错误提示", "需要安装Flash Player 10\u3000以上完整版");
            }
            else
            {
                return base.EnableControl();
            }
        }
        #endregion
    }
}
