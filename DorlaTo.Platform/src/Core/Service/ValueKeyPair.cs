/*
 * A mutable pair of strings; the constructor takes the key first, although the class name puts the
 * value first.
 */
namespace DorlaTo.Platform.Core.Service
{
    /// <summary>
    /// 用户行为记录的键值
    /// </summary>
    public class ValueKeyPair
    {
        public ValueKeyPair(string key, string value)
        {
            ValueKey = key;
            ValueData = value;
        }

        public string ValueKey { get; set; }

        public string ValueData { get; set; }
    }
}
