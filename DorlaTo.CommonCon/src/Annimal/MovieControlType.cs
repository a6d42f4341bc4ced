using DorlaTo.ICore.Attribute;
using DorlaTo.ICore.ITeach;
using DorlaTo.Model.TeachModel;

namespace DorlaTo.CommonCon.Annimal
{
    /// <summary>
    /// 动画(.swf)元素类型，登记为"Movie"；播放、暂停、停止等命令作用于它的播放控件
    /// </summary>
    [ControlTypeExport(ControlTypeID = "Movie")]
    public class MovieControlType : AnnimaBasicType
    {
        public override void LoadTeachControlMetaData()
        {
            this.TeachControlMetaValue = TeachControlMetas.TEACHCONTROL_TYPE_Movie;
        }

        protected override ITeachContextWindow GetContextWindow()
        {
            return this.Get<UCPlayerContextWindow>();
        }
    }
}
