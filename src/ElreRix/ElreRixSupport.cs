using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;


namespace ElreRix
{
	public static class ElreRixHelpers
	{
		/// <summary>
		/// Appends the fault messages embedded within a MethodFault object to a message.
		/// </summary>
		/// <param name="message">The main message.</param>
		/// <param name="methodFault">The MethodFault object.</param>
		/// <returns>The message followed by the fault messages.</returns>
		public static string EnrichErrorMessage(string message, MethodFault methodFault)
		{
			// With no fault or no fault messages, message is returned as given, even if it is
			// null.
			if (methodFault == null || methodFault.faultMessage == null)
				return message;

			// When the fault carries messages, message must be non-null and not all whitespace.
			// The separator check reads the last character, and an empty builder has none.
			StringBuilder errorMessage = new StringBuilder();

			// Append main message
			errorMessage.Append(message.TrimEnd());

			// Append fault message
			foreach (var msg in methodFault.faultMessage)
			{
				// The separator depends on the last character written so far. "Failed." + "Disk
				// full" becomes "Failed. Disk full", and "Failed" + "Disk full" becomes the same.
				// Empty fault messages still add a separator, so a later entry can follow ". . ".
				errorMessage.Append(errorMessage[errorMessage.Length - 1] == '.' ? " " : ". ");
				if (!string.IsNullOrEmpty(msg.message))
					errorMessage.Append(msg.message.TrimEnd());
			}

			return errorMessage.ToString();
		}

		/// <summary>
		/// Retrieves the error message from a LocalizedMethodFault.
		/// </summary>
		public static string ErrorMessageForException(this LocalizedMethodFault methodFault)
		{
			// The localized message is the main message, and the inner fault's messages are
			// appended after it.
			string enrichedMessage = methodFault.localizedMessage;
			MethodFault fault = methodFault.fault;
			string errMessage = EnrichErrorMessage(enrichedMessage, fault);
			return errMessage;
		}

		#region PropertyCollector Helper Methods

