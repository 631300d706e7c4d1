using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DraroTec.ManagementEndpoint.Module;
using ElreRix;
using RoyalCommon.Server.DraroTec;
using Xunit;

/// <summary>
/// Runs the module's commands as the host runner joins them, against a vim25 stand-in server
/// started for each test on a free loopback port from the shipped inventory.
/// </summary>
public class ModuleTests : IAsyncLifetime
{
    static readonly RalteBexModuleBase Module = HostRunner.Load(HostRunner.DefaultModulePath);
    Vim25Server server;

    public async Task InitializeAsync() =>
        server = await Vim25Server.StartAsync(Path.Combine(AppContext.BaseDirectory, "inventory.json"), 0);

    public Task DisposeAsync() => server.StopAsync();

    ResponseBuilder Run(string command, params string[] parameters) =>
        HostRunner.Run(Module, command, new[]
        {
            "vmware_ip=127.0.0.1", $"vmware_port={server.Port}", "vmware_user=administrator@vsphere.local",
            "vmware_password=stand-in-password", "vmware_ignore_certificate_errors=true",
        }.Concat(parameters));

    static Dictionary<string, object> Row(ResponseBuilder response, string name)
    {
        var row = response.Rows.Single(r => (string)r[0] == name);
        return response.Titles.Select((t, i) => (t.Name, i)).ToDictionary(c => c.Name, c => row[c.i]);
    }

    [Fact]
    public void ModuleLoadsAndRegistersItsCommands()
    {
        Assert.Equal("DraroTec.ManagementEndpoint.Module.VMware", Module.ModuleID);
        Assert.Equal("1.0.0.0", Module.GetModuleVersion());
        Assert.Equal(new[] { "list", "resize", "vlist", "/VMWareVirtualMachineAnnotation", "create", "vpower" }, Module.Commands.Select(c => c.Name));
    }

    [Fact]
    public void ListGivesOneRowForEachMachineWithItsPlace()
    {
        var response = Run("list", "KeyID=k1");

        Assert.Equal(38, response.Titles.Count);
        Assert.Equal(new[] { "app-01", "web-01", "db-01", "test-01" }, response.Rows.Select(r => r[0]));
        Assert.Equal(4, response.TotalCount);
        var app = Row(response, "app-01");
        Assert.Equal("poweredOn", app["POWER.STATE"]);
        Assert.Equal("1.01:01:01", app["UPTIME"]);
        Assert.Equal(25, app["CPU.PERCENTAGE"]);
        Assert.Equal(10737418240L + 5368709120L + 2147483648L, app["STORAGE.USED"]);
        Assert.Equal(3, app["SNAPSHOT.COUNT"]);
        Assert.Equal("ops-team", app["TAG"]);
        Assert.Equal("linux", app["VM.OS.NAME"]);
        Assert.Equal(("DC-East", "esxi-01.lab", "Cluster-A", "6.7.0"), ((string)app["DATACENTER"], (string)app["HOST"], (string)app["CLUSTER"], (string)app["HOST.VERSION"]));
        Assert.Equal("datastore-11;datastore-12", app["DATASTORE"]);
        Assert.Equal("k1", app["KEYID"]);
        // A machine in a vApp finds its datacenter through the vApp's folder.
        Assert.Equal("DC-East", Row(response, "db-01")["DATACENTER"]);
        // A host outside a cluster leaves CLUSTER empty; an unknown guest ID is named unknown.
        var test = Row(response, "test-01");
        Assert.Equal(("", "esxi-02.lab", "unknown:otherGuest"), ((string)test["CLUSTER"], (string)test["HOST"], (string)test["VM.OS.NAME"]));
        Assert.Equal("windows", Row(response, "web-01")["VM.OS.NAME"]);
    }

    [Fact]
    public void ListPagesByOffsetAndLimit()
    {
        var response = Run("list", "Offset=1", "Limit=2");

        Assert.Equal(new[] { "web-01", "db-01" }, response.Rows.Select(r => r[0]));
        Assert.Equal(2, response.TotalCount);
    }

    [Fact]
    public void ListRefusesAWrongPassword()
    {
        var error = Assert.ThrowsAny<Exception>(() => Run("list", "vmware_password=wrong"));
        Assert.Contains("incorrect user name or password", error.Message);
    }

    [Fact]
    public void ListGivesSampleRowsWithoutConnecting()
    {
        var response = HostRunner.Run(Module, "list", new[] { "cloudhost_token=true", "KeyID=k1" });

        Assert.Equal(new[] { "sample-vm-1", "sample-vm-2" }, response.Rows.Select(r => r[0]));
        Assert.All(response.Rows, r => Assert.Equal(response.Titles.Count, r.Length));
        Assert.Equal("k1", Row(response, "sample-vm-1")["KEYID"]);
        Assert.Equal(2, response.TotalCount);
    }

