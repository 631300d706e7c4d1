using System;
using System.Linq;
using RoyalCommon.Server.DraroTec;
using DraroTec.ManagementEndpoint.Module;
using DraroTec.ManagementEndpoint.Module.VMware;
using ElreRix;

// vmware云主机: CPU and memory of one virtual machine
internal class DraroTecCloudHostResize : DraroTecCloudHostType
{
    private static readonly string _vmware_ip_ = "vmware_ip";
    private static readonly string _vm_moid_ = "vm_moid";
    private static readonly string _vm_cpu_count_ = "vm_cpu_count";
    private static readonly string _vm_memory_mb_ = "vm_memory_mb";
    public override string Name
    {
        get { return "resize"; }
    }

    public DraroTecCloudHostResize()
    {
        this.Arguments.Add(new RalteBexModuleCommandArgument(_vmware_ip_, "IP address of VMware vCenter Server", false, "", true));
        this.Arguments.Add(new RalteBexModuleCommandArgument(_vm_moid_, "ManagedObjectReference ID of the virtual machine", true, "", true));
        this.Arguments.Add(new RalteBexModuleCommandArgument(_vm_cpu_count_, "New number of virtual CPUs", true, "", true));
        this.Arguments.Add(new RalteBexModuleCommandArgument(_vm_memory_mb_, "New memory size in MB", true, "", true));
    }

    public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
    {
        base.HandleRequest(request, response);

        response.AddFieldTitle("MOID", "虚拟机ManagedObjectReference ID", typeof(string), false, false, false);
        response.AddFieldTitle("CPU.COUNT", "虚拟机cpu数量", typeof(int), false, false, false);
        response.AddFieldTitle("MEMORY.SIZE", "虚拟机内存大小", typeof(long), false, false, false);
        response.AddFieldTitle("KEYID", "键值", typeof(string), true, false, false);

        var vm_moid = string.Empty;
        var vm_cpu_count = 0;
        var vm_memory_mb = 0L;
        foreach (var arg in this.Arguments)
        {
            if (arg.Name == _vm_moid_)
            {
                vm_moid = arg.GetValue(request.Parameters);
            }
            else if (arg.Name == _vm_cpu_count_)
            {
                if (!int.TryParse(arg.GetValue(request.Parameters), out vm_cpu_count) || vm_cpu_count <= 0)
                    throw new ArgumentException("The CPU count must be a whole number above zero.", _vm_cpu_count_);
            }
            else if (arg.Name == _vm_memory_mb_)
            {
                if (!long.TryParse(arg.GetValue(request.Parameters), out vm_memory_mb) || vm_memory_mb <= 0)
                    throw new ArgumentException("The memory size must be a whole number of MB above zero.", _vm_memory_mb_);
            }
        }

        ElreRixService vmvs_service = Connect(this.VMwareHost, this.VMwarePort, request, ConnectionTimeout);
        try
        {
            var machine = vmvs_service.GetVirtualMachines().FirstOrDefault(m => m.MoRef.Value == vm_moid);
            if (machine == null)
                throw new ArgumentException($"No virtual machine has the ID '{vm_moid}'.", _vm_moid_);

            var spec = new VirtualMachineConfigSpec
            {
                numCPUs = vm_cpu_count,
                numCPUsSpecified = true,
                memoryMB = vm_memory_mb,
                memoryMBSpecified = true,
            };
            vmvs_service.ChangeVirtualMachineConfig(machine.MoRef, spec);
            response.AddFieldData(new object[] { vm_moid, vm_cpu_count, vm_memory_mb, request.KeyID });
            response.TotalCount = 1;
        }
        finally
        {
            vmvs_service.Logout();
        }
    }
}