		/// <summary>
		/// Every SelectionSpec name must equal the name of a TraversalSpec in the same selectSet.
		/// Renaming a constant on only one side breaks that branch of the walk. VisitFolders names
		/// itself so that nested folders are followed to any depth.
		/// </summary>
		public static PropertyFilterSpec GetSearchFilterSpec(ManagedObjectReference beginEntity, PropertySpec propSpec)
		{
			#region TraversalSpec constants
			// TraversalSpec constants to follow fields methods props
			const string VisitFolders = "VisitFolders";
			const string DCHostDatastoresNetworks = "DCHostDatastoresNetworks";
			const string DCVMANDtemplates = "DCVMANDtemplates";
			const string DCVMANDvappDatastoreNetwork = "DCVMANDvappDatastoreNetwork";
			const string DCNetworks = "DCNetworks";
			const string CRHosts = "CRHosts";
			const string HostRPVMs = "HostRPVMs";

			// TraversalSpec constants to follow fields methods props
			const string folder = "Folder";
			const string childEntity = "childEntity";
			const string resourcePool = "resourcePool";
			const string host = "host";
			const string vm = "vm";
			// Only the string value is matched, so "rpToRp" must stay in step with every
			// SelectionSpec that names it.
			const string rpToRP = "rpToRp";
			const string rpToVm = "rpToVm";
			const string hostToVM = "hostToVM";
			const string vmFolder = "vmFolder";
			const string hostFolder = "hostFolder";
			const string datastoreFolder = "datastoreFolder";
			const string networkFolder = "networkFolder";
			#endregion

			var propertyFilterSpec = new PropertyFilterSpec();

			// Add PropertySpec
			propertyFilterSpec.propSet = new PropertySpec[] { propSpec };

			// Add the object and travelspec
			var spec = new ObjectSpec();
			spec.obj = beginEntity;
			// skip = false includes the starting entity itself in the results, not only what is
			// reached from it.
			spec.skip = false;

			// Setup the TraversalSpec
			spec.selectSet = new SelectionSpec[]
			{
				// Recurse through the folders
				new TraversalSpec
				{
					name = VisitFolders, type = folder, path = childEntity, skip = false,
					selectSet = new SelectionSpec[]
					{
						new SelectionSpec { name = VisitFolders }, // Recurse from current folder entity onwards
						new SelectionSpec { name = DCVMANDtemplates }, // Call datacenter traversal spec
						new SelectionSpec { name = DCHostDatastoresNetworks }, // Call datacenter traversal spec
						new SelectionSpec { name = HostRPVMs }, // Call compute resource traversal spec
						new SelectionSpec { name = CRHosts }, // Call compute resource traversal spec
						new SelectionSpec { name = hostToVM }, // Call Host Traversal Spec
						new SelectionSpec { name = rpToVm }, // Call Resource Pool traversal spec
						new SelectionSpec { name = DCVMANDvappDatastoreNetwork }, // Call datacenter traversal spec
						new SelectionSpec { name = DCNetworks } // Call datacenter traversal spec
					}
				},

				// Recurse through datacenters and collect hosts and vms
				new TraversalSpec
				{
					name = DCHostDatastoresNetworks, type = "Datacenter", path = hostFolder, skip = false,
					selectSet = new SelectionSpec[] { new SelectionSpec { name = VisitFolders } }
				},
				new TraversalSpec
				{
					name = DCVMANDtemplates, type = "Datacenter", path = vmFolder, skip = false,
					selectSet = new SelectionSpec[] { new SelectionSpec { name = VisitFolders } }
				},

				// Collect the hosts of a compute resource
				new TraversalSpec
				{
					name = CRHosts, type = "ComputeResource", path = host, skip = false
				},

				// Recurse through host resource pools and get vms
				new TraversalSpec
				{
					name = HostRPVMs, type = "ComputeResource", path = resourcePool, skip = false,
					selectSet = new SelectionSpec[]
					{
						new SelectionSpec { name = rpToRP },
						new SelectionSpec { name = rpToVm }
					}
				},

				// Recurse through resource pools
				new TraversalSpec
				{
					name = rpToRP, type = "ResourcePool", path = resourcePool, skip = false,
					selectSet = new SelectionSpec[]
					{
						new SelectionSpec { name = rpToRP },
						new SelectionSpec { name = rpToVm }
					}
				},

				// Recurse through host vms and get vms
				new TraversalSpec
				{
					name = hostToVM, type = "HostSystem", path = vm, skip = false,
					selectSet = new SelectionSpec[] { new SelectionSpec { name = VisitFolders } }
				},

				// Collect the vms of a resource pool
				new TraversalSpec
				{
					name = rpToVm, type = "ResourcePool", path = vm, skip = false
				},

				// Recurse through datacenter datastores and networks
				new TraversalSpec
				{
					name = DCVMANDvappDatastoreNetwork, type = "Datacenter", path = datastoreFolder, skip = false,
					selectSet = new SelectionSpec[] { new SelectionSpec { name = VisitFolders } }
				},
				new TraversalSpec
				{
					name = DCNetworks, type = "Datacenter", path = networkFolder, skip = false,
					selectSet = new SelectionSpec[] { new SelectionSpec { name = VisitFolders } }
				}
			};
			// A single ObjectSpec, so the walk always starts from beginEntity alone.
			propertyFilterSpec.objectSet = new ObjectSpec[] { spec };

			return propertyFilterSpec;
		}

		/// <summary>
		/// GetSpecificTaskFilterSpec
		/// </summary>
		public static PropertyFilterSpec GetSpecificTaskFilterSpec(ManagedObjectReference taskMoRef)
		{
			PropertyFilterSpec propertyFilterSpec = new PropertyFilterSpec();
			// Only info is collected, and there is no selectSet, so the filter covers just this one
			// task object.
			propertyFilterSpec.propSet = new PropertySpec[]
			{
				new PropertySpec
				{
					type = "Task",
					pathSet = new string[]
					{
						"info"
					}
				}
			};
			ObjectSpec[] objectSpecArray = new ObjectSpec[1];
			ObjectSpec objectSpec = new ObjectSpec();
			objectSpec.obj = taskMoRef;
			objectSpecArray[0] = objectSpec;
			propertyFilterSpec.objectSet = objectSpecArray;
			PropertyFilterSpec result = propertyFilterSpec;
			return result;
		}

