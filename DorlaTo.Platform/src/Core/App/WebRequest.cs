/*
 * A RestSharp request extended with a service id and a per-request parameter dictionary held in a
 * WebProtocol. AddWebParam and GetWebParam read and write that dictionary, and ConvertToString
 * turns it into a JSON object string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;

namespace DorlaTo.Platform.Core.App
{
    /// <summary>
    /// 平台请求：服务号、资源地址，业务参数由WebClient合成为param
    /// </summary>
    public class WebRequest : RestRequest
    {
        public WebRequest(string serviceId, string resource, Method method)
            : base(resource, method)
        {
            ServiceId = serviceId;
            Protocol = new WebProtocol();
        }

        public string ServiceId { get; private set; }

        public WebProtocol Protocol { get; private set; }

        public static WebRequest Create(string serviceId, string resource, Method method)
        {
            return new WebRequest(serviceId, resource, method);
        }

        public void AddWebParam(string name, object value)
        {
            // Uses indexer assignment, so adding the same name twice keeps the last value instead
            // of throwing.
            Protocol.headers.paramters[name] = value;
        }

        public object GetWebParam(string name)
        {
            object value;
            // A missing name yields null, the same as a name stored with a null value.
            return Protocol.headers.paramters.TryGetValue(name, out value) ? value : null;
        }
    }

    /// <summary>
    /// 请求协议体
    /// </summary>
    public class WebProtocol
    {
        public WebProtocolHeaders headers = new WebProtocolHeaders();

        public string ConvertToString()
        {
            // Only the dictionary is serialized, not the headers wrapper or the service id: adding
            // id = 5 gives {"id":5}.
            return JsonConvert.SerializeObject(headers.paramters);
        }
    }

    public class WebProtocolHeaders
    {
        public Dictionary<string, object> paramters = new Dictionary<string, object>();
    }
}
