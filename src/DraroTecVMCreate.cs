using RoyalCommon.Server.DraroTec;
using DraroTec.ManagementEndpoint.Module;
using DraroTec.ManagementEndpoint.Module.VMware;
using ElreRix;

// vmware云主机: a new virtual machine, placed in a folder, a resource pool and a datastore
internal class DraroTecVMCreate : DraroTecCloudHostType
{
    private static readonly string _vmware_ip_ = "vmware_ip";
    private static readonly string _vm_name_ = "vm_name";
    private static readonly string _vm_folder_ = "vm_folder";
    private static readonly string _vm_resource_pool_ = "vm_resource_pool";
    private static readonly string _vm_datastore_ = "vm_datastore";
    public override string Name
    {
        get { return "create"; }
    }

    public DraroTecVMCreate()
    {
        this.Arguments.Add(new RalteBexModuleCommandArgument(_vmware_ip_, "IP address of VMware vCenter Server", false, "", true));
        this.Arguments.Add(new RalteBexModuleCommandArgument(_vm_name_, "Name of the new virtual machine", true, "", true));
        this.Arguments.Add(new RalteBexModuleCommandArgument(_vm_folder_, "ManagedObjectReference ID of the folder that holds the machine", true, "", true));
        this.Arguments.Add(new RalteBexModuleCommandArgument(_vm_resource_pool_, "ManagedObjectReference ID of the resource pool that runs the machine", true, "", true));
        this.Arguments.Add(new RalteBexModuleCommandArgument(_vm_datastore_, "Datastore path for the machine's files, such as [datastore1]", true, "", true));
    }

    public override void HandleRequest(DraroTecRequest request, ResponseBuilder response)
    {
        base.HandleRequest(request, response);

        response.AddFieldTitle("VM.NAME", "虚拟机名称", typeof(string), false, false, false);
        response.AddFieldTitle("MOID", "虚拟机ManagedObjectReference ID", typeof(string), false, false, false);
        response.AddFieldTitle("KEYID", "键值", typeof(string), true, false, false);

        var vm_name = string.Empty;
        var vm_folder = string.Empty;
        var vm_resource_pool = string.Empty;
        var vm_datastore = string.Empty;
        foreach (var arg in this.Arguments)
        {
            if (arg.Name == _vm_name_)
                vm_name = arg.GetValue(request.Parameters);
            else if (arg.Name == _vm_folder_)
                vm_folder = arg.GetValue(request.Parameters);
            else if (arg.Name == _vm_resource_pool_)
                vm_resource_pool = arg.GetValue(request.Parameters);
            else if (arg.Name == _vm_datastore_)
                vm_datastore = arg.GetValue(request.Parameters);
        }

        ElreRixService vmvs_service = Connect(this.VMwareHost, this.VMwarePort, request, ConnectionTimeout);
        try
        {
            var spec = new VirtualMachineConfigSpec
            {
                name = vm_name,
                files = new VirtualMachineFileInfo { vmPathName = vm_datastore },
            };
            var folder = new ManagedObjectReference { type = "Folder", Value = vm_folder };
            var pool = new ManagedObjectReference { type = "ResourcePool", Value = vm_resource_pool };
            ManagedObjectReference machine = vmvs_service.CreateVM(folder, spec, pool);
            response.AddFieldData(new object[] { vm_name, machine.Value, request.KeyID });
            response.TotalCount = 1;
        }
        finally
        {
            vmvs_service.Logout();
        }
    }
}
