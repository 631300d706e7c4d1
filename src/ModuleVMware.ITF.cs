/*
 * Implements the "list" command for cloud hosts, which writes one row per virtual machine into a
 * ResponseBuilder. HandleRequest declares 38 column titles and reads the two arguments. It then
 * either queries vCenter through ListVirtualMachines or emits two fixed sample rows through
 * ListSampleMachines, depending on whether the token argument parses as true. ListVirtualMachines
 * connects once, loads datacenters, folders, hosts, compute resources and virtual apps up front,
 * then pages through the machines, reading each property in its own try block so that a failing
 * property leaves a default instead of dropping the row. The connection is logged out in a finally
 * block, and the two CountSnapshots overloads walk the snapshot tree recursively.
 */
using System;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using DraroTec.ManagementEndpoint.Module;
using DraroTec.ManagementEndpoint.Module.VMware;
using ElreRix;

// vmware云主机
internal class DraroTecCloudHostList : DraroTecCloudHostType
{
    /// <summary>
    /// Argument names used both to register the arguments in the constructor and to match them by
    /// name in HandleRequest, so the two uses cannot drift apart.
    /// </summary>
    private static readonly string _vmware_ip_ = "vmware_ip";
    private static readonly string _cloudhost_token_ = "cloudhost_token";
    public override string Name
    {
        get { return "list"; }
    }

    public DraroTecCloudHostList()
    {
        this.Arguments.Add(new RalteBexModuleCommandArgument(_vmware_ip_, "IP address of VMware vCenter Server", false, "", true));
        // The token argument defaults to text that is not a boolean, so with no value supplied the
        // parse in HandleRequest fails and the real VMware query is used.
        this.Arguments.Add(new RalteBexModuleCommandArgument(_cloudhost_token_, "Token for cloudhost", false, "<unknown>", true));
    }

