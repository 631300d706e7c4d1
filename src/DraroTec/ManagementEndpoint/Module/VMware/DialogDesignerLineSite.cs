using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Win32;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    internal sealed class DialogDesignerLineSite : EventArgs
    {
        internal Dictionary<string, string> values;
        internal Exception error;


        internal DialogDesignerLineSite(Dictionary<string, string> values, Exception error)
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
