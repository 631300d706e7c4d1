/*
 * Carries the result of reading values: a name-value dictionary and any exception, both stored
 * exactly as passed to the internal constructor and exposed through read-only properties.
 */
using System;
using System.Collections.Generic;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed class ValuesReadEventArgs : EventArgs
    {
        internal Dictionary<string, string> values;
        internal Exception error;


        internal ValuesReadEventArgs(Dictionary<string, string> values, Exception error)
        {
            this.values = values;
            this.error = error;
        }
        public Dictionary<string, string> Values
        {
            get { return values; }
        }
        public Exception Error
        {
            get { return error; }
        }
    }
}
