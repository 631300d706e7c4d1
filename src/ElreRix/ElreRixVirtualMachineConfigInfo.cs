/*
 * Exposes typed configuration values of a virtual machine's ObjectContent. On every access, each
 * getter passes the object and a path from the nested PropertyPaths to
 * ElreRixPropertyHelper.GetPropertyValueOrDefault, and keeps nothing. The path strings are taken
 * from fields of ElreRixServerPlugIn.DorviTia when PropertyPaths is first initialized. All gathers
 * twelve of them for callers that request the whole set.
 */
using System;
namespace ElreRix
{
    public class ElreRixVirtualMachineConfigInfo
    {
        /// <summary>
        /// Set only by the constructor. Every getter reads from it, so a null object reaches the
        /// helper unchanged.
        /// </summary>
        public ObjectContent VirtualMachineObject { get; private set; }

        /// <summary>
        /// Stores the object as given; no path is read until a getter runs.
        /// </summary>
        public ElreRixVirtualMachineConfigInfo(ObjectContent virtualMachineObject)
        {
            this.VirtualMachineObject = virtualMachineObject;
        }

        public string Name
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.name); }
        }

        public string GuestID
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.guestId); }
        }

        public string AlternateGuestName
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.alternateGuestName); }
        }

        public VirtualMachineBootOptions BootOptions
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<VirtualMachineBootOptions>(VirtualMachineObject, PropertyPaths.bootOptions); }
        }

        public string Annotation
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.annotation); }
        }

        public string ChangeVersion
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.changeVersion); }
        }

        public string GuestFullName
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.guestFullName); }
        }

        public string UUID
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.uuid); }
        }

        public string Version
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.version); }
        }

        public bool Template
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<bool>(VirtualMachineObject, PropertyPaths.template); }
        }

        public VirtualMachineFlagInfo Flags
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<VirtualMachineFlagInfo>(VirtualMachineObject, PropertyPaths.flags); }
        }

        public OptionValue[] ExtraConfig
        {
            get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<OptionValue[]>(VirtualMachineObject, PropertyPaths.extraConfig); }
        }

        /// <summary>
        /// The config constant is not part of All, and no getter here uses it.
        /// </summary>
        public static class PropertyPaths
        {
            public const string config = "config";

            /// <summary>
            /// Each path is copied from DorviTia once, at type initialization, so later changes to
            /// those members are not seen here.
            /// </summary>
            public static readonly string name = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpkn;
            public static readonly string guestId = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpta;
            public static readonly string alternateGuestName = ElreRixServerPlugIn.DorviTia.mpPersoldcxzppz;
            public static readonly string bootOptions = ElreRixServerPlugIn.DorviTia.mpPersoldcxzppt;
            public static readonly string annotation = ElreRixServerPlugIn.DorviTia.mpPersoldcxzppo;
            public static readonly string changeVersion = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpqi;
            public static readonly string guestFullName = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpqa;
            public static readonly string uuid = ElreRixServerPlugIn.DorviTia.mpPersoldcxzptm;
            public static readonly string version = ElreRixServerPlugIn.DorviTia.mpPersoldcxzptu;
            public static readonly string template = ElreRixServerPlugIn.DorviTia.mpPersoldcxzptp;
            public static readonly string flags = ElreRixServerPlugIn.DorviTia.mpPersoldcxzpsa;
            public static readonly string extraConfig = ElreRixServerPlugIn.DorviTia.mpPersoldcxzprf;

            /// <summary>
            /// All must stay below the fields it lists, because static readonly initializers run in
            /// textual order and moving it up would fill it with nulls. It holds twelve paths, in
            /// the same order as the getters above.
            /// </summary>
            public static readonly string[] All = { name, guestId, alternateGuestName, bootOptions, annotation, changeVersion, guestFullName, uuid, version, template, flags, extraConfig };
        }
    }
}
