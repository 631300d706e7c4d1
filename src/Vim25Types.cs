// The vim25 data types that the client (VimPortType.cs, VimPortTypeClient.cs) and ElreRix use, with
// the members the code reads or sets, put on the wire as vim25 names them. Types that only the
// contract's [ServiceKnownType]/[FaultContract] attributes name are declared empty.
using System.Xml.Serialization;

[XmlType(Namespace = "urn:vim25")]
public class ManagedObjectReference
{
    [XmlAttribute]
    public string type { get; set; }

    [XmlText]
    public string Value { get; set; }
}

// Values read through val come back typed: arrays through the contract's known types, the data
// objects and enumerations below through these includes.
[XmlInclude(typeof(AboutInfo)), XmlInclude(typeof(TaskInfo)), XmlInclude(typeof(HostNetworkInfo)), XmlInclude(typeof(HostServiceInfo))]
[XmlInclude(typeof(VirtualMachineQuickStats)), XmlInclude(typeof(VirtualMachineGuestSummary)), XmlInclude(typeof(VirtualMachineConfigSummary))]
[XmlInclude(typeof(VirtualMachineRuntimeInfo)), XmlInclude(typeof(VirtualMachineBootOptions)), XmlInclude(typeof(VirtualMachineFlagInfo)), XmlInclude(typeof(GuestScreenInfo))]
[XmlInclude(typeof(VirtualMachinePowerState)), XmlInclude(typeof(ManagedEntityStatus)), XmlInclude(typeof(VirtualMachineConnectionState)), XmlInclude(typeof(VirtualMachineToolsStatus))]
[XmlType(Namespace = "urn:vim25")]
public class DynamicProperty
{
    public string name { get; set; }

    public object val { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class ObjectContent
{
    public ManagedObjectReference obj { get; set; }

