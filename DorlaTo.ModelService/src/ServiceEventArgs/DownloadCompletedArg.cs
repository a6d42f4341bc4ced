/*
 * Event data for a finished download, carrying the ResourceDownloadArgs given at construction,
 * read through param, and an optional Tag that defaults to null.
 */
using DorlaTo.Model.ResModel;
using System;
namespace DorlaTo.ModelService.ServiceEventArgs
{
    public class DownloadCompletedArg : EventArgs
    {
        private ResourceDownloadArgs args;
        public ResourceDownloadArgs param
        {
            get
            {
                return args;
            }
        }
        public DownloadCompletedArg(ResourceDownloadArgs arg, object tag = null) { args = arg; Tag = tag; }
        public object Tag { get; private set; }
    }
}