    public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
    {
        // The base handler runs before any titles are added, so the columns below come after
        // anything it sets up.
        base.HandleRequest(request, response);

        var checkCloudHostFeature = false;

        // Column order is a contract: every AddFieldData call in both listing methods must supply
        // exactly one value per title, in this order, 38 in all with KEYID last.
        response.AddFieldTitle("VM.NAME", "虚拟机名称", typeof(string), false, false, false);
        response.AddFieldTitle("VM.STATUS", "虚拟机状态", typeof(string), false, false, false);
        response.AddFieldTitle("VM.OS.TYPE", "虚拟机操作系统类型", typeof(string), false, false, false);
        response.AddFieldTitle("VM.IP", "虚拟机IP地址", typeof(string), false, false, false);
        response.AddFieldTitle("VM.HOSTNAME", "虚拟机主机名", typeof(string), false, false, false);
        response.AddFieldTitle("PATH", "虚拟机存储路径", typeof(string), false, false, false);
        response.AddFieldTitle("PARENT", "虚拟机父目录", typeof(string), false, false, false);
        response.AddFieldTitle("FOLDER", "虚拟机所属文件夹", typeof(string), false, false, false);
        response.AddFieldTitle("MOID", "虚拟机ManagedObjectReference ID", typeof(string), false, false, false);
        response.AddFieldTitle("UUID", "虚拟机全局唯一标识符", typeof(string), false, false, false);
        response.AddFieldTitle("UUID.INSTANCE", "虚拟机实例UUID", typeof(string), false, false, false);
        response.AddFieldTitle("VM.FILE", "虚拟机文件", typeof(string), false, false, false);
        response.AddFieldTitle("UPTIME", "虚拟机运行时间", typeof(TimeSpan), false, false, false);
        response.AddFieldTitle("VM.OS.NAME", "虚拟机操作系统名称", typeof(string), false, false, false);
        response.AddFieldTitle("CPU.MAX", "虚拟机cpu最大使用", typeof(int), false, false, false);
        response.AddFieldTitle("MEMORY.MAX", "虚拟机内存最大使用", typeof(int), false, false, false);
        response.AddFieldTitle("POWER.STATE", "虚拟机电源状态", typeof(string), false, false, false);
        response.AddFieldTitle("CPU.USAGE", "虚拟机cpu使用量", typeof(long), false, false, false);
        response.AddFieldTitle("CPU.CAPACITY", "虚拟机cpu容量", typeof(long), false, false, false);
        response.AddFieldTitle("MEM.USED", "虚拟机内存使用量", typeof(long), false, false, false);
        response.AddFieldTitle("MEM.CAPACITY", "虚拟机内存容量", typeof(long), false, false, false);
        response.AddFieldTitle("CPU.PERCENTAGE", "虚拟机cpu使用百分比", typeof(int), false, false, false);
        response.AddFieldTitle("STORAGE.USED", "虚拟机存储使用量", typeof(long), false, false, false);
        response.AddFieldTitle("STORAGE.COMMITTED", "虚拟机存储已提交量", typeof(long), false, false, false);
        response.AddFieldTitle("IMAGE", "虚拟机镜像", typeof(string), false, false, false);
        response.AddFieldTitle("HARDWARE.TYPE", "虚拟机硬件类型", typeof(bool), false, false, false);
        response.AddFieldTitle("HARDWARE.DESCRIPTION", "虚拟机描述", typeof(int), false, false, false);
        response.AddFieldTitle("TAG", "虚拟机标签", typeof(string), false, false, false);
        response.AddFieldTitle("SNAPSHOT.COUNT", "虚拟机快照数量", typeof(int), false, false, false);
        response.AddFieldTitle("HOST.PRODUCT", "主机产品名称", typeof(string), false, false, false);
        response.AddFieldTitle("HOST.VERSION", "主机产品版本", typeof(string), false, false, false);
        response.AddFieldTitle("HOST.BUILD", "主机产品构建号", typeof(string), false, false, false);
        response.AddFieldTitle("RESOURCE.POOL", "虚拟机所属资源池", typeof(string), false, false, false);
        response.AddFieldTitle("DATACENTER", "虚拟机所属数据中心", typeof(string), false, false, false);
        response.AddFieldTitle("HOST", "虚拟机所属主机", typeof(string), false, false, false);
        response.AddFieldTitle("DATASTORE", "虚拟机所属数据存储", typeof(string), false, false, false);
        response.AddFieldTitle("CLUSTER", "虚拟机所属集群", typeof(string), false, false, false);
        // KEYID is filled with request.KeyID in every row, echoing the caller's key back.
        response.AddFieldTitle("KEYID", "键值", typeof(string), true, false, false);

        foreach (var arg in this.Arguments)
        {
            if (arg.Name == _vmware_ip_)
            {
                arg.GetValue(request.Parameters);
            }
            else if (arg.Name == _cloudhost_token_)
            {
                // Any value Convert.ToBoolean cannot parse, or any exception from GetValue, leaves
                // the flag false and so selects the live listing rather than the samples.
                try
                {
                    checkCloudHostFeature = Convert.ToBoolean(arg.GetValue(request.Parameters));
                }
                catch
                {
                    checkCloudHostFeature = false;
                }
            }
        }

        // Limit is passed on as the page size; ListVirtualMachines treats 0 as no cap.
        var max_count = request.Limit;
        int vm_count;
        if (!checkCloudHostFeature)
            vm_count = this.ListVirtualMachines(request, response, max_count, this.VMwareHost, this.VMwarePort);
        else
            vm_count = this.ListSampleMachines(request, response);
        // TotalCount is the number of rows emitted on this page, not the number of machines in the
        // inventory; with Offset 5, Limit 10 and 12 machines it is 7.
        response.TotalCount = vm_count;
    }

    /// <summary>
    /// Emits two fixed rows in title order and returns 2, regardless of the request's Offset and
    /// Limit.
    /// </summary>
    private int ListSampleMachines(DraroTecRequest request, ResponseBuilder response)
    {
        response.AddFieldData(new object[]
        {
            "sample-vm-1", "sample-status", "sample-os-1", "203.0.113.11", "sample-host-1", "sample-host-1", "sample-parent-1", "sample-folder-1",
            "vm-1001", "sample-uuid-1", "sample-instance-uuid-1", "sample-file", "sample-uptime-1", "sample-os-type-1", "sample-cpu-1", "sample-memory",
            "sample-power-state", 20, 621, 21, 597, 3, 18425643720L, 18425643720L, "sample-image-1", "sample-parent-1", "sample-description-1",
            "sample-tag-1", 0, "sample-pool-1", "sample-pool-status-1", "sample-pool-memory", "vm-1001", "sample-datacenter-1", "sample-datastore-1",
            "sample-datastore-1", "", request.KeyID,
        });
        response.AddFieldData(new object[]
        {
            "sample-vm-2", "sample-status", "sample-os-2", "203.0.113.12", "", "", "", "",
            "vm-1002", "sample-uuid-2", "sample-instance-uuid-2", "sample-file", "sample-uptime-2", "sample-os-type-2", "sample-cpu-2", "sample-memory",
            "sample-power-state", 0, 375, 4, 352, 0, 38831471357L, 21669427143L, "", "sample-hardware-2", "",
            "", 1, "sample-pool-2", "sample-pool-status-2", "sample-pool-memory", "sample-vapp-2", "sample-datacenter-2", "sample-datastore-2",
            "sample-datastore-2", "", request.KeyID,
        });
        return 2;
    }

