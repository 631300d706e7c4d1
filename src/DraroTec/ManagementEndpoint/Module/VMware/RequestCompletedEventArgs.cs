using System;
using System.Net;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    /// <summary>
    /// Event arguments raised once a web call finishes, giving handlers the request that was sent
    /// and any error it ended with.
    /// </summary>
    internal sealed class RequestCompletedEventArgs : EventArgs
    {
        internal HttpWebRequest request;
        internal Exception reason;

        internal RequestCompletedEventArgs(HttpWebRequest request, Exception reason)
        {
            this.request = request;
            this.reason = reason;
        }

        public HttpWebRequest Request
        {
            get { return request; }
        }

        public Exception Reason
        {
            get { return reason; }
        }
    }
}
