/*
 * Event data for a preview request that carries a ResourceDownloadInfo, set at construction and
 * replaceable through the Resource property.
 */
using System;
using DorlaTo.Model.ResModel;
namespace DorlaTo.ModelService.ServiceEventArgs
{
    public class PreViewEventArgs : EventArgs
    {
        public PreViewEventArgs(ResourceDownloadInfo vo) { this.vo = vo; }
        private ResourceDownloadInfo vo;
        public ResourceDownloadInfo Resource
        {
            get
            {
                return vo;
            }
            set
            {
                vo = value;
            }
        }
    }
}
