/*
 * Carries an HTTP request and the exception raised for it as event data, exposing both through
 * read-only properties backed by fields the constructor sets.
 */
using System;
using System.Net;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed class RequestErrorEventArgs : EventArgs
    {
        internal HttpWebRequest request;

        internal Exception exception;

        internal RequestErrorEventArgs(HttpWebRequest request, Exception exception)
        {
            this.request = request;
            this.exception = exception;
        }

        /// <summary>
        /// Returns the field directly, so any later assignment to it inside the assembly shows
        /// through here.
        /// </summary>
        public HttpWebRequest Request
        {
            get
            {
                return request;
            }
        }

        public Exception Error
        {
            get
            {
                return exception;
            }
        }
    }
}
