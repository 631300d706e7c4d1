using System;
using System.Net;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    /// <summary>
    /// Event arguments raised once a web call finishes, giving handlers the request that was sent
    /// and any error it ended with.
    /// </summary>
    internal sealed class TreeNodeInfoEditorTable : EventArgs
    {
        /// <summary>
        /// Holds the request object itself, not a response, even though the field is named
        /// response.
        /// </summary>
        internal HttpWebRequest response;
        internal Exception reason;

        internal TreeNodeInfoEditorTable(HttpWebRequest response, Exception reason)
        {
            this.response = response;
            this.reason   = reason;
        }

        public HttpWebRequest Response
        {
            get { return response; }
        }

        public Exception Reason
        {
            get { return reason; }
        }
    }
}
