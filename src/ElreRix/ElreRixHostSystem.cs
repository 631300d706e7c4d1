/*
 * Wraps one host's ObjectContent: the reference properties read their path on every access, and
 * Config builds a host config wrapper once and keeps it. Two helpers turn the datastore references
 * and the virtual NIC addresses into delimited strings, and GetNetworkInfosAsStrings runs
 * GetNetworkInfos and joins what it returns.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElreRix
{
	public class ElreRixHostSystem : ElreRixManagedEntity
	{
		public ElreRixHostSystem(ObjectContent datacenterObject) : base(datacenterObject)
		{

		}

		public static class PropertyPaths
		{
			public const string hostsystem = "hostsystem";


			public static readonly string datastore = "datastore";
			public static readonly string datastoreBrowser = "datastoreBrowser";
			public static readonly string network = "network";
			public const string serviceSystem = "configManager.serviceSystem";
			public static readonly string vm = "vm";
			/// <summary>
			/// All is the list of paths to request. It adds a literal "hardware" path that no
			/// property here reads, and it leaves out hostsystem. The readonly fields it lists must
			/// stay above it, because static initializers run in textual order.
			/// </summary>
			public static readonly string[] All = new string[]
			{
				datastore,
				datastoreBrowser,
				network,
				"hardware",
				serviceSystem,
				vm,
			};
		}

		/// <summary>
		/// Null until Config is first read; later reads reuse the same wrapper.
		/// </summary>
		private ElreRixHostConfigInfo hausp;
		/// <summary>
		/// A null sequence gives an empty array; otherwise there is one wrapper per element, in
		/// order.
		/// </summary>
		public static ElreRixHostSystem[] HostSystemsFromObjectContents(IEnumerable<ObjectContent> objectContents)
		{
			var returnHostSystems = new List<ElreRixHostSystem>();

			if (objectContents != null)
			{
				foreach (var objectContent in objectContents)
				{
					var hostSystem = new ElreRixHostSystem(objectContent);
					returnHostSystems.Add(hostSystem);
				}
			}

			return returnHostSystems.ToArray();
		}

		public ElreRixHostConfigInfo Config 
		{
			get 
			{
				if (hausp == null)
				{
					hausp = new ElreRixHostConfigInfo(ManagedEntity);
				}
				return hausp;
			}
		}
		public ManagedObjectReference[] Datastore { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(ManagedEntity, PropertyPaths.datastore); } }
		public ManagedObjectReference[] DatastoreBrowser { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(ManagedEntity, PropertyPaths.datastoreBrowser); } }
		public ManagedObjectReference[] Network { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(ManagedEntity, PropertyPaths.network); } }
		public ManagedObjectReference ServiceSystem { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference>(ManagedEntity, "configManager.serviceSystem"); } }
		public ManagedObjectReference[] VM { get { return ElreRixPropertyHelper.GetPropertyValueOrDefault<ManagedObjectReference[]>(ManagedEntity, PropertyPaths.vm); } }
		/// <summary>
		/// Sets datastores to the host's datastore references joined with the delimiter.
		/// </summary>
		public void GetDatastores(char delimiter, ref string datastores)
		{
			// A null Datastore counts as empty and gives ""; references with values "ds-1" and
			// "ds-2" joined with ',' give "ds-1,ds-2".
			datastores = string.Join(delimiter, (Datastore ?? new ManagedObjectReference[0]).Select(datastore => datastore.Value));
		}

		public void GetNetworkInfosAsStrings(char delimiter, out string ipAddressesString)
		{
			ipAddressesString = string.Empty;
			string delimiterString = string.Empty + delimiter;
			string[] ipAddresses;

			GetNetworkInfos(out ipAddresses);

			foreach (string ipAddress in ipAddresses)
			{
				ipAddressesString += ipAddress + delimiterString;
			}
			ipAddressesString = ipAddressesString.TrimEnd(delimiter);
		}

		/// <summary>
		/// Adds one entry per virtual NIC, "" when its IP is null, with trailing spaces trimmed.
		/// Any exception is swallowed and the entries gathered so far are returned, so the array is
		/// never null.
		/// </summary>
		public void GetNetworkInfos(out string[] ipAddresses)
		{
			var returnIPAddresses = new List<string>();

			try
			{
				var hostNetworkInfo = this.Config?.Network;
				var virtualNics = hostNetworkInfo?.Vnic;

				if (virtualNics != null)
				{
					foreach (var virtualNic in virtualNics)
					{
						var ipAddressRaw = virtualNic?.Spec?.Ip?.IpAddress;

						if (ipAddressRaw == null)
						{
							ipAddressRaw = "";
						}

						string ipAddress = ipAddressRaw;
						returnIPAddresses.Add(ipAddress.TrimEnd(' '));
					}
				}
			}
			catch
			{
			}

			ipAddresses = returnIPAddresses.ToArray();
		}
	}
}
