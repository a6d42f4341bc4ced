// Stand-in for the Xilium.CefGlue browser engine (CEF): process messages carry a name and a
// list of string arguments between the page side and the client.
using System.Collections.Generic;

namespace Xilium.CefGlue
{
    public enum CefProcessId
    {
        Browser,
        Renderer
    }

    public sealed class CefListValue
    {
        private readonly List<string> _values = new List<string>();

        internal CefListValue()
        {
        }

        public int Count
        {
            get { return _values.Count; }
        }

        public string GetString(int index)
        {
            return index >= 0 && index < _values.Count ? _values[index] : null;
        }

        /// <summary>Grows the list when index is past its end.</summary>
        public bool SetString(int index, string value)
        {
            if (index < 0)
            {
                return false;
            }
            while (_values.Count <= index)
            {
                _values.Add(null);
            }
            _values[index] = value;
            return true;
        }
    }

    public sealed class CefProcessMessage
    {
        private CefProcessMessage(string name)
        {
            Name = name;
            Arguments = new CefListValue();
        }

        public static CefProcessMessage Create(string name)
        {
            return new CefProcessMessage(name);
        }

        public string Name { get; private set; }

        public CefListValue Arguments { get; private set; }

        public CefProcessMessage Copy()
        {
            CefProcessMessage copy = new CefProcessMessage(Name);
            for (int i = 0; i < Arguments.Count; i++)
            {
                copy.Arguments.SetString(i, Arguments.GetString(i));
            }
            return copy;
        }
    }
}
