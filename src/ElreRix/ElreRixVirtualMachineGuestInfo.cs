/*
 * Exposes typed guest-side values of a virtual machine's ObjectContent, such as disks, NICs,
 * screen and tools state. On every access it passes the object and a nested PropertyPaths path to
 * ElreRixPropertyHelper.GetPropertyValueOrDefault. Nothing is cached, so each read goes back to
 * the stored object. The path strings are copied from ElreRixServerPlugIn.DorviTia fields once,
 * when PropertyPaths is first used.
 */
namespace ElreRix
{
    public class ElreRixVirtualMachineGuestInfo
    {
        /// <summary>
        /// Set only by the constructor and read by every getter; a null object is passed to the
        /// helper as is.
        /// </summary>
        public ObjectContent VirtualMachineObject { get; private set; }

        /// <summary>
        /// Stores the object as given; nothing is read until a getter runs.
        /// </summary>
        public ElreRixVirtualMachineGuestInfo(ObjectContent virtualMachineObject)
        {
            this.VirtualMachineObject = virtualMachineObject;
        }

        public GuestDiskInfo[] Disk
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<GuestDiskInfo[]>(VirtualMachineObject, PropertyPaths.disk); }
        }

        public string GuestFamily
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.guestFamily); }
        }

        public string GuestFullName
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.guestFullName); }
        }

        public string GuestId
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.guestId); }
        }

        public string GuestState
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.guestState); }
        }

        public string HostName
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.hostName); }
        }

        public string IPAddress
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.ipAddress); }
        }

        public GuestNicInfo[] Net
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<GuestNicInfo[]>(VirtualMachineObject, PropertyPaths.net); }
        }

        public GuestScreenInfo Screen
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<GuestScreenInfo>(VirtualMachineObject, PropertyPaths.screen); }
        }

        /// <summary>
        /// ToolsStatus is an enum, so unlike the reference-typed getters it can never return null.
        /// </summary>
        public VirtualMachineToolsStatus ToolsStatus
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<VirtualMachineToolsStatus>(VirtualMachineObject, PropertyPaths.toolsStatus); }
        }

        public string ToolsVersion
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.toolsVersion); }
        }

        public static class PropertyPaths
        {
            /// <summary>
            /// The guest constant is not in All, and no getter here uses it.
            /// </summary>
            public const string guest = "guest";

            /// <summary>
            /// Each path is read from DorviTia once, at type initialization, and kept.
            /// </summary>
            public static readonly string disk = ElreRixServerPlugIn.DorviTia.mpPersoldcxzppu;
            public static readonly string guestFamily = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpou;
            public static readonly string guestFullName = ElreRixServerPlugIn.DorviTia.mpPersoldcxzppr;
            public static readonly string guestId = ElreRixServerPlugIn.DorviTia.mpPersoldcxzppj;
            public static readonly string guestState = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpoo;
            public static readonly string hostName = ElreRixServerPlugIn.DorviTia.mpPersoldcxzppe;
            public static readonly string ipAddress = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpoy;
            public static readonly string net = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpoc;
            public static readonly string screen = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpol;
            public static readonly string toolsStatus = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpom;
            public static readonly string toolsVersion = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpon;

            /// <summary>
            /// All must stay below the fields it lists, because static readonly initializers run in
            /// textual order and an earlier All would hold nulls. Its eleven entries follow the
            /// getter order above.
            /// </summary>
            public static readonly string[] All = { disk, guestFamily, guestFullName, guestId, guestState, hostName, ipAddress, net, screen, toolsStatus, toolsVersion };
        }
    }
}
