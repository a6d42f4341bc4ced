// Stand-in for the Xilium.CefGlue browser engine (CEF): a request is plain data that the
// stand-in browser records when told to load it.
using System.Collections.Generic;

namespace Xilium.CefGlue
{
    public sealed class CefRequest
    {
        private CefRequest()
        {
            // The method stays GET even when PostData is set later, whereas CEF defaults to POST
            // when post data is provided.
            Method = "GET";
        }

        public static CefRequest Create()
        {
            return new CefRequest();
        }

        public string Url { get; set; }

        public string Method { get; set; }

        public CefPostData PostData { get; set; }
    }

    public sealed class CefPostData
    {
        private readonly List<CefPostDataElement> _elements = new List<CefPostDataElement>();

        private CefPostData()
        {
        }

        public static CefPostData Create()
        {
            return new CefPostData();
        }

        public bool Add(CefPostDataElement element)
        {
            _elements.Add(element);
            return true;
        }

        public CefPostDataElement[] GetElements()
        {
            return _elements.ToArray();
        }
    }

    public sealed class CefPostDataElement
    {
        private byte[] _bytes = new byte[0];

        private CefPostDataElement()
        {
        }

        public static CefPostDataElement Create()
        {
            return new CefPostDataElement();
        }

        public void SetToBytes(byte[] bytes)
        {
            _bytes = (byte[])bytes.Clone();
        }

        public byte[] GetBytes()
        {
            return (byte[])_bytes.Clone();
        }
    }
}