		#endregion
	}

	#region Type Helpers

	// Helper types Object Content Dynamic Property types to aid in reading 
	// view related properties.

	public static class ElreRixPropertyHelper
	{
		/// <summary>
		/// Gets object content value with fallback to default.
		/// </summary>
		public static T GetPropertyValueOrDefault<T>(this ObjectContent objectContent, string propertyName)
		{
			// A null object, or an object with a null or empty propSet, yields default(T) for
			// every property.
			if (objectContent == null || objectContent.propSet == null || objectContent.propSet.Length == 0)
				return default(T);

			return objectContent.propSet.GetPropertyValueOrDefault<T>(propertyName);
		}

		/// <summary>
		/// Gets dynamic property value with fallback to default.
		/// </summary>
		public static T GetPropertyValueOrDefault<T>(this DynamicProperty[] propSet, string propertyName)
		{
			// Names match ignoring case and the first match wins. A missing property and one that
			// is present with a null value both give default(T), so for int, bool, long and enum
			// getters an absent value reads as 0, false or the first enum member.
			var property = propSet.FirstOrDefault(p => string.Equals(p.name, propertyName, StringComparison.InvariantCultureIgnoreCase));
			if (property == null || property.val == null)
				return default(T);

			// Return the value directly if it is of a compatible type.
			var value = property.val;
			var valueType = value.GetType();
			var resultType = typeof(T);
			// && binds tighter than ||, so the interface test only runs when T is an interface.
			// Any value that passes either test is returned without conversion.
			if (resultType.IsAssignableFrom(valueType) || resultType.IsInterface && valueType.GetInterface(resultType.FullName) != null)
				return (T)value;

			// Handle enum types that may come back as array of XmlNode objects
			if (resultType.IsEnum && value is XmlNode[])
			{
				var arrayValue = value as XmlNode[];
				if (arrayValue.Length == 2)
				{
					// First item has name "Type"
					// Second item has the enum value
					var attr = arrayValue[0] as XmlAttribute;
					if (attr != null && attr.Name != null)
					{
						var text = arrayValue[1] as XmlText;
						if (text != null && attr.Name.Equals("Type", StringComparison.InvariantCultureIgnoreCase))
						{
							// arrayValue as is deserialized does get an attribute "Type" with the type name
							// Nothing further is tested here, just try to parse the enumeration
							var typeName = attr.Value;
							// The server sends the plain type name, which names T itself; any other
							// name that Type.GetType cannot resolve is not parsed, and default(T) is
							// returned.
							var type = typeName == resultType.Name ? resultType : Type.GetType(typeName);
							if (type != null)
							{
								var txtValue = text.Value;
								// The cast to T is inside the try as well. A parse failure and a
								// cast to a different enum type both end in default(T) rather than
								// an exception.
								try
								{
									object result = Enum.Parse(type, txtValue);
									return (T)result;
								}
								catch { }
							}
						}
					}
				}
			}

			// fallback to default(T)
			return default(T);
		}
	}

	/// <summary>
	/// ElreRixFolder uses ObjectContent and adds properties
	/// </summary>
	public class ElreRixFolder : ElreRixManagedEntity
	{
		public static class PropertyPaths
		{
			public const string folder = "folder";

			// Used ObjectContent base class
			public static readonly string[] All = new string[] { };
		}

		public ElreRixFolder(ObjectContent folderObject)
		 : base(folderObject)
		{
		}

		/// <summary>
		/// Creates VMFolder array based on ObjectContent[].
		/// </summary>
		public static ElreRixFolder[] FoldersFromObjectContents(IEnumerable<ObjectContent> objectContents)
		{
			// A null sequence yields an empty array. Each element is wrapped as given, with no
			// check for null contents.
			var folders = new List<ElreRixFolder>();

			if (objectContents != null)
			{
				foreach (var objectContent in objectContents)
				{
					var folder = new ElreRixFolder(objectContent);
					folders.Add(folder);
				}
			}

			return folders.ToArray();
		}
	}

