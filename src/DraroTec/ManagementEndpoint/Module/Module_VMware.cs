/*
 * Lists virtual machines from a VMware inventory as rows of a tabular response, or returns two
 * fixed sample rows instead. HandleRequest declares the base columns and reads the module's
 * command arguments to choose the live path or the sample path. It then runs that path and records
 * the number of rows added. GetVirtualMachines opens a service connection and loads datacenters,
 * folders, hosts and virtual apps once, then walks the machines with skip and take. It reads each
 * property in its own guarded block, so a missing value leaves a default instead of dropping the
 * row, and it disconnects in a finally block once connected. GetSnapshotCount and CountSnapshots
 * total each machine's snapshot tree recursively.
 */
using System;
using CytaTro.Server.DraroTec;
using DallaRexLibrary;
using ElreRix;
using DraroTec.ManagementEndpoint.Module;
using DraroTec.ManagementEndpoint.Module.VMware;

namespace DraroTec.ManagementEndpoint.Module
{
	/// <summary>
	/// Module_VMware
	/// </summary>
	internal class Module_VMware : VMwareModuleBase
	{

		/// <summary>
		/// Name
		/// </summary>
		public override string Name
		{
			// Constant module name; every read returns the same literal.
			get
			{
				// Result
				return "VMware";
			}
		}

		/// <summary>
		/// Tag
		/// </summary>
		private static readonly string TagVCenter = "VCENTER";

        /// <summary>
        /// Tag
        /// </summary>
        private static readonly string TagHost = "HOST";

        /// <summary>
        /// Constructor
        /// </summary>
        public Module_VMware()
		{
            // Add
            base.Commands.Add(new RalteBexModuleCommandArgument(TagVCenter, "VCenter", false, "", true));
			// Both arguments are registered once per instance. HandleRequest later finds them by
			// Tag, not by position, so their order here does not matter to it.
			base.Commands.Add(new RalteBexModuleCommandArgument(TagHost, "Host", false, "Optional, host identifier if managing a host not vCenter or not wanting to use the default host for the connection.", true));
        }

