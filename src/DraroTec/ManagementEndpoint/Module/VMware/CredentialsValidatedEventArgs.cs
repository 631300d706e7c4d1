/*
 * Carries the outcome of a credentials check as event data: a validity flag and an exception, both
 * set by the constructor and exposed through read-only properties.
 */
using System;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed class CredentialsValidatedEventArgs : EventArgs
    {
        // private parameters
        internal bool isValid;
        internal Exception error;

        // constructor
        public CredentialsValidatedEventArgs(bool isValid, Exception error)
        {
            this.isValid = isValid;
            this.error = error;
        }

        // public getters
        public bool IsValid
        {
            get
            {
                return isValid;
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
