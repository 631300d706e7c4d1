using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace ElreRix
{
    /// <summary>
    /// Intercepts HTTP messages and adds a configurable HTTP header to the requests.
    /// </summary>
    internal class HttpHeaderInterceptor : IClientMessageInspector
    {
        private readonly string _headerName;
        private readonly Func<string> _headerValueProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="HttpHeaderInterceptor"/> class with the specified header name and value provider.
        /// </summary>
        /// <param name="headerName">The header name.</param>
        /// <param name="headerValueProvider">The header value provider.</param>
        public HttpHeaderInterceptor(string headerName, Func<string> headerValueProvider)
        {
            _headerName = headerName;
            _headerValueProvider = headerValueProvider;
        }

        /// <summary>
        /// Inspects a message before a request message is sent to a service.
        /// </summary>
        /// <param name="request">The request message.</param>
        /// <param name="channel">The client channel.</param>
        /// <returns>The correlation state.</returns>
        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            var userAgent = _headerValueProvider();
            object property;
            if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property))
            {
                var httpProperty = (HttpRequestMessageProperty)property;
                httpProperty.Headers[_headerName] = userAgent;
            }
            else
            {
                var httpProperty = new HttpRequestMessageProperty();
                httpProperty.Headers[_headerName] = userAgent;
                request.Properties.Add(HttpRequestMessageProperty.Name, httpProperty);
            }

            return null;
        }

        /// <summary>
        /// Inspects a message after a reply message is received.
        /// </summary>
        /// <param name="reply">The reply message.</param>
        /// <param name="correlationState">The correlation state.</param>
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }
    }
}
