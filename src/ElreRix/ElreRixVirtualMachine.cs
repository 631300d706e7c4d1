/*
 * Wraps one virtual machine's ObjectContent and the views drawn from it. Config, Guest, Runtime,
 * Snapshot, Storage and Summary each build a wrapper over the same ManagedEntity on first read and
 * keep it, while the reference properties read their path on every access.
 * GetHostSystemAndDataCenter places the machine within inventory lists the caller supplies, and
 * GetInventoryPath reports its parent, folder and resource pool. GetNetworkInfos flattens guest
 * NIC data, which GetNetworkInfosAsStrings then joins with a delimiter. The other classes each
 * pair a set of property paths and an All list with typed getters over the same ObjectContent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreRix
{
	public class ElreRixVirtualMachine : ElreRixManagedEntity
	{
		public ElreRixVirtualMachine(ObjectContent virtualMachineObject) : base(virtualMachineObject)
		{

		}

		public static class PropertyPaths
		{
			/// <summary>
			/// Picks the path list by API version: 4.1 and above get All, which includes
			/// parentVApp, and lower versions get AllPriorToV4_1, which is the same list without
			/// it. Version(4, 1, 0) counts as at or above, because its build of 0 compares greater
			/// than the unset build of Version(4, 1). Version(4, 0) gets the shorter list.
			/// </summary>
			public static string[] AllPropertiesValidForAPIVersion(Version apiVersion)
			{
				if (apiVersion >= new Version(4, 1))
					return  PropertyPaths.All;

				return  PropertyPaths.AllPriorToV4_1;
			}

			public static readonly string datastore = "datastore";
			public static readonly string environmentBrowser = "environmentBrowser";
			public static readonly string guestHeartbeatStatus = "guestHeartbeatStatus";
			public static readonly string network = "network";
			public static readonly string parentVApp = "parentVApp";
			public static readonly string resourcePool = "resourcePool";
			/// <summary>
			/// All and AllPriorToV4_1 must stay below the fields they list, because static readonly
			/// initializers run in textual order and would otherwise read null.
			/// </summary>
			public static readonly string[] All = new string[]
			{
				datastore,
				environmentBrowser,
				guestHeartbeatStatus,
				network,
				parentVApp,
				resourcePool,
			};

			public static readonly string[] AllPriorToV4_1 = new string[]
			{
				datastore,
				environmentBrowser,
				guestHeartbeatStatus,
				network,
				resourcePool,
			};
		}

		#region Properties

		/// <summary>
		/// Each cache field stays null until its property is first read, then holds the wrapper
		/// built from ManagedEntity for the life of this object.
		/// </summary>
		private ElreRixVirtualMachineConfigInfo hausp;
		private ElreRixVirtualMachineGuestInfo hausq;
		private ElreRixVirtualMachineRuntimeInfo hausr;
		private ElreRixVirtualMachineSnapshotInfo hauss;
		private ElreRixVirtualMachineStorageInfo haust;
		private ElreRixVirtualMachineSummary hausu;

		/// <summary>
		/// A null sequence gives an empty array; otherwise there is one wrapper per element, in
		/// order.
		/// </summary>
		public static ElreRixVirtualMachine[] VirtualMachinesFromObjectContents(IEnumerable<ObjectContent> objectContents)
		{
			var returnVirtualMachines = new List<ElreRixVirtualMachine>();

			if (objectContents != null)
			{
				foreach (var objectContent in objectContents)
				{
					var virtualMachine = new ElreRixVirtualMachine(objectContent);
					returnVirtualMachines.Add(virtualMachine);
				}
			}

			return returnVirtualMachines.ToArray();
		}

		public ElreRixVirtualMachineConfigInfo Config
		{
			get
			{
				if (hausp == null)
				{
					hausp = new ElreRixVirtualMachineConfigInfo(ManagedEntity);
				}
				return hausp;
			}
		}
		public ElreRixVirtualMachineGuestInfo Guest
		{
			get
			{
				if (hausq == null)
				{
					hausq = new ElreRixVirtualMachineGuestInfo(ManagedEntity);
				}
				return hausq;
			}
		}
		public ElreRixVirtualMachineRuntimeInfo Runtime
		{
			get
			{
				if (hausr == null)
				{
					hausr = new ElreRixVirtualMachineRuntimeInfo(ManagedEntity);
				}
				return hausr;
			}
		}
		public ElreRixVirtualMachineSnapshotInfo Snapshot
		{
			get
			{
				if (hauss == null)
				{
					hauss = new ElreRixVirtualMachineSnapshotInfo(ManagedEntity);
				}
				return hauss;
			}
		}
		public ElreRixVirtualMachineStorageInfo Storage
		{
			get
			{
				if (haust == null)
				{
					haust = new ElreRixVirtualMachineStorageInfo(ManagedEntity);
				}
				return haust;
			}
		}
		public ElreRixVirtualMachineSummary Summary
		{
			get
			{
				if (hausu == null)
				{
					hausu = new ElreRixVirtualMachineSummary(ManagedEntity);
				}
				return hausu;
			}
		}
		/// <summary>
		/// These getters read their path on each access and keep nothing.
		/// </summary>
		public ManagedObjectReference[] Datastore { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(ManagedEntity, PropertyPaths.datastore); } }
		public ManagedObjectReference EnvironmentBrowser { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(ManagedEntity, PropertyPaths.environmentBrowser); } }
		public ManagedEntityStatus GuestHeartbeatStatus { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedEntityStatus>(ManagedEntity, PropertyPaths.guestHeartbeatStatus); } }
		public ManagedObjectReference[] Network { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(ManagedEntity, PropertyPaths.network); } }
		public ManagedObjectReference ParentVApp { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(ManagedEntity, PropertyPaths.parentVApp); } }
		public ManagedObjectReference ResourcePool { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(ManagedEntity, PropertyPaths.resourcePool); } }
		#endregion

		/// <summary>
		/// Returns the host and the datacenter, either of which may be null. When Parent is null
		/// the datacenter comes from the parent vApp; otherwise, or when that lookup fails, it
		/// comes from walking Parent up through folders. The host is the first in hostSystems whose
		/// VM list holds this machine's MoRef value. virtualApps may be null, but folders and
		/// datacenters are used directly during the walk, and hostSystems and every host's VM array
		/// are always enumerated, so those must be non-null.
		/// </summary>
		public Tuple<ElreRixHostSystem, ElreRixDatacenter> GetHostSystemAndDataCenter(IEnumerable<ElreRixFolder> folders, IEnumerable<ElreRixDatacenter> datacenters, IEnumerable<ElreRixHostSystem> hostSystems, IEnumerable<ElreRixVirtualApp> virtualApps)
		{
			var parent = this.Parent;
			ElreRixDatacenter datacenter = null;

			//Find the datacenter via the parent vApp if our parent is empty. If our parent was a vApp, our parentVApp property will be populated.
			if (parent == null && this.ParentVApp != null)
			{
				// The vApp is matched on MoRef value alone, and the vApp itself resolves the
				// datacenter from the same folder, datacenter and vApp lists.
				var vAppMoRef = this.ParentVApp;

				var vApp = virtualApps?.FirstOrDefault(vApp => vApp.MoRef.Value.Equals(vAppMoRef.Value));
				datacenter = vApp?.GetDataCenter(folders, datacenters, virtualApps);
			}

			//Walk up the parent folders until the datacenter is found
			if (datacenter == null)
			{
				// An empty string means no datacenter was reached; only a non-blank value leads to
				// the datacenter lookup below.
				string datacenterMoRef = string.Empty;
				while (parent != null)
				{
					// The type test ignores case. Example: Parent is Folder "group-v3", whose own
					// Parent is Datacenter "datacenter-2". The first pass finds the folder and
					// steps up, and the second pass stops with "datacenter-2".
					if (parent.type.Equals("Datacenter", StringComparison.InvariantCultureIgnoreCase))
					{
						datacenterMoRef = parent.Value;
						break;
					}

					var parentFolder = folders.FirstOrDefault(f => f.MoRef.Value.Equals(parent.Value));
					if (parentFolder == null)
					{
						// A parent that is neither a Datacenter nor found in folders ends the walk
						// with no datacenter.
						break;
					}

					parent = parentFolder.Parent;
				}

				if (!string.IsNullOrWhiteSpace(datacenterMoRef))
				{
					datacenter = datacenters.FirstOrDefault(d => d.MoRef.Value.Equals(datacenterMoRef));
				}
			}

			ElreRixHostSystem hostSystem = null;
			foreach (var host in hostSystems)
			{
				// Matches on Value only, without comparing the reference type; the first matching
				// host wins.
				bool foundHost = host.VM.Any(v => v.Value.Equals(this.MoRef.Value));

				if (foundHost)
				{
					hostSystem = host;
					break;
				}
			}

			// The tuple is built even when both parts are null, so callers must check each item.
			return new Tuple<ElreRixHostSystem, ElreRixDatacenter>(hostSystem, datacenter);
		}
		/// <summary>
		/// Sets where the machine stands: parent is its folder or vApp, folder is that parent when it
		/// is a folder, and path joins the parent and the resource pool with the delimiter.
		/// </summary>
		public void GetInventoryPath(char delimiter, ref string path, ref string folder, ref string parent)
		{
			// Parent wins over ParentVApp when both are set. The folder test is an exact,
			// case-sensitive match on "Folder", unlike the case-insensitive Datacenter test above.
			// Example with '/': Parent Folder "group-v3" and pool "resgroup-8" give parent and
			// folder "group-v3" and path "group-v3/resgroup-8". With neither set, all three are
			// "".
			var owner = this.Parent ?? this.ParentVApp;
			parent = owner?.Value ?? string.Empty;
			folder = owner != null && owner.type == "Folder" ? owner.Value : string.Empty;
			path = string.Join(delimiter, new[] { parent, this.ResourcePool?.Value }.Where(part => !string.IsNullOrEmpty(part)));
		}

		/// <summary>
		/// The three strings are joined separately and do not line up: there is one DHCP flag per
		/// NIC that has DNS config, while DNS and IP entries are flattened across all NICs. Flags
		/// print through bool.ToString, so [true, false] with ',' gives "True,False".
		/// </summary>
		public void GetNetworkInfosAsStrings(char delimiter, out string ipAddressesString, out string dnsIPAddressesString, out string dhcpString)
		{
			ipAddressesString = string.Empty;
			dnsIPAddressesString = string.Empty;
			dhcpString = string.Empty;

			string delimiterString = string.Empty + delimiter;
			string[] ipAddresses, dnsIPAddresses;
			bool[] dhcp;

			GetNetworkInfos(out ipAddresses, out dnsIPAddresses, out dhcp);

			foreach (string ipAddress in ipAddresses)
			{
				ipAddressesString += ipAddress + delimiterString;
			}
			foreach (string dnsIPAddress in dnsIPAddresses)
			{
				dnsIPAddressesString += dnsIPAddress + delimiterString;
			}
			foreach (bool dhcpEnabled in dhcp)
			{
				bool dhcpEn = dhcpEnabled;
				dhcpString += dhcpEn + delimiterString;
			}

			// TrimEnd strips every trailing delimiter, so empty entries at the end vanish along
			// with the last separator.
			ipAddressesString = ipAddressesString.TrimEnd(delimiter);
			dnsIPAddressesString = dnsIPAddressesString.TrimEnd(delimiter);
			dhcpString = dhcpString.TrimEnd(delimiter);
		}
		/// <summary>
		/// Walks Guest.Net. Each NIC with DnsConfig adds one DHCP flag and its DNS addresses, and
		/// every NIC adds all of its IP addresses, with trailing spaces trimmed. Any exception is
		/// swallowed and the outputs keep what was gathered before it. All three arrays are always
		/// non-null, and they are empty when Net is null.
		/// </summary>
		public void GetNetworkInfos(out string[] ipAddresses, out string[] dnsIPAddresses, out bool[] dhcp)
		{
			var returnIPAddresses = new List<string>();
			var returnDhcp = new List<bool>();
			var returnDnsIPAddresses = new List<string>();

			try
			{
				// Guest builds its wrapper on first read, so only Net itself can be null here.
				var guestNetworkInfo = this.Guest.Net;

				if (guestNetworkInfo != null)
				{
					foreach (var guestInfoNetwork in guestNetworkInfo)
					{
						//DNS/DHCP info
						var dnsConfig = guestInfoNetwork.DnsConfig;
						// NICs without DnsConfig add no DHCP flag, so the flag count can be
						// smaller than the NIC count.
						if (dnsConfig != null)
						{
							returnDhcp.Add(dnsConfig.Dhcp);

							if (dnsConfig.IpAddress != null)
							{
								foreach (var dnsIPAddress in dnsConfig.IpAddress)
								{
									returnDnsIPAddresses.Add(dnsIPAddress.TrimEnd(' '));
								}
							}
						}

						//IP Address info
						var ipAddressesRaw = guestInfoNetwork.IpAddress;
						if (ipAddressesRaw != null)
						{
							foreach (var ipAddressRaw in ipAddressesRaw)
							{
								string ipAddress = ipAddressRaw;
								// A null entry throws on TrimEnd; the catch below then ends
								// collection for this NIC and all later ones.
								returnIPAddresses.Add(ipAddress.TrimEnd(' '));
							}
						}

					}
				}
			}
			catch
			{
			}

			ipAddresses = returnIPAddresses.ToArray();
			dhcp = returnDhcp.ToArray();
			dnsIPAddresses = returnDnsIPAddresses.ToArray();
		}
	}
	/// <summary>
	/// Typed getters over configuration paths of the same ObjectContent. Most paths sit under
	/// config, but Name reads the top-level name and Template reads summary.config.template.
	/// </summary>
	public class ElreRixVirtualMachineConfigInfo
	{
		public ObjectContent VirtualMachineObject { get; private set; }

		public ElreRixVirtualMachineConfigInfo(ObjectContent virtualMachineObject)
		{
			VirtualMachineObject = virtualMachineObject;
		}

		public static class PropertyPaths
		{
			public const string config = "config";

			public static readonly string name = "name";
			public static readonly string guestId = "config.guestId";
			public static readonly string alternateGuestName = "config.alternateGuestName";
			public static readonly string bootOptions = "config.bootOptions";
			public static readonly string annotation = "config.annotation";
			public static readonly string changeVersion = "config.changeVersion";
			public static readonly string guestFullName = "config.guestFullName";
			public static readonly string uuid = "config.uuid";
			public static readonly string instanceUuid = "config.instanceUuid";
			public static readonly string vmPathName = "config.files.vmPathName";
			public static readonly string version = "config.version";
			public static readonly string template = "summary.config.template";
			public static readonly string flags = "config.flags";
			public static readonly string extraConfig = "config.extraConfig";
			/// <summary>
			/// All lists every path field but not the config constant. It must stay below those
			/// fields, because static initializers run in textual order.
			/// </summary>
			public static readonly string[] All = new string[]
			{
				name,
				guestId,
				alternateGuestName,
				bootOptions,
				annotation,
				changeVersion,
				guestFullName,
				uuid,
				instanceUuid,
				vmPathName,
				version,
				template,
				flags,
				extraConfig,
			};
		}

		public string Name { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.name); } }
		public string GuestID { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.guestId); } }
		public string AlternateGuestName { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.alternateGuestName); } }
		public VirtualMachineBootOptions BootOptions { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<VirtualMachineBootOptions>(VirtualMachineObject, PropertyPaths.bootOptions); } }
		public string Annotation { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.annotation); } }
		public string ChangeVersion { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.changeVersion); } }
		public string GuestFullName { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.guestFullName); } }
		public string UUID { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.uuid); } }
		public string InstanceUuid { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.instanceUuid); } }
		public string VmPathName { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.vmPathName); } }
		public string Version { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.version); } }
		public bool Template { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<bool>(VirtualMachineObject, PropertyPaths.template); } }
		public VirtualMachineFlagInfo Flags { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<VirtualMachineFlagInfo>(VirtualMachineObject, PropertyPaths.flags); } }
		public OptionValue[] ExtraConfig { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<OptionValue[]>(VirtualMachineObject, PropertyPaths.extraConfig); } }
	}
	/// <summary>
	/// Typed getters over paths under guest, read afresh on each access.
	/// </summary>
	public class ElreRixVirtualMachineGuestInfo
	{
		public ObjectContent VirtualMachineObject { get; private set; }

		public ElreRixVirtualMachineGuestInfo(ObjectContent virtualMachineObject)
		{
			VirtualMachineObject = virtualMachineObject;
		}

		public static class PropertyPaths
		{
			public const string guest = "guest";

			public static readonly string disk = "guest.disk";
			public static readonly string guestFamily = "guest.guestFamily";
			public static readonly string guestFullName = "guest.guestFullName";
			public static readonly string guestId = "guest.guestId";
			public static readonly string guestState = "guest.guestState";
			public static readonly string hostName = "guest.hostName";
			public static readonly string ipAddress = "guest.ipAddress";
			public static readonly string net = "guest.net";
			public static readonly string screen = "guest.screen";
			public static readonly string toolsStatus = "guest.toolsStatus";
			public static readonly string toolsVersion = "guest.toolsVersion";
			/// <summary>
			/// All covers every path field but not the guest constant.
			/// </summary>
			public static readonly string[] All = new string[]
			{
				disk,
				guestFamily,
				guestFullName,
				guestId,
				guestState,
				hostName,
				ipAddress,
				net,
				screen,
				toolsStatus,
				toolsVersion,
			};
		}

		public GuestDiskInfo[] Disk { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<GuestDiskInfo[]>(VirtualMachineObject, PropertyPaths.disk); } }
		public string GuestFamily { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.guestFamily); } }
		public string GuestFullName { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.guestFullName); } }
		public string GuestId { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.guestId); } }
		public string GuestState { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.guestState); } }
		public string HostName { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.hostName); } }
		public string IPAddress { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.ipAddress); } }
		public GuestNicInfo[] Net { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<GuestNicInfo[]>(VirtualMachineObject, PropertyPaths.net); } }
		public GuestScreenInfo Screen { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<GuestScreenInfo>(VirtualMachineObject, PropertyPaths.screen); } }
		public VirtualMachineToolsStatus ToolsStatus { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<VirtualMachineToolsStatus>(VirtualMachineObject, PropertyPaths.toolsStatus); } }
		public string ToolsVersion { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<string>(VirtualMachineObject, PropertyPaths.toolsVersion); } }
	}
	/// <summary>
	/// Typed getters over runtime paths; ToolsInstallerMounted is the only one that reads under
	/// summary.runtime.
	/// </summary>
	public class ElreRixVirtualMachineRuntimeInfo
	{
		public ObjectContent VirtualMachineObject { get; private set; }

		public ElreRixVirtualMachineRuntimeInfo(ObjectContent virtualMachineObject)
		{
			VirtualMachineObject = virtualMachineObject;
		}

		public static class PropertyPaths
		{
			public const string runtime = "runtime";

			public static readonly string connectionState = "runtime.connectionState";
			public static readonly string host = "runtime.host";
			public static readonly string maxCpuUsage = "runtime.maxCpuUsage";
			public static readonly string maxMemoryUsage = "runtime.maxMemoryUsage";
			public static readonly string numMksConnections = "runtime.numMksConnections";
			public static readonly string powerState = "runtime.powerState";
			public static readonly string suspendInterval = "runtime.suspendInterval";
			public static readonly string toolsInstallerMounted = "summary.runtime.toolsInstallerMounted";
			/// <summary>
			/// All covers every path field but not the runtime constant.
			/// </summary>
			public static readonly string[] All = new string[]
			{
				connectionState,
				host,
				maxCpuUsage,
				maxMemoryUsage,
				numMksConnections,
				powerState,
				suspendInterval,
				toolsInstallerMounted,
			};
		}
		public VirtualMachineConnectionState ConnectionState { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<VirtualMachineConnectionState>(VirtualMachineObject, PropertyPaths.connectionState); } }
		public ManagedObjectReference Host { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(VirtualMachineObject, PropertyPaths.host); } }
		public int MaxCpuUsage { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<int>(VirtualMachineObject, PropertyPaths.maxCpuUsage); } }
		public int MaxMemoryUsage { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<int>(VirtualMachineObject, PropertyPaths.maxMemoryUsage); } }
		public int NumMksConnections { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<int>(VirtualMachineObject, PropertyPaths.numMksConnections); } }
		public VirtualMachinePowerState PowerState { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<VirtualMachinePowerState>(VirtualMachineObject, PropertyPaths.powerState); } }
		public Int64 SuspendInterval { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<Int64>(VirtualMachineObject, PropertyPaths.suspendInterval); } }
		public bool ToolsInstallerMounted { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<bool>(VirtualMachineObject, PropertyPaths.toolsInstallerMounted); } }
	}
	/// <summary>
	/// Typed getters for the current snapshot reference and the root snapshot trees; All omits the
	/// snapshot constant.
	/// </summary>
	public class ElreRixVirtualMachineSnapshotInfo
	{
		public ObjectContent VirtualMachineObject { get; private set; }

		public ElreRixVirtualMachineSnapshotInfo(ObjectContent virtualMachineObject)
		{
			VirtualMachineObject = virtualMachineObject;
		}

		public static class PropertyPaths
		{
			public const string snapshot = "snapshot";
			public static readonly string currentSnapshot = "snapshot.currentSnapshot";
			public static readonly string rootSnapshotList = "snapshot.rootSnapshotList";
			public static readonly string[] All = new string[]
			{
				currentSnapshot,
				rootSnapshotList,
			};
		}

		public ManagedObjectReference CurrentSnapshot { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(VirtualMachineObject, PropertyPaths.currentSnapshot); } }
		public VirtualMachineSnapshotTree[] RootSnapshotList { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<VirtualMachineSnapshotTree[]>(VirtualMachineObject, PropertyPaths.rootSnapshotList); } }
	}
	/// <summary>
	/// Typed getter for per-datastore usage; All holds only perDatastoreUsage, not the storage
	/// constant.
	/// </summary>
	public class ElreRixVirtualMachineStorageInfo
	{
		public ObjectContent VirtualMachineObject { get; private set; }

		public ElreRixVirtualMachineStorageInfo(ObjectContent virtualMachineObject)
		{
			VirtualMachineObject = virtualMachineObject;
		}

		public static class PropertyPaths
		{
			public const string storage = "storage";
			public static readonly string perDatastoreUsage = "storage.perDatastoreUsage";
			public static readonly string[] All = new string[]
			{
				perDatastoreUsage,
			};
		}

		public VirtualMachineUsageOnDatastore[] PerDatastoreUsage { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<VirtualMachineUsageOnDatastore[]>(VirtualMachineObject, PropertyPaths.perDatastoreUsage); } }
	}
}
