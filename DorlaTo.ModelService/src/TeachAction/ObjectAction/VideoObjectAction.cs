/*
 * Object action that inherits all of its behaviour from ObjectBaseAction and adds none of its own.
 */
using System;
using DorlaTo.Model.TeachModel;
using TeachModels = DorlaTo.Model.TeachModel.Object;

namespace DorlaTo.ModelService.TeachAction.ObjectAction
{
  public  class VideoObjectAction:ObjectBaseAction
    {
        public VideoObjectAction()
            : base()
        {
        }
    }
}