	/// <summary>
	/// Provides a view of a VappObject returned from RetrieveProperties
	/// </summary>
	public class ElreRixVirtualApp : ElreRixManagedEntity
	{
		public static class PropertyPaths
		{
			public static readonly string parentFolder = "parentFolder";

			/// <summary>
			/// From v4.1 and up
			/// </summary>
			public static readonly string parentVApp = "parentVApp";

			/// <summary>
			/// All v4.1 and up properties
			/// </summary>
			public static readonly string[] All = new[]
			{
				parentFolder, parentVApp
			};

			/// <summary>
			/// AllObjectPropertiesValidForAPIVersion
			/// </summary>
			public static string[] AllPropertiesValidForAPIVersion(Version apiVersion)
			{
				// Servers below 4.1 are asked only for parentFolder. A 4.1.0 version compares as
				// at least 4.1 and gets both paths.
				if (apiVersion >= new Version(4, 1))
					return All;
				return AllPriorToV4_1;
			}

			public static readonly string[] AllPriorToV4_1 = new[]
			{
				parentFolder
			};
		}

		public ElreRixVirtualApp(ObjectContent virtualAppObject)
		 : base(virtualAppObject)
		{
		}

		/// <summary>
		/// Creates virtualAppsObjectArray based on ObjectContent[]
		/// </summary>
		public static ElreRixVirtualApp[] VirtualAppsFromObjectContents(IEnumerable<ObjectContent> objectContents)
		{
			// A null sequence yields an empty array, and elements are wrapped without filtering.
			var virtualApps = new List<ElreRixVirtualApp>();

			if (objectContents != null)
			{
				foreach (var objectContent in objectContents)
				{
					var virtualApp = new ElreRixVirtualApp(objectContent);
					virtualApps.Add(virtualApp);
				}
			}

			return virtualApps.ToArray();
		}

		public ManagedObjectReference ParentFolder
		{
			get
			{
				return ManagedEntity.GetPropertyValueOrDefault<ManagedObjectReference>(PropertyPaths.parentFolder);
			}
		}

		public ManagedObjectReference ParentVApp
		{
			get { return ManagedEntity.GetPropertyValueOrDefault<ManagedObjectReference>(PropertyPaths.parentVApp); }
		}

		/// <summary>
		/// GetDataCenter
		/// </summary>
		public ElreRixDatacenter GetDataCenter(IEnumerable<ElreRixFolder> folders, IEnumerable<ElreRixDatacenter> datacenters, IEnumerable<ElreRixVirtualApp> virtualApps)
		{
			var parent = ParentFolder;
			// special case for nested VApps
			if (parent == null && ParentVApp != null)
			{
				// Only one level of nesting is resolved. If the parent vApp is absent from
				// virtualApps or has no parent folder, parent stays null and no datacenter is
				// returned. References are compared by Value only.
				parent = virtualApps?.FirstOrDefault(vApp => vApp.MoRef.Value == ParentVApp.Value)?.ParentFolder;
			}

			var datacenterMoRef = string.Empty;
			// The walk climbs through folders until it meets a reference typed Datacenter. folders
			// must hold every folder on the path, because a folder that is not found ends the walk
			// with no result.
			while (parent != null)
			{
				if (string.Equals(parent.type, "Datacenter", StringComparison.InvariantCultureIgnoreCase))
				{
					datacenterMoRef = parent.Value;
					break;
				}

				// folders must be non-null when a parent exists. Only virtualApps is allowed to be
				// null.
				var folder = folders.FirstOrDefault(f => f.MoRef.Value == parent.Value);
				if (folder == null)
					break;
				parent = folder.Parent;
			}

			ElreRixDatacenter datacenter = null;
			if (!string.IsNullOrEmpty(datacenterMoRef))
				datacenter = datacenters.FirstOrDefault(d => d.MoRef.Value == datacenterMoRef);

			return datacenter;
		}
	}
	#endregion
}