        /// <summary>
        /// Handle request
        /// </summary>
        /// <param name="request">Request</param>
        /// <param name="responseBuilder">Response builder</param>
        public override void HandleRequest(DraroTecRequest request, ResponseBuilder responseBuilder)
		{
			// Base
			base.HandleRequest(request, responseBuilder);

			// Sample data
			bool sampleData = false;

			// Columns
			responseBuilder.AddColumn(StringTable.Get(19464), StringTable.Get(19464), typeof(string), false, false);
			// Each AddColumn call in this block appends one column, 36 in all, and fixes the order
			// that every AddRow array must follow position by position. One more column is
			// appended later, so each row carries 37 values, the last being request.ServerName.
			// Reordering or removing a column here without changing both row builders shifts every
			// later value into the wrong column.
			responseBuilder.AddColumn(StringTable.Get(19865), StringTable.Get(20079), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(20092), StringTable.Get(20081), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19715), StringTable.Get(19729), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19942), StringTable.Get(19959), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(20037), StringTable.Get(20049), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(20030), StringTable.Get(20022), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19910), StringTable.Get(19920), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19903), StringTable.Get(19893), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19355), StringTable.Get(19561), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19582), StringTable.Get(19582), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19573), StringTable.Get(19535), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19520), StringTable.Get(19520), typeof(TimeSpan), false, false);
			responseBuilder.AddColumn(StringTable.Get(19996), StringTable.Get(19987), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(20193), StringTable.Get(20214), typeof(int), false, false);
			responseBuilder.AddColumn(StringTable.Get(19545), StringTable.Get(19501), typeof(int), false, false);
			responseBuilder.AddColumn(StringTable.Get(19491), StringTable.Get(19508), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(20161), StringTable.Get(20176), typeof(long), false, false);
			responseBuilder.AddColumn(StringTable.Get(20157), StringTable.Get(20109), typeof(long), false, false);
			responseBuilder.AddColumn(StringTable.Get(20127), StringTable.Get(20335), typeof(long), false, false);
			responseBuilder.AddColumn(StringTable.Get(20345), StringTable.Get(20303), typeof(long), false, false);
			responseBuilder.AddColumn(StringTable.Get(19463), StringTable.Get(19472), typeof(int), false, false);
			responseBuilder.AddColumn(StringTable.Get(19681), StringTable.Get(19696), typeof(long), false, false);
			responseBuilder.AddColumn(StringTable.Get(19382), StringTable.Get(19336), typeof(long), false, false);
			responseBuilder.AddColumn(StringTable.Get(19357), StringTable.Get(19357), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19612), StringTable.Get(19814), typeof(bool), false, false);
			responseBuilder.AddColumn(StringTable.Get(19834), StringTable.Get(19779), typeof(int), false, false);
			responseBuilder.AddColumn(StringTable.Get(20316), StringTable.Get(20257), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(20276), StringTable.Get(20238), typeof(int), false, false);
			responseBuilder.AddColumn(StringTable.Get(19630), StringTable.Get(19618), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19633), StringTable.Get(19595), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19802), StringTable.Get(19754), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19764), StringTable.Get(19764), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19650), StringTable.Get(19650), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(19671), StringTable.Get(19671), typeof(string), false, false);
			responseBuilder.AddColumn(StringTable.Get(20250), StringTable.Get(20250), typeof(string), false, false);

			// Arguments
			foreach (RalteBexModuleCommandArgument argument in base.Commands)
			{
				// VCenter
				if (argument.Tag == TagVCenter)
				{
					// Value
					argument.GetValue(request.Parameters);
				}
				else if (argument.Tag == TagHost)
				{
					// Value
					try
					{
						// The value of the argument tagged TagHost is converted to a bool, and it
						// decides the path: true selects the sample rows and anything else selects
						// the live listing. Any exception from reading or converting the value is
						// caught below and treated as false.
						sampleData = Convert.ToBoolean(argument.GetValue(request.Parameters));
					}
					catch
					{
						sampleData = false;
					}
				}
			}

			// Take
			long takeCount = request.Take;

			// Output
			int result;
			// Take is read before branching, but only the live path uses it. The sample path
			// ignores Skip and Take, appends its own extra column and always adds exactly two rows
			// of 37 values.
			if (!sampleData)
			{
				// Execute
				result = this.GetVirtualMachines(request, responseBuilder, takeCount, HostName, Port);
			}
			else
			{
				// Column
				responseBuilder.AddColumn(StringTable.Get(20243), StringTable.Get(20243), typeof(string), true, false);

				// Sample
				result = this.GetSampleVirtualMachines(request, responseBuilder);
			}

			// Update
			responseBuilder.SetResultCount(result);
        }

		/// <summary>
		/// Get sample virtual machines
		/// </summary>
		/// <param name="request">Request</param>
		/// <param name="responseBuilder">Response builder</param>
		/// <returns>Count</returns>
		private int GetSampleVirtualMachines(DraroTecRequest request, ResponseBuilder responseBuilder)
		{
			// Add
			responseBuilder.AddRow(new object[]
			{
				StringTable.Get(20448), StringTable.Get(20474), StringTable.Get(20464), StringTable.Get(20424), StringTable.Get(20438), StringTable.Get(20438),
				StringTable.Get(20395), StringTable.Get(20390), StringTable.Get(20356), StringTable.Get(20358), StringTable.Get(20586), StringTable.Get(20545),
				StringTable.Get(20546), StringTable.Get(20566), StringTable.Get(20537), StringTable.Get(20532), StringTable.Get(20531),
				20, 621, 21, 597, 3, 18425643720L, 18425643720L,
				StringTable.Get(20485), StringTable.Get(20395), StringTable.Get(20506), StringTable.Get(20497),
				0,
				StringTable.Get(20612), StringTable.Get(20610), StringTable.Get(20634), StringTable.Get(20356), StringTable.Get(20846), StringTable.Get(20843), StringTable.Get(20843),
				request.ServerName
			});

			// Add
			responseBuilder.AddRow(new object[]
			{
				StringTable.Get(20857), StringTable.Get(20474), StringTable.Get(20805), StringTable.Get(20830), "", "",
				"", "", StringTable.Get(20774), StringTable.Get(20768), StringTable.Get(20741), StringTable.Get(20545),
				StringTable.Get(20960), StringTable.Get(20980), StringTable.Get(20959), StringTable.Get(20532), StringTable.Get(20531),
				0, 375, 4, 352, 0, 38831471357L, 21669427143L,
				"", StringTable.Get(20954), "", "",
				1,
				StringTable.Get(20944), StringTable.Get(20910), StringTable.Get(20634), StringTable.Get(20902), StringTable.Get(20896), StringTable.Get(20924), StringTable.Get(20924),
				request.ServerName
			});

			// Result
			return 2;
		}

		/// <summary>
		/// Get virtual machines
		/// </summary>
		/// <param name="request">Request</param>
		/// <param name="responseBuilder">Response builder</param>
		/// <param name="takeCount">Take count</param>
		/// <param name="hostName">Host name</param>
		/// <param name="port">Port</param>
		/// <returns>Count</returns>
		private int GetVirtualMachines(DraroTecRequest request, ResponseBuilder responseBuilder, long takeCount, string hostName, int port)
		{
			// Paths
			string folderPath = null;
			// These path strings are declared outside the machine loop and passed by ref, so
			// whatever one machine leaves in them is the starting value for the next machine's
			// call.
			string datacenterPath = null;
			string resourcePoolPath = null;
			string hostPath = null;

			// Counters
			int skipCount = 0;
			// skipCount counts machines passed over and count counts rows added. count is returned
			// and becomes the result count, so it reflects this page rather than the inventory
			// size. columnAdded makes sure the extra column is appended only once.
			int count = 0;
			bool columnAdded = false;

			// service is declared outside the try so the finally block can reach it. If
			// CreateService throws, service stays null and no disconnect is attempted.
			ElreRixService service = null;
			try
			{
				// Service
				service = CreateService(hostName, port, request, ConnectionSettings);

				// Inventory
				ElreRixDatacenter[] datacenters = service.GetDatacenters();
				ElreRixFolder[] folders = service.GetFolders();
				ElreRixHostSystem[] hostSystems = service.GetHostSystems();
				// Virtual apps are optional: if fetching them throws, the empty array stays, so
				// the host and datacenter lookup still runs, just without any apps.
				ElreRixVirtualApp[] virtualApps = new ElreRixVirtualApp[0];
				try
				{
					virtualApps = service.GetVirtualApps();
				}
				catch
				{
				}

				// Virtual machines
				ElreRixVirtualMachine[] virtualMachines = service.GetVirtualMachines();
				// A null machine list yields no rows and a result of 0 instead of an exception.
				if (virtualMachines != null)
				{
					foreach (ElreRixVirtualMachine virtualMachine in virtualMachines)
					{
						// Skip
						if (request.Skip != 0L && skipCount < request.Skip)
						{
							// A Skip or Take of 0 means no limit. With 10 machines, Skip 2 and
							// Take 3, the first two are passed over while skipCount goes from 0 to
							// 2, and the next three become rows. The sixth then meets count >= 3
							// and ends the loop. skipCount also grows for each added row, which
							// keeps it at or above Skip so this test stays false.
							skipCount++;
							continue;
						}

						// Take
						if (takeCount != 0L && count >= takeCount)
						{
							// break rather than continue, since once take is reached no later
							// machine can be added.
							break;
						}

						// Uuid
						string uuid = string.Empty;
						// Each property is read in its own try with an empty catch. A failed read,
						// for example through a null Config, leaves that field at its default and
						// the row is still produced.
						try
						{
							uuid = virtualMachine.Config.Uuid;
						}
						catch
						{
						}

						// Guest host name
						string guestHostName = string.Empty;
						try
						{
							guestHostName = virtualMachine.Guest.HostName;
						}
						catch
						{
						}

						// Guest IP address
						string guestIpAddress = string.Empty;
						try
						{
							guestIpAddress = virtualMachine.Guest.IpAddress;
						}
						catch
						{
						}

						// Paths
						virtualMachine.GetInventoryPaths(';', ref folderPath, ref datacenterPath, ref resourcePoolPath);

						// Reference
						string reference = string.Empty;
						try
						{
							reference = virtualMachine.MoRef.Value;
						}
						catch
						{
						}

						// Name
						string name = string.Empty;
						try
						{
							name = virtualMachine.Name;
						}
						catch
						{
						}

						// Status
						string status = string.Empty;
						try
						{
							// Enum values are stored as their names through ToString.
							ManagedEntityStatus overallStatus = virtualMachine.OverallStatus;
							status = overallStatus.ToString();
						}
						catch
						{
						}

						// Guest full name
						string guestFullName = string.Empty;
						try
						{
							guestFullName = virtualMachine.Config.GuestFullName;
						}
						catch
						{
						}

						// Guest id
						string guestId = string.Empty;
						try
						{
							guestId = virtualMachine.Config.GuestId;
						}
						catch
						{
						}

						// Hardware version
						string hardwareVersion = string.Empty;
						try
						{
							hardwareVersion = virtualMachine.Config.Version.Replace(StringTable.Get(20912), "");
						}
						catch
						{
						}

						// Uptime
						string uptime = string.Empty;
						try
						{
							// The seconds become a TimeSpan, which is then formatted with a table
							// format string. For example, 3725 seconds is 1 hour, 2 minutes and 5
							// seconds.
							int uptimeSeconds = virtualMachine.Summary.QuickStats.UptimeSeconds;
							int seconds = int.Parse(uptimeSeconds.ToString());
							TimeSpan uptimeSpan = new TimeSpan(0, 0, 0, seconds);
							uptime = uptimeSpan.ToString(StringTable.Get(20879));
						}
						catch
						{
						}

						// Tools version
						string toolsVersionText = string.Empty;
						try
						{
							string toolsVersion = virtualMachine.Guest.ToolsVersion;
							// A null tools version becomes empty, so the lookup and the Equals
							// comparisons below run on a string instead of throwing.
							if (toolsVersion == null)
							{
								toolsVersion = string.Empty;
							}
							VMwareVersion version = VMwareVersion.Find(VMwareVersion.ToolsVersions, toolsVersion);
							if (version == null)
							{
								// When the version is not in the known list, two specific raw
								// values map to fixed texts. Any other value is shown as a table
								// prefix followed by the raw version.
								if (toolsVersion.Equals(StringTable.Get(20892)))
								{
									toolsVersionText = StringTable.Get(20881);
								}
								else if (toolsVersion.Equals(StringTable.Get(21112)))
								{
									toolsVersionText = StringTable.Get(21114);
								}
								else
								{
									toolsVersionText = StringTable.Get(21106) + toolsVersion;
								}
							}
							else
							{
								// When the version is found, the raw version is kept if the entry
								// has no name; otherwise the text is a prefix plus the name.
								// Outdated entries get a suffix appended either way.
								toolsVersionText = string.IsNullOrEmpty(version.Name) ? toolsVersion : StringTable.Get(21056) + version.Name;
								if (version.IsOutdated)
								{
									toolsVersionText = toolsVersionText + StringTable.Get(21038);
								}
							}
						}
						catch
						{
						}

						// Max CPU usage
						string maxCpuUsage = string.Empty;
						try
						{
							int value = virtualMachine.Runtime.MaxCpuUsage;
							maxCpuUsage = value.ToString();
						}
						catch
						{
						}

						// Max memory usage
						string maxMemoryUsage = string.Empty;
						try
						{
							int value = virtualMachine.Runtime.MaxMemoryUsage;
							maxMemoryUsage = value.ToString();
						}
						catch
						{
						}

						// Power state
						string powerState = string.Empty;
						try
						{
							VirtualMachinePowerState state = virtualMachine.Runtime.PowerState;
							powerState = state.ToString();
						}
						catch
						{
						}

						// Quick stats
						long cpuUsage = 0L;
						long cpuEntitlement = 0L;
						long guestMemoryUsage = 0L;
						long hostMemoryUsage = 0L;
						// The four quick stats are read only when the power state text equals one
						// particular table string; otherwise they stay 0. The reads run in order,
						// so if one throws, those already read keep their values and the rest stay
						// 0.
						if (powerState == StringTable.Get(21027))
						{
							try
							{
								int value = virtualMachine.Summary.QuickStats.OverallCpuUsage;
								cpuUsage = long.Parse(value.ToString());
								value = virtualMachine.Summary.QuickStats.StaticCpuEntitlement;
								cpuEntitlement = long.Parse(value.ToString());
								value = virtualMachine.Summary.QuickStats.GuestMemoryUsage;
								guestMemoryUsage = long.Parse(value.ToString());
								value = virtualMachine.Summary.QuickStats.HostMemoryUsage;
								hostMemoryUsage = long.Parse(value.ToString());
							}
							catch
							{
							}
						}

						// Percent
						int cpuPercent = 0;
						if (cpuEntitlement > 0L)
						{
							// Float division, then truncation toward zero. The value stays 0 when
							// entitlement is 0, which avoids dividing by zero. Usage 599 over
							// entitlement 600 gives 99.83, stored as 99; usage above entitlement
							// gives more than 100.
							cpuPercent = (int)((float)cpuUsage / (float)cpuEntitlement * 100f);
						}

						// Storage
						long provisioned = 0L;
						long committed = 0L;
						try
						{
							foreach (VirtualMachineUsageOnDatastore usage in virtualMachine.Storage.PerDatastoreUsage)
							{
								// Sums over every datastore the machine uses: provisioned adds
								// committed plus uncommitted, and committed adds committed only.
								// Two datastores with 10/5 and 20/0 give provisioned 35 and
								// committed 30. A failure leaves whatever sums were reached.
								provisioned += usage.Committed + usage.Uncommitted;
								committed += usage.Committed;
							}
						}
						catch
						{
						}

						// Notes
						string notes = string.Empty;
						try
						{
							notes = virtualMachine.Config.Annotation;
						}
						catch
						{
						}

						// Extra config
						string firstOption = StringTable.Get(21045);
						string secondOption = string.Empty;
						string protectedOption = string.Empty;
						try
						{
							// If Config or ExtraConfig is null, the foreach throws and the catch
							// leaves all three options at their defaults: a table default for the
							// first and empty for the other two. When a key appears more than
							// once, the later entry wins. Null option values become empty through
							// the concatenation with string.Empty.
							ElreRixVirtualMachineConfigInfo config = virtualMachine.Config;
							OptionValue[] extraConfig = config?.ExtraConfig;
							foreach (OptionValue option in extraConfig)
							{
								if (option.Key == StringTable.Get(21043))
								{
									firstOption = option.Value?.ToString() + string.Empty;
								}
								else if (option.Key == StringTable.Get(21013))
								{
									secondOption = option.Value?.ToString() + string.Empty;
								}
								else if (option.Key == StringTable.Get(21218))
								{
									// The value under this key goes through the shared interface's
									// Decrypt before it is stored. If that call throws, the catch
									// leaves this option and any options not yet reached at their
									// current values.
									LanvaLorInterface securityInterface = LanvaLorInterface.GetInstance();
									protectedOption = securityInterface.Decrypt(option.Value?.ToString() + string.Empty, true, string.Empty);
								}
							}
						}
						catch
						{
						}

						// Snapshots
						int snapshotCount = -1;
						// -1 marks a failed snapshot read, distinct from 0, which GetSnapshotCount
						// returns when the machine has no snapshot info.
						try
						{
							snapshotCount = this.GetSnapshotCount(virtualMachine);
						}
						catch
						{
						}

						// Host and datacenter
						ElreRixHostSystem hostSystem = null;
						// The datacenter name, host name and host path all default to the same
						// table string, and that default stays when the lookup fails or returns
						// null items. The lookup is given the arrays loaded before the loop.
						string datacenterName = StringTable.Get(21191);
						try
						{
							Tuple<ElreRixHostSystem, ElreRixDatacenter> location = virtualMachine.GetHostAndDatacenter(folders, datacenters, hostSystems, virtualApps);
							if (location.Item1 != null)
							{
								hostSystem = location.Item1;
							}
							if (location.Item2 != null)
							{
								datacenterName = location.Item2.Name;
							}
						}
						catch
						{
						}

						// Host name
						string hostSystemName = StringTable.Get(21191);
						try
						{
							if (hostSystem != null)
							{
								hostSystemName = hostSystem.Name + string.Empty;
							}
						}
						catch
						{
						}

						// Host path
						string hostSystemPath = StringTable.Get(21191);
						try
						{
							if (hostSystem != null)
							{
								// hostPath is shared across machines, like the inventory paths.
								// Its value is copied only when non-empty; otherwise the default
								// stays.
								hostSystem.GetPath(';', ref hostPath);
								if (!string.IsNullOrEmpty(hostPath))
								{
									hostSystemPath = hostPath;
								}
							}
						}
						catch
						{
						}

						// Host product
						string productName = string.Empty;
						string productVersion = string.Empty;
						string productBuild = string.Empty;
						string hostOption = string.Empty;
						// Host product fields and the host option are read without try blocks, so
						// an exception here is not swallowed. It leaves the loop and is rethrown
						// by the outer catch after the finally block disconnects. The option
						// search stops at the first matching key.
						if (hostSystem != null && hostSystem.Config != null)
						{
							if (hostSystem.Config.Product != null)
							{
								productName = hostSystem.Config.Product.Name + string.Empty;
								productVersion = hostSystem.Config.Product.Version + string.Empty;
								productBuild = hostSystem.Config.Product.Build + string.Empty;
							}
							if (hostSystem.Config.Option != null)
							{
								OptionValue[] hostOptions = hostSystem.ConfigInfo.Option;
								foreach (OptionValue option in hostOptions)
								{
									if (option.Key == StringTable.Get(21209))
									{
										hostOption = option.Value?.ToString() + string.Empty;
										break;
									}
								}
							}
						}

						// Column
						if (!columnAdded)
						{
							// The extra column is appended just before the first row, so it exists
							// only when at least one machine reaches this point. With no rows,
							// only the 36 base columns are present. Its fourth argument is true,
							// unlike the base columns.
							responseBuilder.AddColumn(StringTable.Get(21155), StringTable.Get(21155), typeof(string), true, false);
							columnAdded = true;
						}

						// Add
						responseBuilder.AddRow(new object[]
						{
							name, status, guestHostName, uuid, guestIpAddress, folderPath, resourcePoolPath, datacenterPath, reference,
							guestFullName, guestId, hardwareVersion, uptime, toolsVersionText, maxCpuUsage, maxMemoryUsage, powerState,
							cpuUsage, cpuEntitlement, guestMemoryUsage, hostMemoryUsage, cpuPercent, provisioned, committed,
							notes, firstOption, secondOption, protectedOption, snapshotCount,
							productName, productVersion, productBuild, hostOption, datacenterName, hostSystemName, hostSystemPath,
							request.ServerName
						});

						// count advances only here, after AddRow, so skipped machines and machines
						// cut off by take are never counted.
						count++;
						skipCount++;
					}
				}
			}
			catch (Exception ex)
			{
				// For this one message the inner exception is rethrown with its own stack trace, so
				// the caller sees the underlying cause. All other errors propagate unchanged.
				if (ex.Message == StringTable.Get(21129))
				{
					if (ex.InnerException != null)
					{
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
					}
					throw;
				}
				throw;
			}
			finally
			{
				// Disconnect, whether the listing finished or threw
				service?.Disconnect(StringTable.Get(21168));
			}

			// Result
			return count;
		}

		/// <summary>
		/// Get snapshot count
		/// </summary>
		/// <param name="virtualMachine">Virtual machine</param>
		/// <returns>Count</returns>
		private int GetSnapshotCount(ElreRixVirtualMachine virtualMachine)
		{
			// A machine without snapshot info passes null, which CountSnapshots turns into 0.
			ElreRixVirtualMachineSnapshotInfo snapshot = virtualMachine.Snapshot;
			VirtualMachineSnapshotTree[] rootSnapshots = snapshot == null ? null : snapshot.RootSnapshotList;
			return this.CountSnapshots(rootSnapshots);
		}

		/// <summary>
		/// Count snapshots
		/// </summary>
		/// <param name="snapshots">Snapshots</param>
		/// <returns>Count</returns>
		private int CountSnapshots(VirtualMachineSnapshotTree[] snapshots)
		{
			// A null list at any depth counts as 0, which also ends the recursion at nodes whose
			// child list is null.
			if (snapshots == null)
			{
				return 0;
			}

			int childCount = 0;
			foreach (VirtualMachineSnapshotTree snapshot in snapshots)
			{
				childCount += this.CountSnapshots(snapshot.ChildSnapshotList);
			}

			// Each level counts its own nodes plus all of their descendants. With two roots, the
			// first having one child that itself has one child, the total is 2 + (1 + (1 + 0)) =
			// 4.
			return snapshots.Length + childCount;
		}
    }
}
