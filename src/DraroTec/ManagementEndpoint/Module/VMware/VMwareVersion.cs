using System.Collections.Generic;
using System.Linq;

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

        /// <summary>
        /// The operating system family of the guest key in Number ("windows", "linux").
        /// </summary>
        public string OsType { get; set; }
        public bool Is32Bit { get; set; }

        /// <summary>
        /// The known guest keys, as the guest reports them in its guest ID.
        /// </summary>
        public static readonly VMwareVersionList All = new VMwareVersionList
        {
            new VMwareVersion("windows9_64Guest", "10") { OsType = "windows" },
            new VMwareVersion("windows9Guest", "10") { OsType = "windows", Is32Bit = true },
            new VMwareVersion("windows2019srv_64Guest", "2019") { OsType = "windows" },
            new VMwareVersion("rhel8_64Guest", "8") { OsType = "linux" },
            new VMwareVersion("centos7_64Guest", "7") { OsType = "linux" },
            new VMwareVersion("ubuntu64Guest", "") { OsType = "linux" },
            new VMwareVersion("ubuntuGuest", "") { OsType = "linux", Is32Bit = true },
        };

        public VMwareVersion() { }
        public VMwareVersion(string number, string version)
        {
            Number = number;
            Version = version;
        }
        public override string ToString()
            => $"Version: {Version}, Number: {Number}, Current: {Current}";
    }

    public class VMwareVersionList : List<VMwareVersion>
    {
        /// <summary>
        /// The entry whose Number is the key, or null.
        /// </summary>
        public VMwareVersion Find(string number)
        {
            return this.FirstOrDefault(version => version.Number == number);
        }
    }
}
