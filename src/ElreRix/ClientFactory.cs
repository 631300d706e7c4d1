using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Text;
using System.Xml;

namespace ElreRix
{
    /// <summary>
    /// VMware vSphere API clients factory.
    /// </summary>
    public class ClientFactory
    {
        private const string SessionCookieName = "vmware_soap_session";
        /// <summary>
        /// Gets or sets a value indicating whether to use the system proxy for HTTP connections.
        /// </summary>
        public bool UseSystemProxy { get; set; }

        /// <summary>
        /// Gets or sets the timeout in milliseconds.
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Gets or sets the URL of the ESX server.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the cookie container.
        /// </summary>
        public CookieContainer CookieContainer { get; set; }

        /// <summary>
        /// Gets or sets the HTTP user agent.
        /// </summary>
        public string UserAgent { get; set; }

        /// <summary>
        /// Gets or sets the endpoint behaviors.
        /// </summary>
        public IEnumerable<IEndpointBehavior> EndpointBehaviors { get; set; }

        /// <summary>
        /// Gets or sets the session secret.
        /// </summary>
        public string SessionSecret { get; set; }
        /// <summary>
        /// Gets or sets the certificate validation handler.
        /// </summary>
        public Action<X509Certificate2> CertificateValidationHandler { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to ignore all server certificate errors.
        /// </summary>
        public bool IgnoreServerCertificateErrors { get; set; }

        /// <summary>
        /// Creates a new service client.
        /// </summary>
        /// <typeparam name="T">The type of service client to create.</typeparam>
        /// <typeparam name="U">The type of the service contract.</typeparam>
        /// <param name="clientCtor">A delegate to the service client constructor.</param>
        /// <returns>A service client.</returns>
        public T CreateClient<T, U>(Func<CustomBinding, EndpointAddress, T> clientCtor) where T : ClientBase<U> where U : class
        {
            var uri = new Uri(Url);
            var client = clientCtor(CreateBinding(uri.Scheme), new EndpointAddress(uri));
            var authentication = X509ServiceCertificateAuthentication;
            if (authentication != null)
            {
                client.ClientCredentials.ServiceCertificate.SslCertificateAuthentication = authentication;
            }

            if (UserAgent != null)
            {
                client.Endpoint.EndpointBehaviors.Add(new UserAgentBehavior(UserAgent));
            }

            if (EndpointBehaviors != null && EndpointBehaviors.Any())
            {
                foreach (var behavior in EndpointBehaviors)
                {
                    client.Endpoint.EndpointBehaviors.Add(behavior);
                }
            }
            
            if (CookieContainer != null)
            {
                SetCookieContainer(client.InnerChannel, CookieContainer);
            }

            if (SessionSecret != null)
            {
                SetSessionSecret(SessionSecret, client.InnerChannel, uri);
            }

            return client;
        }

        /// <summary>
        /// Creates a new service channel.
        /// </summary>
        /// <typeparam name="T">The type of the service channel to return.</typeparam>
        /// <returns>A service channel.</returns>
        public T CreateChannel<T>()
        {
            var uri = new Uri(Url);
            var factory = new ChannelFactory<T>(CreateBinding(uri.Scheme), null);
            if (UserAgent != null)
            {
                factory.Endpoint.EndpointBehaviors.Add(new UserAgentBehavior(UserAgent));
            }

            var authentication = X509ServiceCertificateAuthentication;
            if (authentication != null)
            {
                factory.Credentials.ServiceCertificate.SslCertificateAuthentication = authentication;
            }

            if (EndpointBehaviors != null && EndpointBehaviors.Any())
            {
                foreach (var behavior in EndpointBehaviors)
                {
                    factory.Endpoint.EndpointBehaviors.Add(behavior);
                }
            }
            
            var channel = factory.CreateChannel(new EndpointAddress(uri));
            if (CookieContainer != null)
            {
                SetCookieContainer((IChannel)channel, CookieContainer);
            }

            if (SessionSecret != null)
            {
                SetSessionSecret(SessionSecret, (IChannel)channel, uri);
            }

            return channel;
        }

        private X509ServiceCertificateAuthentication X509ServiceCertificateAuthentication
        {
            get
            {
                if (IgnoreServerCertificateErrors)
                {
                    var authentication = new X509ServiceCertificateAuthentication();
                    authentication.CertificateValidationMode = X509CertificateValidationMode.None;
                    return authentication;
                }

                if (CertificateValidationHandler != null)
                {
                    var authentication = new X509ServiceCertificateAuthentication();
                    authentication.CertificateValidationMode = X509CertificateValidationMode.Custom;
                    authentication.CustomCertificateValidator = new CustomX509CertificateValidator(CertificateValidationHandler);
                    return authentication;
                }

                return null;
            }
        }

        private static MessageEncodingBindingElement CreateMessageEncodingBindingElement()
        {
            var messageEncodingBindingElement = new TextMessageEncodingBindingElement(MessageVersion.Soap11, Encoding.UTF8);
            messageEncodingBindingElement.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
            messageEncodingBindingElement.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            return messageEncodingBindingElement;
        }

        private static HttpTransportBindingElement CreateHttpTransportBindingElement(string schemeAndPort, bool useSystemProxy)
        {
            HttpTransportBindingElement initHttpTransportBindingElement;
            switch (schemeAndPort)
            {
                case "http":
                    {
                        initHttpTransportBindingElement = new HttpTransportBindingElement();
                        break;
                    }

                case "https":
                    {
                        initHttpTransportBindingElement = new HttpsTransportBindingElement();
                        break;
                    }

                default:
                    {
                        throw new NotSupportedException("Unexpected scheme " + schemeAndPort);
                    }
            }

            initHttpTransportBindingElement.UseDefaultWebProxy = useSystemProxy;
            initHttpTransportBindingElement.AllowCookies = true;
            initHttpTransportBindingElement.MaxReceivedMessageSize = 1073741824L;
            return initHttpTransportBindingElement;
        }

        private static CustomBinding CreateBinding(TimeSpan? timeSpan, bool useSystemProxy, string schemeAndPort)
        {
            var initBinding = new CustomBinding(new BindingElement[] { CreateMessageEncodingBindingElement(), CreateHttpTransportBindingElement(schemeAndPort, useSystemProxy) });
            if (timeSpan.HasValue)
            {
                initBinding.OpenTimeout = timeSpan.Value;
                initBinding.CloseTimeout = timeSpan.Value;
                initBinding.SendTimeout = timeSpan.Value;
                initBinding.ReceiveTimeout = timeSpan.Value;
            }

            return initBinding;
        }

        private CustomBinding CreateBinding(string schemeAndPort)
        {
            return CreateBinding(Timeout > 0 ? TimeSpan.FromMilliseconds(Timeout) : null, UseSystemProxy, schemeAndPort);
        }

        /// <summary>
        /// Sets the cookie container associated with a channel.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="container">The cookie container.</param>
        public static void SetCookieContainer(IChannel channel, CookieContainer container)
        {
            (channel.GetProperty<IHttpCookieContainerManager>() ?? throw new NotSupportedException("Cookies are not supported by the binding")).CookieContainer = container;
        }

        /// <summary>
        /// Gets the cookie container associated with a channel.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <returns>The associated container.</returns>
        public static CookieContainer GetCookieContainer(IChannel channel)
        {
            return (channel.GetProperty<IHttpCookieContainerManager>() ?? throw new NotSupportedException("Cookies are not supported by the binding")).CookieContainer;
        }

        private static Cookie GetSessionCookie(IChannel channel, Uri uri)
        {
            var container = GetCookieContainer(channel);
            return GetSessionCookie(uri, container);
        }

        private static Cookie GetSessionCookie(Uri uri, CookieContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            return container.GetCookies(uri).OfType<Cookie>().FirstOrDefault(cookie => string.Equals(SessionCookieName, cookie.Name, StringComparison.OrdinalIgnoreCase));
        }

        private static void SetSessionSecret(string sessionSecret, IChannel channel, Uri uri)
        {
            var cookieContainer = GetCookieContainer(channel);
            var cookie = GetSessionCookie(uri, cookieContainer);
            if (sessionSecret != null)
            {
                var cookieValue = "\"" + sessionSecret.Trim('"') + "\"";
                if (cookie != null)
                {
                    cookie.Value = cookieValue;
                    cookie.Expired = false;
                }
                else
                {
                    cookieContainer.SetCookies(uri, SessionCookieName + "=" + cookieValue + "; Path=/");
                }
            }
            else if (cookie != null)
            {
                cookie.Expired = true;
            }
        }

        /// <summary>
        /// Gets the session secret associated with a channel.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="uri">The URI of the server.</param>
        /// <returns>The session secret.</returns>
        public static string GetSessionSecret(IChannel channel, Uri uri)
        {
            var cookie = GetSessionCookie(channel, uri);
            if (cookie == null) return null;
            return cookie.Value;
        }
    }
}
