using System;

namespace DraroTec.ManagementEndpoint.Module.VMware
{
    /// <summary>
    /// One release from the published list: its build Number, its Version string, and whether it is
    /// the latest.
    /// </summary>
    public class VMwareVersion
    {
        public string Number { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// Set only for the first release in the list.
        /// </summary>
        public bool Current { get; set; }

        public VMwareVersion() { }
        public VMwareVersion(string number, string version)
        {
            Number = number;
            Version = version;
        }
        public override string ToString()
            => $"Version: {Version}, Number: {Number}, Current: {Current}";
    }
}