    [Fact]
    public void PowerChangesTheStateThatListReads()
    {
        Run("vpower", "VirtualMachineNames=vm-101", "PowerState=off");
        Assert.Equal("poweredOff", Row(Run("list"), "app-01")["POWER.STATE"]);

        var response = Run("vpower", "VirtualMachineNames=vm-101", "PowerState=on");
        Assert.Equal(0, Assert.Single(response.Rows)[0]);
        Assert.Equal("poweredOn", Row(Run("list"), "app-01")["POWER.STATE"]);

        Run("vpower", "VirtualMachineNames=vm-101", "PowerState=susp");
        Assert.Equal("suspended", Row(Run("list"), "app-01")["POWER.STATE"]);
    }

    [Fact]
    public void PowerRefusesAnUnknownStateAndAStateTheMachineIsIn()
    {
        var unknown = Assert.Throws<ManagementCommandException>(() => Run("vpower", "VirtualMachineNames=vm-101", "PowerState=hibernate"));
        Assert.Equal("hibernate is not a valid state setting", unknown.Message);

        var again = Assert.Throws<TaskFailedException>(() => Run("vpower", "VirtualMachineNames=vm-101", "PowerState=on"));
        Assert.Contains("current state", again.Message);
    }

    [Fact]
    public void VmListGivesTheListedMachinesWithTheirPowerState()
    {
        var response = Run("vlist", "VirtualMachineNames=vm-102;vm-104;vm-999", "Password=p");

        Assert.Equal(new[] { "ID", "Password", "PowerState", "IP" }, response.Titles.Select(t => t.Name));
        Assert.Equal(new[] { "vm-102:poweredOff:127.0.0.1", "vm-104:suspended:127.0.0.1" }, response.Rows.Select(r => $"{r[0]}:{r[2]}:{r[3]}"));
    }

    [Fact]
    public void VmListRefusesAMissingMachineList()
    {
        Assert.Throws<ArgumentException>(() => Run("vlist", "Password=p"));
    }

    [Fact]
    public void ReconfigureChangesTheAnnotationThatListReads()
    {
        Run("/VMWareVirtualMachineAnnotation", "Virtual_Machines_MoRef=vm-102;vm-103", "Annotation=Front end");

        var list = Run("list");
        Assert.Equal(new[] { "Application server", "Front end", "Front end", "" }, list.Rows.Select(r => Row(list, (string)r[0])["HARDWARE.DESCRIPTION"]));
    }

    [Fact]
    public void ReconfigureRefusesAMissingAnnotation()
    {
        Assert.Throws<ArgumentException>(() => Run("/VMWareVirtualMachineAnnotation", "Virtual_Machines_MoRef=vm-102"));
    }

    [Fact]
    public void ResizeChangesTheFiguresThatListReads()
    {
        var response = Run("resize", "vm_moid=vm-102", "vm_cpu_count=4", "vm_memory_mb=8192");

        Assert.Equal(new object[] { "vm-102", 4, 8192L, "" }, Assert.Single(response.Rows));
        var web = Row(Run("list"), "web-01");
        Assert.Equal(("8800", "8192"), ((string)web["CPU.MAX"], (string)web["MEMORY.MAX"]));
    }

    [Fact]
    public void ResizeRefusesAZeroCountAndAnUnknownMachine()
    {
        var zero = Assert.Throws<ArgumentException>(() => Run("resize", "vm_moid=vm-102", "vm_cpu_count=0", "vm_memory_mb=8192"));
        Assert.Equal("vm_cpu_count", zero.ParamName);
        var unknown = Assert.Throws<ArgumentException>(() => Run("resize", "vm_moid=vm-999", "vm_cpu_count=2", "vm_memory_mb=8192"));
        Assert.Equal("vm_moid", unknown.ParamName);
    }

    [Fact]
    public void CreateAddsAMachineThatListShows()
    {
        var response = Run("create", "vm_name=new-01", "vm_folder=group-v20", "vm_resource_pool=resgroup-8", "vm_datastore=[datastore1]");

        var moid = (string)Assert.Single(response.Rows)[1];
        var created = Row(Run("list"), "new-01");
        Assert.Equal((moid, "[datastore1] new-01/new-01.vmx", "poweredOff", "DC-East"), ((string)created["MOID"], (string)created["VM.FILE"], (string)created["POWER.STATE"], (string)created["DATACENTER"]));
    }

    [Fact]
    public void CreateRefusesANameTheFolderHolds()
    {
        var error = Assert.Throws<TaskFailedException>(() => Run("create", "vm_name=web-01", "vm_folder=group-v20", "vm_resource_pool=resgroup-8", "vm_datastore=[datastore1]"));
        Assert.Contains("'web-01' already exists", error.Message);
    }
}
