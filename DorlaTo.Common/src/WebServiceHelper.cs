/*
 * Runs one SOAP call in two HTTP round trips: a GET of url?wsdl, then a POST of the built envelope
 * to url itself. The WSDL is read with LINQ to XML for the target namespace, the input message
 * parts of the named portType operation and the soapAction from its binding; nothing is cached, so
 * every call downloads the WSDL again.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace DorlaTo.Common
{
    /// <summary>
    /// 动态调用SOAP服务：先取服务的WSDL，按其中操作的参数名和命名空间组成SOAP 1.1请求，返回应答中的结果文本
    /// </summary>
    public static class WebServiceHelper
    {
        private static readonly XNamespace Wsdl = "http://schemas.xmlsoap.org/wsdl/";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/wsdl/soap/";
        private static readonly XNamespace Envelope = "http://schemas.xmlsoap.org/soap/envelope/";

        public static object InvokeWebService(string url, string className, string methodName, object[] args)
        {
            XDocument wsdl;
            using (var client = new System.Net.WebClient { Encoding = Encoding.UTF8 })
            {
                wsdl = XDocument.Parse(client.DownloadString(url + "?wsdl"));
            }
            XElement definitions = wsdl.Root;
            string targetNamespace = (string)definitions.Attribute("targetNamespace") ?? "";
            string service = className.Trim();
            // className is only checked against service names; the operation is then searched in
            // every portType and binding, so it need not belong to that service.
            if (!definitions.Elements(Wsdl + "service").Any(s => (string)s.Attribute("name") == service))
            {
                throw new InvalidOperationException(string.Format("服务{0}中没有{1}", url, service));
            }
            XElement operation = definitions.Elements(Wsdl + "portType").Elements(Wsdl + "operation")
                .FirstOrDefault(o => (string)o.Attribute("name") == methodName);
            if (operation == null)
            {
                throw new InvalidOperationException(string.Format("服务{0}中没有方法{1}", url, methodName));
            }
            // The message attribute is a qualified name such as tns:AddRequest; only the part
            // after the last colon is compared with message names.
            string inputMessage = ((string)operation.Element(Wsdl + "input").Attribute("message")).Split(':').Last();
            string[] parts = definitions.Elements(Wsdl + "message")
                .Where(m => (string)m.Attribute("name") == inputMessage)
                .Elements(Wsdl + "part").Select(p => (string)p.Attribute("name")).ToArray();
            string soapAction = definitions.Elements(Wsdl + "binding").Elements(Wsdl + "operation")
                .Where(o => (string)o.Attribute("name") == methodName)
                .Elements(Soap + "operation").Select(o => (string)o.Attribute("soapAction")).FirstOrDefault() ?? "";

            XNamespace ns = targetNamespace;
            var call = new XElement(ns + methodName);
            // Arguments pair with parts by position and the shorter list wins: three parts and two
            // args send two elements, and extra args are dropped. Part elements have no namespace,
            // while the wrapper takes the target namespace.
            for (int i = 0; i < parts.Length && i < args.Length; i++)
            {
                call.Add(new XElement(parts[i], args[i]));
            }
            var envelope = new XDocument(new XElement(Envelope + "Envelope", new XElement(Envelope + "Body", call)));

            var request = (HttpWebRequest)System.Net.WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            // The header value is quoted, giving "" when the binding has no soapAction.
            request.Headers.Add("SOAPAction", "\"" + soapAction + "\"");
            byte[] body = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // Takes the first element in the response Body and returns the text of its first
                // child, or all of its own text when it has no children, so the result is always a
                // string.
                XElement result = XDocument.Parse(reader.ReadToEnd()).Root.Element(Envelope + "Body").Elements().First();
                XElement value = result.Elements().FirstOrDefault();
                return value == null ? result.Value : value.Value;
            }
        }
    }
}