    /// <summary>
    /// Pages through the machines: the first Offset machines are skipped, then at most max_count
    /// rows are emitted, and the number emitted is returned. With Offset 2, Limit 3 and ten
    /// machines, machines 0 and 1 are skipped, 2 to 4 are emitted, and the loop breaks at machine
    /// 5, returning 3.
    /// </summary>
    private int ListVirtualMachines(DraroTecRequest request, ResponseBuilder response, long max_count, string vmware_ip, int vmware_port)
    {
        // Counts the machines passed over to honour the request's Offset.
        var vm_skipped = 0;
        var vm_count = 0;
        // These locals are declared outside the loop and passed by ref, so whatever one machine's
        // call leaves in them is the starting value of the next machine's call.
        string vm_path = default;
        string vm_folder = default;
        string vm_parent = default;
        string vm_datastore_list = default;
        ElreRixService vmvs_service = null;
        try
        {
            vmvs_service = Connect(vmware_ip, vmware_port, request, ConnectionTimeout);
            var vm_datacenters = vmvs_service.GetDatacenters();
            var vm_folders = vmvs_service.GetFolders();
            var vm_hosts = vmvs_service.GetHostSystems();
            var vm_clusters = vmvs_service.GetComputeResources();
            // Starts as an empty array so that, if fetching virtual apps throws, host and
            // datacenter lookup still gets a non-null collection.
            var vm_resource_vapps = new ElreRixVirtualApp[0];
            try
            {
                vm_resource_vapps = vmvs_service.GetVirtualApps();
            }
            catch
            {
            }

            var machines = vmvs_service.GetVirtualMachines();
            // A null machine list emits no rows and returns 0.
            if (machines != null)
            {
                foreach (var machine in machines)
                {
                    if (request.Offset != 0 && vm_skipped < request.Offset)
                    {
                        vm_skipped++;
                        continue;
                    }

                    // A max_count of 0 means no limit; otherwise the loop stops once that many
                    // rows are emitted.
                    if (max_count != 0 && vm_count >= max_count)
                        break;

                    var vm_ip = string.Empty;
                    try
                    {
                        // The address the guest reports is preferred; the address in the
                        // machine's summary is used only when the guest gives none.
                        vm_ip = machine.Guest.IPAddress;
                        if (string.IsNullOrEmpty(vm_ip))
                            vm_ip = machine.Summary.Guest.ipAddress;
                    }
                    catch
                    {
                    }

                    var vm_os_type = string.Empty;
                    try
                    {
                        vm_os_type = machine.Guest.GuestFamily;
                    }
                    catch
                    {
                    }

                    var vm_hostname = string.Empty;
                    try
                    {
                        vm_hostname = machine.Guest.HostName;
                    }
                    catch
                    {
                    }

                    // Path, folder and parent are filled by this call using ';' as the separator;
                    // it sits outside any try, so an exception here ends the whole listing.
                    machine.GetInventoryPath(';', ref vm_path, ref vm_folder, ref vm_parent);

                    var vm_moid = string.Empty;
                    try
                    {
                        vm_moid = machine.MoRef.Value;
                    }
                    catch
                    {
                    }

                    var vm_name = string.Empty;
                    try
                    {
                        vm_name = machine.Name;
                    }
                    catch
                    {
                    }

                    var vm_status = string.Empty;
                    try
                    {
                        ManagedEntityStatus overall_status = machine.OverallStatus;
                        vm_status = overall_status.ToString();
                    }
                    catch
                    {
                    }

                    var vm_uuid = string.Empty;
                    try
                    {
                        vm_uuid = machine.Config.UUID;
                    }
                    catch
                    {
                    }

                    var vm_uuid_instance = string.Empty;
                    try
                    {
                        vm_uuid_instance = machine.Config.InstanceUuid;
                    }
                    catch
                    {
                    }

                    var vm_file = string.Empty;
                    try
                    {
                        // Strips every occurrence of the literal marker text from the path; a null
                        // VmPathName throws, and the field stays empty.
                        vm_file = machine.Config.VmPathName.Replace("<placeholder>", "");
                    }
                    catch
                    {
                    }

                    // summary.quickStats.uptimeSeconds
                    var vm_uptime = string.Empty;
                    try
                    {
                        // Converted to a TimeSpan and formatted with the constant "c" format, so
                        // 90061 seconds becomes "1.01:01:01".
                        int uptime_seconds = machine.Summary.QuickStats.UptimeSeconds;
                        var seconds = int.Parse(uptime_seconds.ToString());
                        var ew = new TimeSpan(0, 0, 0, seconds);
                        vm_uptime = $"{ew:c}";
                    }
                    catch
                    {
                    }

                    var vm_os_name = string.Empty;
                    try
                    {
                        var guest_id = machine.Guest.GuestId;
                        if (guest_id == null)
                            guest_id = string.Empty;
                        // A known guest ID gives its OS type, with "-32bit" appended for 32-bit
                        // entries, for example "windows-32bit". An unknown ID falls back to a
                        // case-sensitive substring test for "linux" or "windows", and otherwise
                        // yields "unknown:" followed by the ID.
                        VMwareVersion vm_type = VMwareVersion.All.Find(guest_id);
                        if (vm_type == null)
                        {
                            if (guest_id.Contains("linux"))
                                vm_os_name = "linux";
                            else if (guest_id.Contains("windows"))
                                vm_os_name = "windows";
                            else
                                vm_os_name = "unknown:" + guest_id;
                        }
                        else
                        {
                            // An entry with an empty OsType also reports "unknown:" plus the guest
                            // ID.
                            vm_os_name = string.IsNullOrEmpty(vm_type.OsType) ? "unknown:" + guest_id : vm_type.OsType;
                            if (vm_type.Is32Bit)
                                vm_os_name = string.Concat(vm_os_name, "-32bit");
                        }
                    }
                    catch
                    {
                    }

                    // Both maxima are kept as text, left empty when Runtime cannot be read.
                    var vm_cpu_max = string.Empty;
                    try
                    {
                        int max_cpu_usage = machine.Runtime.MaxCpuUsage;
                        vm_cpu_max = max_cpu_usage.ToString();
                    }
                    catch
                    {
                    }

                    var vm_mem_max = string.Empty;
                    try
                    {
                        int max_memory_usage = machine.Runtime.MaxMemoryUsage;
                        vm_mem_max = max_memory_usage.ToString();
                    }
                    catch
                    {
                    }

                    var vm_power_state = string.Empty;
                    try
                    {
                        VirtualMachinePowerState power_state = machine.Runtime.PowerState;
                        vm_power_state = power_state.ToString();
                    }
                    catch
                    {
                    }

                    // summary.quickStats.overallCpuUsage, unit: MHz
                    var vm_cpu_used = 0L;
                    var vm_cpu_capacity = 0L;
                    var vm_mem_used = 0L;
                    var vm_mem_capacity = 0L;
                    // Live statistics are read only when the enum name equals "poweredOn"; any
                    // other state, or an unreadable state, leaves all four at 0.
                    if (string.Equals(vm_power_state, "poweredOn"))
                    {
                        try
                        {
                            // All four values share one try block, so if a later read throws, the
                            // earlier ones keep their values and the rest stay 0.
                            int stat = machine.Summary.QuickStats.OverallCpuUsage;
                            vm_cpu_used = long.Parse(stat.ToString());
                            stat = machine.Summary.QuickStats.OverallCpuDemand;
                            vm_cpu_capacity = long.Parse(stat.ToString());
                            stat = machine.Summary.QuickStats.GuestMemoryUsage;
                            vm_mem_used = long.Parse(stat.ToString());
                            stat = machine.Summary.QuickStats.HostMemoryUsage;
                            vm_mem_capacity = long.Parse(stat.ToString());
                        }
                        catch
                        {
                        }
                    }

                    // Guarded against division by zero. The ratio is used over demand, truncated
                    // toward zero: 500 used over 2000 gives 25.
                    var vm_cpu_percentage = 0;
                    if (vm_cpu_capacity > 0)
                        vm_cpu_percentage = (int)((float)vm_cpu_used / (float)vm_cpu_capacity * 100f);

                    var vm_storage_used = 0L;
                    var vm_storage_committed = 0L;
                    try
                    {
                        // Sums over every datastore: used counts committed plus uncommitted,
                        // committed counts only committed. Two datastores at (10, 5) and (20, 0)
                        // give 35 used and 30 committed.
                        foreach (VirtualMachineUsageOnDatastore stu in machine.Storage.PerDatastoreUsage)
                        {
                            vm_storage_used += stu.committed + stu.uncommitted;
                            vm_storage_committed += stu.committed;
                        }
                    }
                    catch
                    {
                    }

                    // summary.guest.fullName
                    var vm_image = string.Empty;
                    try
                    {
                        vm_image = machine.Config.GuestFullName;
                    }
                    catch
                    {
                    }

                    // Hardware type stays "VMware" unless a chipType option is present;
                    // string.Concat turns a null option value into an empty string.
                    var hw_type = "VMware";
                    var hw_description = string.Empty;
                    var hw_tag = string.Empty;
                    try
                    {
                        ElreRixVirtualMachineConfigInfo config = machine.Config;
                        // A null Config gives null options; the foreach then throws and the catch
                        // keeps the three defaults. Each option key is checked in turn, so a key
                        // that appears twice keeps its last value.
                        OptionValue[] options = config == null ? null : config.ExtraConfig;
                        foreach (OptionValue opt in options)
                        {
                            if (opt.key == "chipType")
                            {
                                hw_type = string.Concat(opt.value?.ToString(), string.Empty);
                            }
                            else if (opt.key == "annotation")
                            {
                                hw_description = string.Concat(opt.value?.ToString(), string.Empty);
                            }
                            else if (opt.key == "managedBy")
                            {
                                RoyalDocumentLibrary.RoyalSecurityInterface security = new RoyalDocumentLibrary.RoyalSecurityInterface();
                                // The managedBy value is passed through Decrypt before it becomes
                                // the TAG column.
                                hw_tag = security.Decrypt(string.Concat(opt.value?.ToString(), string.Empty), true, string.Empty);
                            }
                        }
                    }
                    catch
                    {
                    }

                    // -1 marks a count that could not be read, as distinct from 0, which means the
                    // machine has no snapshots.
                    var vm_snapshot_count = -1;
                    try
                    {
                        vm_snapshot_count = this.CountSnapshots(machine);
                    }
                    catch
                    {
                    }

                    ElreRixHostSystem vm_host_system = null;
                    var vm_datacenter = "<unknown>";
                    try
                    {
                        // Host and datacenter are resolved against the collections loaded before
                        // the loop; a null item, or an exception, keeps the null host and
                        // "<unknown>" datacenter.
                        Tuple<ElreRixHostSystem, ElreRixDatacenter> data = FindHostAndDatacenter(machine, vm_folders, vm_datacenters, vm_hosts, vm_resource_vapps);
                        if (data.Item1 != null)
                            vm_host_system = data.Item1;
                        if (data.Item2 != null)
                            vm_datacenter = data.Item2.Name;
                    }
                    catch
                    {
                    }

                    // Host name and datastores depend on the host found above and keep their
                    // defaults when none was found.
                    var vm_host = "<unknown>";
                    try
                    {
                        if (vm_host_system != null)
                            vm_host = string.Concat(vm_host_system.Name, string.Empty);
                    }
                    catch
                    {
                    }

                    var vm_datastore = "<unknown>";
                    try
                    {
                        if (vm_host_system != null)
                        {
                            // The datastore list is joined with ';' into a variable shared across
                            // iterations; an empty result leaves the default.
                            vm_host_system.GetDatastores(';', ref vm_datastore_list);
                            if (!string.IsNullOrEmpty(vm_datastore_list))
                                vm_datastore = vm_datastore_list;
                        }
                    }
                    catch
                    {
                    }

                    var host_product = string.Empty;
                    var host_version = string.Empty;
                    var host_build = string.Empty;
                    var vm_resource_pool = string.Empty;
                    // This block has no try, so it relies on the null checks on the host, its
                    // Config and Product, and on Option.
                    if (vm_host_system != null && vm_host_system.Config != null)
                    {
                        if (vm_host_system.Config.Product != null)
                        {
                            host_product = string.Concat(vm_host_system.Config.Product.name, string.Empty);
                            host_version = string.Concat(vm_host_system.Config.Product.version, string.Empty);
                            host_build = string.Concat(vm_host_system.Config.Product.build, string.Empty);
                        }

                        if (vm_host_system.Config.Option != null)
                        {
                            foreach (OptionValue opt in vm_host_system != null ? vm_host_system.Config.Option : null)
                            {
                                // Only the first resourcePool option on the host is used.
                                if (opt.key == "resourcePool")
                                {
                                    vm_resource_pool = string.Concat(opt.value?.ToString(), string.Empty);
                                    break;
                                }
                            }
                        }
                    }

                    var vm_cluster = string.Empty;
                    try
                    {
                        if (vm_host_system != null)
                        {
                            ManagedObjectReference parent = vm_host_system.Parent;
                            if (parent != null)
                            {
                                // The cluster is the compute resource whose MoRef matches the
                                // host's parent by both value and type. A match that is not a
                                // cluster resource gives an empty name, and a null MoRef in the
                                // list throws and also leaves it empty.
                                var cluster = vm_clusters.FirstOrDefault(c => c.MoRef.Value == parent.Value && c.MoRef.type == parent.type) as ElreRixClusterComputeResource;
                                vm_cluster = cluster != null ? cluster.Name : string.Empty;
                            }
                        }
                    }
                    catch
                    {
                    }

                    // Values appear in exactly the order of the titles added in HandleRequest; the
                    // trailing comments name each column.
                    response.AddFieldData(new object[]
                    {
                        vm_name,              // VM.NAME
                        vm_status,            // VM.STATUS
                        vm_os_type,           // VM.OS.TYPE
                        vm_ip,                // VM.IP
                        vm_hostname,          // VM.HOSTNAME
                        vm_path,              // PATH
                        vm_parent,            // PARENT
                        vm_folder,            // FOLDER
                        vm_moid,              // MOID
                        vm_uuid,              // UUID
                        vm_uuid_instance,     // UUID.INSTANCE
                        vm_file,              // VM.FILE
                        vm_uptime,            // UPTIME
                        vm_os_name,           // VM.OS.NAME
                        vm_cpu_max,           // CPU.MAX
                        vm_mem_max,           // MEMORY.MAX
                        vm_power_state,       // POWER.STATE
                        vm_cpu_used,          // CPU.USAGE
                        vm_cpu_capacity,      // CPU.CAPACITY
                        vm_mem_used,          // MEM.USED
                        vm_mem_capacity,      // MEM.CAPACITY
                        vm_cpu_percentage,    // CPU.PERCENTAGE
                        vm_storage_used,      // STORAGE.USED
                        vm_storage_committed, // STORAGE.COMMITTED
                        vm_image,             // IMAGE
                        hw_type,              // HARDWARE.TYPE
                        hw_description,       // HARDWARE.DESCRIPTION
                        hw_tag,               // TAG
                        vm_snapshot_count,    // SNAPSHOT.COUNT
                        host_product,         // HOST.PRODUCT
                        host_version,         // HOST.VERSION
                        host_build,           // HOST.BUILD
                        vm_resource_pool,     // RESOURCE.POOL
                        vm_datacenter,        // DATACENTER
                        vm_host,              // HOST
                        vm_datastore,         // DATASTORE
                        vm_cluster,           // CLUSTER
                        request.KeyID,
                    });

                    // Only emitted rows are counted, and this count is what the caller reports as
                    // TotalCount.
                    vm_count++;
                    vm_skipped++;
                }
            }
        }
        catch (Exception ex)
        {
            // For an exception carrying this message, the inner exception is thrown when there is
            // one; all other exceptions are rethrown unchanged.
            if (string.Equals(ex.Message, "CSM.REQUEST.FILTER"))
            {
                if (ex.InnerException != null)
                    throw ex.InnerException;
                throw;
            }

            throw;
        }
        finally
        {
            // Runs on success and on failure alike; if Connect itself threw, the service is still
            // null and no logout is attempted.
            vmvs_service?.Logout();
        }

        return vm_count;
    }

    /// <summary>
    /// A machine without snapshot info counts as having 0 snapshots.
    /// </summary>
    private int CountSnapshots(ElreRixVirtualMachine machine)
    {
        ElreRixVirtualMachineSnapshotInfo snapshot = machine.Snapshot;
        VirtualMachineSnapshotTree[] nts;
        if (snapshot == null)
            nts = null;
        else
            nts = snapshot.RootSnapshotList;
        return this.CountSnapshots(nts);
    }

    /// <summary>
    /// Counts every node in the snapshot forest: each level adds its own length plus the counts of
    /// all child lists. Two roots, one with a single childless child, give 2 + 1 = 3.
    /// </summary>
    private int CountSnapshots(VirtualMachineSnapshotTree[] nts)
    {
        if (nts == null)
            return 0;
        int res = 0;
        foreach (var st in nts)
        {
            res = res + this.CountSnapshots(st.childSnapshotList);
        }
        return nts.Length + res;
    }
}
