/*
 * Event data for a failed download that carries the ResourceDownloadInfo given at construction,
 * exposed read-only through Info.
 */
using DorlaTo.Model.ResModel;
using System;
namespace DorlaTo.ModelService.ServiceEventArgs
{
    public class DownloadFaultArgs : EventArgs
    {
        private ResourceDownloadInfo info;
        public ResourceDownloadInfo Info
        {
            get
            {
                return info;
            }
        }
        public DownloadFaultArgs(ResourceDownloadInfo info) { this.info = info; }
    }
}
