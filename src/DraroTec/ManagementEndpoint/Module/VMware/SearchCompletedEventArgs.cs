/*
 * Carries the result of a search as event data: a dictionary of string pairs and an exception,
 * both passed to the internal constructor and exposed through read-only properties.
 */
using System;
using System.Collections.Generic;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed class SearchCompletedEventArgs : EventArgs
    {
        // private parameters
        internal Dictionary<string, string> values;
        internal Exception error;
        
        // constructor
        internal SearchCompletedEventArgs(Dictionary<string, string> values, Exception error)
        {
            this.values = values;
            this.error = error;
        }

        // public getters
        public Dictionary<string, string> Values
        {
            get
            {
                return values;
            }
        }
        public Exception Error
        {
            get
            {
                return error;
            }
        }
    }
}
