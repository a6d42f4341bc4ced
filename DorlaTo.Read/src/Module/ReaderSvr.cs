/*
 * Implements IReaderUI by creating the recommended-book manager and the network-resource manager
 * the first time each is requested and caching them. GetReaderData asks BookReaderManager for the
 * IReaderData implementations under the ReaderDataSvr key and keeps the latest result. Dispose
 * only drops these references, so any later access creates new instances.
 */
using DorlaTo.ICore.IReader;
using DorlaTo.ICore.UI;
using DorlaTo.Read.ToolBar.Services;
using System.Collections.Generic;

namespace DorlaTo.Read.Module
{
    /// <summary>
    /// IReaderUI实现类
    /// </summary>
    public class ReaderSvr : IReaderUI
    {
        private View.RecBookManager _recBookManager;
        private NetResourceManager _resManager;
        private List<IReaderData> _ireaddata;
        public IRecBook IRecBookSvr
        {
            get
            {
                if (_recBookManager == null)
                {
                    _recBookManager = new View.RecBookManager();
                }
                return _recBookManager;
            }
        }

        public INetResource INetResSvr
        {
            get
            {
                if (_resManager == null)
                {
                    _resManager = new NetResourceManager();
                }
                return _resManager;
            }
        }

        public List<IReaderData> GetReaderData()
        {
            // Each call queries again and overwrites the cached list, then returns it.
            return _ireaddata = BookReaderManager.Instance.GetInterfaceList<IReaderData>(FileDefineService.ReaderDataSvr);
        }

        public void Dispose()
        {
            // No instance is disposed here; the references are only set to null.
            _resManager = null;
            _recBookManager = null;
            _ireaddata = null;
        }
    }
}