    [XmlElement("propSet")]
    public DynamicProperty[] propSet { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class PropertyFilterSpec
{
    [XmlElement("propSet")]
    public PropertySpec[] propSet { get; set; }

    [XmlElement("objectSet")]
    public ObjectSpec[] objectSet { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class PropertySpec
{
    public string type { get; set; }

    public bool all { get; set; }

    [XmlIgnore]
    public bool allSpecified { get; set; }

    [XmlElement("pathSet")]
    public string[] pathSet { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class ObjectSpec
{
    public ManagedObjectReference obj { get; set; }

    public bool skip { get; set; }

    [XmlElement("selectSet")]
    public SelectionSpec[] selectSet { get; set; }
}

[XmlInclude(typeof(TraversalSpec))]
[XmlType(Namespace = "urn:vim25")]
public class SelectionSpec
{
    public string name { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class TraversalSpec : SelectionSpec
{
    public string type { get; set; }

    public string path { get; set; }

    public bool skip { get; set; }

    [XmlElement("selectSet")]
    public SelectionSpec[] selectSet { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class ServiceContent
{
    public ManagedObjectReference rootFolder { get; set; }

    public ManagedObjectReference propertyCollector { get; set; }

    public AboutInfo about { get; set; }

    public ManagedObjectReference sessionManager { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class AboutInfo
{
    public string name { get; set; }

    public string version { get; set; }

    public string build { get; set; }

    public string apiVersion { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class UserSession { }

[XmlType(Namespace = "urn:vim25")]
public class TaskInfo
{
    public TaskInfoState state { get; set; }

    public LocalizedMethodFault error { get; set; }

    public object result { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public enum TaskInfoState { queued, running, success, error }

[XmlType(Namespace = "urn:vim25")]
public class LocalizedMethodFault
{
    public MethodFault fault { get; set; }

    public string localizedMessage { get; set; }
}

[XmlInclude(typeof(RuntimeFault)), XmlInclude(typeof(VimFault)), XmlInclude(typeof(InvalidProperty))]
[XmlType(Namespace = "urn:vim25")]
public class MethodFault
{
    [XmlElement("faultMessage")]
    public LocalizableMessage[] faultMessage { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class LocalizableMessage
{
    public string key { get; set; }

    public string message { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class RuntimeFault : MethodFault { }

[XmlInclude(typeof(InvalidLogin)), XmlInclude(typeof(InvalidLocale)), XmlInclude(typeof(InvalidState)), XmlInclude(typeof(TaskInProgress))]
[XmlInclude(typeof(ToolsUnavailable)), XmlInclude(typeof(VmConfigFault)), XmlInclude(typeof(ConcurrentAccess)), XmlInclude(typeof(FileFault))]
[XmlInclude(typeof(InvalidName)), XmlInclude(typeof(DuplicateName)), XmlInclude(typeof(InsufficientResourcesFault)), XmlInclude(typeof(InvalidDatastore))]
[XmlType(Namespace = "urn:vim25")]
public class VimFault : MethodFault { }

[XmlType(Namespace = "urn:vim25")]
public class InvalidLogin : VimFault { }

[XmlType(Namespace = "urn:vim25")]
public class InvalidLocale : VimFault { }

[XmlInclude(typeof(InvalidPowerState))]
[XmlType(Namespace = "urn:vim25")]
public class InvalidState : VimFault { }

// The fault vim25 gives for an operation that the machine's power state does not allow.
[XmlType(Namespace = "urn:vim25")]
public class InvalidPowerState : InvalidState { }

[XmlType(Namespace = "urn:vim25")]
public class TaskInProgress : VimFault { }

[XmlType(Namespace = "urn:vim25")]
public class ToolsUnavailable : VimFault { }

[XmlType(Namespace = "urn:vim25")]
public class VmConfigFault : VimFault { }

[XmlType(Namespace = "urn:vim25")]
public class ConcurrentAccess : VimFault { }

[XmlType(Namespace = "urn:vim25")]
public class FileFault : VimFault { }

[XmlType(Namespace = "urn:vim25")]
public class InvalidName : VimFault { }

[XmlType(Namespace = "urn:vim25")]
public class DuplicateName : VimFault { }

[XmlType(Namespace = "urn:vim25")]
public class InsufficientResourcesFault : VimFault { }

[XmlType(Namespace = "urn:vim25")]
public class InvalidDatastore : VimFault { }

[XmlType(Namespace = "urn:vim25")]
public class InvalidProperty : MethodFault { }

[XmlType(Namespace = "urn:vim25")]
public class AnswerFileUpdateFailure { }

[XmlType(Namespace = "urn:vim25")]
public class OptionValue
{
    public string key { get; set; }

    public object value { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class VirtualMachineConfigSpec
{
    public string name { get; set; }

    public string annotation { get; set; }

    public VirtualMachineFileInfo files { get; set; }

    public int numCPUs { get; set; }

    [XmlIgnore]
    public bool numCPUsSpecified { get; set; }

    public long memoryMB { get; set; }

    [XmlIgnore]
    public bool memoryMBSpecified { get; set; }

    [XmlElement("extraConfig")]
    public OptionValue[] extraConfig { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class VirtualMachineFileInfo
{
    public string vmPathName { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class VirtualMachineTicket
{
    public string ticket { get; set; }

    public string sslThumbprint { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class HostServiceInfo
{
    [XmlElement("service")]
    public HostService[] service { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class HostService
{
    public string key { get; set; }

    public bool running { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class HostNetworkInfo
{
    [XmlElement("vnic")]
    public HostVirtualNic[] Vnic { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class HostVirtualNic
{
    [XmlElement("spec")]
    public HostVirtualNicSpec Spec { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class HostVirtualNicSpec
{
    [XmlElement("ip")]
    public HostIpConfig Ip { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class HostIpConfig
{
    [XmlElement("ipAddress")]
    public string IpAddress { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class GuestNicInfo
{
    [XmlElement("ipAddress")]
    public string[] IpAddress { get; set; }

    [XmlElement("dnsConfig")]
    public NetDnsConfigInfo DnsConfig { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class NetDnsConfigInfo
{
    [XmlElement("dhcp")]
    public bool Dhcp { get; set; }

    [XmlElement("ipAddress")]
    public string[] IpAddress { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class VirtualMachineSnapshotTree
{
    [XmlElement("childSnapshotList")]
    public VirtualMachineSnapshotTree[] childSnapshotList { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class VirtualMachineUsageOnDatastore
{
    public long committed { get; set; }

    public long uncommitted { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class VirtualMachineQuickStats
{
    [XmlElement("overallCpuUsage")]
    public int OverallCpuUsage { get; set; }

    [XmlElement("overallCpuDemand")]
    public int OverallCpuDemand { get; set; }

    [XmlElement("guestMemoryUsage")]
    public int GuestMemoryUsage { get; set; }

    [XmlElement("hostMemoryUsage")]
    public int HostMemoryUsage { get; set; }

    [XmlElement("uptimeSeconds")]
    public int UptimeSeconds { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public class VirtualMachineGuestSummary
{
    public string ipAddress { get; set; }
}

[XmlType(Namespace = "urn:vim25")]
public enum VirtualMachinePowerState { poweredOff, poweredOn, suspended }

[XmlType(Namespace = "urn:vim25")]
public enum ManagedEntityStatus { gray, green, yellow, red }

[XmlType(Namespace = "urn:vim25")]
public enum VirtualMachineConnectionState { connected, disconnected, orphaned, inaccessible, invalid }

[XmlType(Namespace = "urn:vim25")]
public enum VirtualMachineToolsStatus { toolsNotInstalled, toolsNotRunning, toolsOld, toolsOk }

[XmlType(Namespace = "urn:vim25")] public class VirtualMachineConfigSummary { }
[XmlType(Namespace = "urn:vim25")] public class VirtualMachineRuntimeInfo { }
[XmlType(Namespace = "urn:vim25")] public class VirtualMachineBootOptions { }
[XmlType(Namespace = "urn:vim25")] public class VirtualMachineFlagInfo { }
[XmlType(Namespace = "urn:vim25")] public class GuestScreenInfo { }
[XmlType(Namespace = "urn:vim25")] public class GuestDiskInfo { }
[XmlType(Namespace = "urn:vim25")] public class CustomFieldValue { }
[XmlType(Namespace = "urn:vim25")] public class MissingProperty { }
[XmlType(Namespace = "urn:vim25")] public class MissingObject { }
[XmlType(Namespace = "urn:vim25")] public class ID { }
[XmlType(Namespace = "urn:vim25")] public class KeyAnyValue { }
[XmlType(Namespace = "urn:vim25")] public class KeyValue { }
[XmlType(Namespace = "urn:vim25")] public class ElementDescription { }
[XmlType(Namespace = "urn:vim25")] public class TypeDescription { }
[XmlType(Namespace = "urn:vim25")] public class PerfInterval { }
[XmlType(Namespace = "urn:vim25")] public class ScheduledTaskDetail { }
[XmlType(Namespace = "urn:vim25")] public class ClusterDasVmConfigSpec { }
[XmlType(Namespace = "urn:vim25")] public class ClusterDpmHostConfigInfo { }
[XmlType(Namespace = "urn:vim25")] public class ClusterDpmHostConfigSpec { }
[XmlType(Namespace = "urn:vim25")] public class ClusterDrsVmConfigInfo { }
[XmlType(Namespace = "urn:vim25")] public class ClusterDrsVmConfigSpec { }
[XmlType(Namespace = "urn:vim25")] public class ClusterGroupInfo { }
[XmlType(Namespace = "urn:vim25")] public class ClusterGroupSpec { }
[XmlType(Namespace = "urn:vim25")] public class ClusterRuleInfo { }
[XmlType(Namespace = "urn:vim25")] public class ClusterRuleSpec { }
[XmlType(Namespace = "urn:vim25")] public class DistributedVirtualSwitchHostMemberPnicSpec { }
[XmlType(Namespace = "urn:vim25")] public class FcoeConfigVlanRange { }
[XmlType(Namespace = "urn:vim25")] public class GuestInfoNamespaceGenerationInfo { }
[XmlType(Namespace = "urn:vim25")] public class GuestStackInfo { }
[XmlType(Namespace = "urn:vim25")] public class HostCpuIdInfo { }
[XmlType(Namespace = "urn:vim25")] public class HostDhcpService { }
[XmlType(Namespace = "urn:vim25")] public class HostFeatureMask { }
[XmlType(Namespace = "urn:vim25")] public class HostInternetScsiHbaParamValue { }
[XmlType(Namespace = "urn:vim25")] public class HostIpConfigIpV6Address { }
[XmlType(Namespace = "urn:vim25")] public class HostIpRouteEntry { }
[XmlType(Namespace = "urn:vim25")] public class HostIpRouteOp { }
[XmlType(Namespace = "urn:vim25")] public class HostNatService { }
[XmlType(Namespace = "urn:vim25")] public class HostNatServicePortForwardSpec { }
[XmlType(Namespace = "urn:vim25")] public class HostNetStackInstance { }
[XmlType(Namespace = "urn:vim25")] public class HostOpaqueNetworkInfo { }
[XmlType(Namespace = "urn:vim25")] public class HostOpaqueSwitch { }
[XmlType(Namespace = "urn:vim25")] public class HostOpaqueSwitchPhysicalNicZone { }
[XmlType(Namespace = "urn:vim25")] public class HostPortGroup { }
[XmlType(Namespace = "urn:vim25")] public class HostPortGroupPort { }
[XmlType(Namespace = "urn:vim25")] public class HostProxySwitchHostLagConfig { }
[XmlType(Namespace = "urn:vim25")] public class NetIpConfigInfoIpAddress { }
[XmlType(Namespace = "urn:vim25")] public class NetIpRouteConfigInfoIpRoute { }
[XmlType(Namespace = "urn:vim25")] public class PhysicalNic { }
[XmlType(Namespace = "urn:vim25")] public class PhysicalNicLinkInfo { }
[XmlType(Namespace = "urn:vim25")] public class ReplicationInfoDiskSettings { }
[XmlType(Namespace = "urn:vim25")] public class StorageDrsOptionSpec { }
[XmlType(Namespace = "urn:vim25")] public class StorageDrsVmConfigInfo { }
[XmlType(Namespace = "urn:vim25")] public class StorageDrsVmConfigSpec { }
[XmlType(Namespace = "urn:vim25")] public class VAppEntityConfigInfo { }
[XmlType(Namespace = "urn:vim25")] public class VAppOvfSectionInfo { }
[XmlType(Namespace = "urn:vim25")] public class VAppOvfSectionSpec { }
[XmlType(Namespace = "urn:vim25")] public class VAppProductInfo { }
[XmlType(Namespace = "urn:vim25")] public class VAppProductSpec { }
[XmlType(Namespace = "urn:vim25")] public class VAppPropertyInfo { }
[XmlType(Namespace = "urn:vim25")] public class VAppPropertySpec { }
[XmlType(Namespace = "urn:vim25")] public class VirtualDeviceConfigSpec { }
[XmlType(Namespace = "urn:vim25")] public class VirtualMachineBootOptionsBootableDevice { }
[XmlType(Namespace = "urn:vim25")] public class VirtualMachineCpuIdInfoSpec { }
[XmlType(Namespace = "urn:vim25")] public class VirtualMachineDeviceRuntimeInfo { }
[XmlType(Namespace = "urn:vim25")] public class VirtualMachineFeatureRequirement { }
[XmlType(Namespace = "urn:vim25")] public class VirtualMachineMessage { }
[XmlType(Namespace = "urn:vim25")] public class VirtualMachineProfileSpec { }
[XmlType(Namespace = "urn:vim25")] public class AcquireCloneTicketRequestType { }
[XmlType(Namespace = "urn:vim25")] public class AcquireTicketRequestType { }
[XmlType(Namespace = "urn:vim25")] public class CurrentTimeRequestType { }
[XmlType(Namespace = "urn:vim25")] public class ImpersonateUserRequestType { }
[XmlType(Namespace = "urn:vim25")] public class LoginBySSPIRequestType { }
[XmlType(Namespace = "urn:vim25")] public class LoginByTokenRequestType { }
[XmlType(Namespace = "urn:vim25")] public class LoginRequestType { }
[XmlType(Namespace = "urn:vim25")] public class LogoutRequestType { }
[XmlType(Namespace = "urn:vim25")] public class PowerOffVMRequestType { }
[XmlType(Namespace = "urn:vim25")] public class PowerOnVMRequestType { }
[XmlType(Namespace = "urn:vim25")] public class RebootGuestRequestType { }
[XmlType(Namespace = "urn:vim25")] public class ReconfigVMRequestType { }
[XmlType(Namespace = "urn:vim25")] public class ResetVMRequestType { }
[XmlType(Namespace = "urn:vim25")] public class RetrievePropertiesRequestType { }
[XmlType(Namespace = "urn:vim25")] public class RetrieveServiceContentRequestType { }
[XmlType(Namespace = "urn:vim25")] public class SessionIsActiveRequestType { }
[XmlType(Namespace = "urn:vim25")] public class ShutdownGuestRequestType { }
[XmlType(Namespace = "urn:vim25")] public class SuspendVMRequestType { }
[XmlType(Namespace = "urn:vim25")] public class TerminateVMRequestType { }
