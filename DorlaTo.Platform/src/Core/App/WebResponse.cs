/*
 * Copies a RestSharp response into a typed wrapper, parses its body once as JSON and, when the
 * call succeeded, deserializes that body into Entity. A response counts as successful only when
 * the transport completed, the status is 200, the body parsed, and it carries no _APP_ERROR_CODE
 * value. GetPropertieFromBody reads single top-level properties from the same parsed body.
 */
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace DorlaTo.Platform.Core.App
{
    /// <summary>
    /// 平台应答：正文为实体的JSON；平台错误时正文带_APP_ERROR_CODE
    /// </summary>
    public class WebResponse<T> : RestResponse
    {
        private JToken _body;

        public WebResponse(IRestResponse response)
        {
            Request = response.Request;
            ContentType = response.ContentType;
            ContentLength = response.ContentLength;
            ContentEncoding = response.ContentEncoding;
            Content = response.Content;
            StatusCode = response.StatusCode;
            StatusDescription = response.StatusDescription;
            RawBytes = response.RawBytes;
            ResponseUri = response.ResponseUri;
            Server = response.Server;
            ResponseStatus = response.ResponseStatus;
            ErrorMessage = response.ErrorMessage;
            ErrorException = response.ErrorException;
            // Malformed JSON leaves _body null and replaces ErrorMessage with the parser's
            // message, which makes AccessSccuessed false.
            try
            {
                _body = string.IsNullOrEmpty(Content) ? null : JToken.Parse(Content);
            }
            catch (JsonException ex)
            {
                ErrorMessage = ex.Message;
            }
            // Read only after parsing; a missing or JSON-null code stays null and does not count
            // as an error.
            PlatformError = GetPropertieFromBody<string>("_APP_ERROR_CODE");
            if (AccessSccuessed)
            {
                Entity = _body.ToObject<T>();
            }
        }

        public T Entity { get; private set; }

        public string PlatformError { get; private set; }

        public bool AccessSccuessed
        {
            get { return ResponseStatus == ResponseStatus.Completed && StatusCode == HttpStatusCode.OK && _body != null && PlatformError == null; }
        }

        public TP GetPropertieFromBody<TP>(string name)
        {
            var obj = _body as JObject;
            JToken value;
            // A body that is not an object, such as an array, a missing name and an explicit null
            // all return default(TP).
            if (obj == null || !obj.TryGetValue(name, out value) || value.Type == JTokenType.Null)
            {
                return default(TP);
            }
            return value.ToObject<TP>();
        }
    }
}
