/*
 * Wraps a SOAP client for the VMware vSphere API: it normalizes the endpoint URL, opens the
 * client, and fetches the service content that every later call needs, because the session
 * manager, property collector and root folder all come from it. Calls must run in order:
 * construct, Connect, then Login, then queries or actions, then Logout. Logout closes the channel
 * and clears the state, so Connect is needed again after it. Inventory getters ask the property
 * collector for lists of property paths and turn the results into wrapper objects. Most
 * virtual-machine actions start a server task and poll it until it succeeds or fails. A static
 * flag controls a certificate callback shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace ElreRix
{
    public class ElreRixService
    {
        /// <summary>
        /// Static, so it is shared by every instance. It records whether the callback has been
        /// added, so the setter adds it at most once and removes it only when it was added.
        /// </summary>
        private static bool _sslValidationCallbackSet;
        private static bool _allowInvalidCertificates;

        private VimPortType _client;
        private ManagedObjectReference _serviceInstance;
        private ServiceContent _serviceContent;

        public string ConnectURL { get; private set; }

        /// <summary>
        /// Setting true hooks ServicePointManager, which affects every connection in the process
        /// that consults it, not just this class. Setting false unhooks it, and repeating the same
        /// value does nothing.
        /// </summary>
        public static bool AllowInvalidCertificates
        {
            get { return _allowInvalidCertificates; }
            set
            {
                _allowInvalidCertificates = value;

                if (value)
                {
                    if (!_sslValidationCallbackSet)
                    {
                        ServicePointManager.ServerCertificateValidationCallback
                            += new RemoteCertificateValidationCallback(IgnoreSslValidationCallback);

                        _sslValidationCallbackSet = true;
                    }
                }
                else
                {
                    if (_sslValidationCallbackSet)
                    {
                        // A new delegate for the same static method compares equal to the one
                        // added earlier, so this -= removes it.
                        ServicePointManager.ServerCertificateValidationCallback
                            -= new RemoteCertificateValidationCallback(IgnoreSslValidationCallback);

                        _sslValidationCallbackSet = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the string representation of the host product version (e.g. "6.7").
        /// </summary>
        public string HostVersionString
        {
            get
            {
                // Reads _serviceContent, which exists only between Connect and Logout.
                return _serviceContent.about.version;
            }
        }

        /// <summary>
        /// Returns the API version string based on the highest API version available on the host (e.g. "6.7"). 
        /// </summary>
        public string APIVersionString
        {
            get
            {
                return _serviceContent.about.apiVersion;
            }
        }

        public Version APIVersion
        {
            get
            {
                // For some reason, the Version is returned as a string, so we need to parse it.
                string versionString = APIVersionString;
                Version version;
                // Version.TryParse needs at least a major and a minor part. "6.7" parses to 6.7,
                // but "6", null or text falls back to 4.1. The value is parsed again on every
                // access.
                if (!Version.TryParse(versionString, out version))
                {
                    version = new Version(4, 1);
                }

                return version;
            }
        }

        public ElreRixService(string url)
        {
            // Note that the sample code doesn't work unless as suffix is added
            if (!url.EndsWith("/sdk", StringComparison.InvariantCultureIgnoreCase) &&
                !url.EndsWith("/ws", StringComparison.InvariantCultureIgnoreCase))
            {
                if (url.EndsWith("/", StringComparison.InvariantCultureIgnoreCase))
                {
                    url = url.TrimEnd('/') + "/sdk";
                }
                else
                {
                    url = url + "/sdk";
                }
            }

            ConnectURL = url;
        }

        /// <summary>
        /// Scans every type in this assembly and keeps those that are not obsolete, not enums, and
        /// whose full name contains "VMware", "Base" and "Lib". For each one it emits the chosen
        /// attribute text twice, once with the full name and once with the shortened name, and
        /// writes the result to the file.
        /// </summary>
        public void __GenerateXmlIncludes(string outputFilePath, bool generateXmlIncludeAttributes, bool generateSoapIncludeAttributes, bool generateServiceKnownTypeAttribute)
        {
            Type[] typeList = typeof(ElreRixService).Assembly.GetTypes();

            StringBuilder sb = new StringBuilder();
            // The text opens with a namespace line and a brace, and the closing brace is appended
            // after the loop. Attributes are appended one after another, each followed by ", ".
            sb.Append(@"namespace MyProject.Domain
{");

            foreach (Type type in typeList)
            {
                if (type.GetCustomAttributes(typeof(ObsoleteAttribute), false).Length == 0
                    && !type.IsEnum && type.FullName.Contains("VMware") && type.FullName.Contains("Base") && type.FullName.Contains("Lib"))
                {
                    string typeName = type.FullName;
                    // Takes the text starting five characters after the first "Base", which skips
                    // "Base" and one separator. For example, "Ns.VMware.Lib.Base.Folder" gives
                    // "Folder". An earlier "Base" inside another word would be used instead.
                    string className = type.FullName.Substring(type.FullName.IndexOf("Base") + 5);
                    if (generateXmlIncludeAttributes)
                    {
                        sb.Append("[System.Xml.Serialization.XmlIncludeAttribute(typeof(" + typeName + ")), ");
                        sb.Append("[System.Xml.Serialization.XmlIncludeAttribute(typeof(" + className + ")), ");
                    }

                    if (generateSoapIncludeAttributes)
                    {
                        sb.Append("[System.Xml.Serialization.SoapIncludeAttribute(typeof(" + typeName + ")), ");
                        sb.Append("[System.Xml.Serialization.SoapIncludeAttribute(typeof(" + className + ")), ");
                    }

                    if (generateServiceKnownTypeAttribute)
                    {
                        sb.Append("[System.ServiceModel.ServiceKnownType(typeof(" + typeName + ")), ");
                        sb.Append("[System.ServiceModel.ServiceKnownType(typeof(" + className + ")), ");
                    }
                }
            }

            sb.Append("}");
            string includeList = sb.ToString();

            // WriteAllText replaces any existing file at that path.
            File.WriteAllText(outputFilePath, includeList);
        }

        /// <summary>
        /// Accepts every server certificate, whatever errors are reported.
        /// </summary>
        private static bool IgnoreSslValidationCallback(Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return true;
        }

        /// <summary>
        /// The client is built only when none exists, so the URL, timeout and certificate setting
        /// passed on later calls are ignored until Logout clears it. Each call, however, fetches
        /// the service content again. With no timeout given, 60 minutes is used, so a value of 30
        /// seconds becomes 30000 ms.
        /// </summary>
        public void Connect(bool ignoreServerCertificateErrors, TimeSpan? clientTimeout = null)
        {
            if (_client == null)
            {
                var clientFactory = new ClientFactory();

                clientFactory.Url = ConnectURL;
                clientFactory.Timeout = (int)(clientTimeout ?? TimeSpan.FromMinutes(60)).TotalMilliseconds;
                clientFactory.IgnoreServerCertificateErrors = ignoreServerCertificateErrors;

                _client = clientFactory.CreateClient<VimPortTypeClient, VimPortType>((binding, address) => new VimPortTypeClient(binding, address));

                // ServiceInstance is the fixed root object of the vSphere API, and every other
                // reference is reached from its service content.
                _serviceInstance = new ManagedObjectReference { type = "ServiceInstance", Value = "ServiceInstance" };
            }

            _serviceContent = _client.RetrieveServiceContent(_serviceInstance);
        }

        /// <summary>
        /// Must follow Connect, because the session manager comes from _serviceContent.
        /// </summary>
        public void Login(string username, string password)
        {
            var sessionManager = _serviceContent.sessionManager;
            _client.Login(sessionManager, username, password, "en");
        }

        public void Logout()
        {
            var sessionManager = _serviceContent.sessionManager;

            // The finally block closes the channel and clears all three fields even if the server
            // logout throws. The exception still propagates after cleanup, and the next use needs
            // a new Connect.
            try
            {
                _client.Logout(sessionManager);
            }
            finally
            {
                // The channel is closed only if the client object implements ICommunicationObject.
                ICommunicationObject comObject = _client as ICommunicationObject;
                if (comObject != null)
                {
                    comObject.Close();
                }

                _client = null;
                _serviceContent = null;
                _serviceInstance = null;
            }
        }

        private ObjectContent[] RetrievePropertiesInternal(string rootType, string[] properties)
        {
            var rootView = _serviceContent.rootFolder;
            var collector = _serviceContent.propertyCollector;

            // With all set to false, only the listed paths are returned. allSpecified must be
            // true, because XML serialization leaves out a bool whose Specified flag is false.
            var propSpec = new PropertySpec
            {
                all = false,
                allSpecified = true,
                type = rootType,
                pathSet = properties
            };

            // The objects of the type are found by traversing the inventory from the root folder.
            var propFilterSpec = ElreRixHelpers.GetSearchFilterSpec(rootView, propSpec);

            var objectContent = _client.RetrieveProperties(new RetrievePropertiesRequest(collector, new PropertyFilterSpec[] { propFilterSpec })).returnval;
            return objectContent;
        }

        public ElreRixFolder[] GetFolders()
        {
            var properties = new List<string>();
            // Each getter starts from the common managed-entity paths and adds paths specific to
            // its type. It then hands the raw object contents to that type's static converter.
            properties.AddRange(ElreRixManagedEntity.PropertyPaths.All);

            var objectContent = RetrievePropertiesInternal("Folder", properties.ToArray());
            var folders = ElreRixFolder.FoldersFromObjectContents(objectContent);
            return folders;
        }

        public ElreRixVirtualMachine[] GetVirtualMachines()
        {
            var properties = new List<string>();
            properties.AddRange(ElreRixManagedEntity.PropertyPaths.All);
            // The virtual-machine path list depends on APIVersion, so it can differ between
            // servers.
            properties.AddRange(ElreRixVirtualMachine.PropertyPaths.AllPropertiesValidForAPIVersion(APIVersion));
            properties.AddRange(ElreRixVirtualMachineConfigInfo.PropertyPaths.All);
            properties.AddRange(ElreRixVirtualMachineGuestInfo.PropertyPaths.All);
            properties.AddRange(ElreRixVirtualMachineRuntimeInfo.PropertyPaths.All);
            properties.AddRange(ElreRixVirtualMachineSnapshotInfo.PropertyPaths.All);
            properties.AddRange(ElreRixVirtualMachineStorageInfo.PropertyPaths.All);
            properties.AddRange(ElreRixVirtualMachineSummary.PropertyPaths.All);

            var objectContent = RetrievePropertiesInternal("VirtualMachine", properties.ToArray());
            var vms = ElreRixVirtualMachine.VirtualMachinesFromObjectContents(objectContent);
            return vms;
        }

        public ElreRixVirtualApp[] GetVirtualApps()
        {
            var properties = new List<string>();
            properties.AddRange(ElreRixManagedEntity.PropertyPaths.All);
            properties.AddRange(ElreRixVirtualApp.PropertyPaths.AllPropertiesValidForAPIVersion(APIVersion));

            var objectContent = RetrievePropertiesInternal("VirtualApp", properties.ToArray());
            var virtualApps = ElreRixVirtualApp.VirtualAppsFromObjectContents(objectContent);
            return virtualApps;
        }

        public ElreRixDatacenter[] GetDatacenters()
        {
            var properties = new List<string>();
            properties.AddRange(ElreRixManagedEntity.PropertyPaths.All);
            properties.AddRange(ElreRixDatacenter.PropertyPaths.All);

            var objectContent = RetrievePropertiesInternal("Datacenter", properties.ToArray());
            var datacenters = ElreRixDatacenter.DatacentersFromObjectContents(objectContent);
            return datacenters;
        }

        public ElreRixHostSystem[] GetHostSystems()
        {
            var properties = new List<string>();
            properties.AddRange(ElreRixManagedEntity.PropertyPaths.All);
            properties.AddRange(ElreRixHostSystem.PropertyPaths.All);
            properties.AddRange(ElreRixHostConfigInfo.PropertyPaths.All);

            var objectContent = RetrievePropertiesInternal("HostSystem", properties.ToArray());
            var hostSystems = ElreRixHostSystem.HostSystemsFromObjectContents(objectContent);
            return hostSystems;
        }

        /// <summary>
        /// Returns the SSH running state per host, keyed case-insensitively by the host's
        /// ManagedEntity obj value, and fetches all hosts in one RetrieveProperties call. Hosts
        /// without that value get no entry. A value of null means unknown. For example, host A with
        /// key "host-1" and SSH running, plus host B with key "host-2" and no MoRef, gives
        /// {"host-1": true, "host-2": null}. Duplicate keys keep the later host.
        /// </summary>
        public Dictionary<string, bool?> GetHostSshStates(ElreRixHostSystem[] hosts)
        {
            var states = new Dictionary<string, bool?>(StringComparer.OrdinalIgnoreCase);
            // Maps each requested MoRef value back to its result key, so the reply objects can be
            // matched to hosts.
            var hostPathByManagedObjectReference = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var propertySpecs = new List<ObjectSpec>();

            foreach (ElreRixHostSystem host in hosts)
            {
                string hostPath = host?.ManagedEntity?.obj?.Value;
                ManagedObjectReference hostReference = host?.MoRef;

                if (string.IsNullOrWhiteSpace(hostPath))
                {
                    continue;
                }

                // Set before the MoRef check, so every host with a key appears in the result even
                // when its state cannot be read.
                states[hostPath] = null;

                if (hostReference == null || string.IsNullOrWhiteSpace(hostReference.Value))
                {
                    continue;
                }

                hostPathByManagedObjectReference[hostReference.Value] = hostPath;
                propertySpecs.Add(new ObjectSpec
                {
                    obj = hostReference
                });
            }

            // When no host has a usable MoRef, the server is not called and every entry stays
            // null.
            if (propertySpecs.Count == 0)
            {
                return states;
            }

            var propertyCollector = _serviceContent.propertyCollector;
            var propertyFilterSpec = new PropertyFilterSpec
            {
                objectSet = propertySpecs.ToArray(),
                propSet = new PropertySpec[]
                {
                    new PropertySpec
                    {
                        type = "HostSystem",
                        pathSet = new string[] { "config.service" }
                    }
                }
            };

            var objectContents = _client.RetrieveProperties(new RetrievePropertiesRequest(propertyCollector, new PropertyFilterSpec[] { propertyFilterSpec })).returnval;

            if (objectContents == null)
            {
                return states;
            }

            foreach (var objectContent in objectContents)
            {
                string hostPath;
                // Reply objects that were not requested here are skipped.
                if (!hostPathByManagedObjectReference.TryGetValue(objectContent.obj.Value, out hostPath))
                {
                    continue;
                }

                HostServiceInfo serviceInfo = ElreRixPropertyHelper.GetPropertyValueOrDefault<HostServiceInfo>(objectContent, "config.service");
                // The SSH entry is matched on key "ssh", ignoring case. If there is no service
                // list or no such entry, the host's value stays null.
                HostService sshService = serviceInfo?.service
                    ?.FirstOrDefault(item => string.Equals(item.key, "ssh", StringComparison.OrdinalIgnoreCase));

                if (sshService != null)
                {
                    states[hostPath] = sshService.running;
                }
            }

            return states;
        }

        /// <summary>
        /// Acts through the host's ServiceSystem reference and throws when it or the host is null.
        /// The service call is not a task, so nothing is polled afterwards.
        /// </summary>
        public void ChangeHostSshService(ElreRixHostSystem host, bool start)
        {
            ManagedObjectReference serviceSystemReference = host?.ServiceSystem;

            if (serviceSystemReference == null)
            {
                throw new Exception("Host service system reference is missing.");
            }

            if (start)
            {
                _client.StartService(serviceSystemReference, "ssh");
            }
            else
            {
                _client.StopService(serviceSystemReference, "ssh");
            }
        }

        public ElreRixComputeResource[] GetComputeResources()
        {
            var properties = new List<string>();
            properties.AddRange(ElreRixManagedEntity.PropertyPaths.All);

            var objectContent = RetrievePropertiesInternal("ComputeResource", properties.ToArray());
            var computeResources = ElreRixComputeResource.FromObjectContents(objectContent);
            return computeResources;
        }

        /// <summary>
        /// A ticketType equal to "clone" (the enum name, compared case-sensitively) uses
        /// AcquireCloneTicket, and any other string is passed to AcquireTicket. A missing ticket
        /// gives an empty string, so the result is never null.
        /// </summary>
        public string GetVirtualMachineTicket(string ticketType)
        {
            string result = string.Empty;

            if (ticketType == ElreRixVirtualMachineTicketTypes.clone.ToString())
            {
                result = _client.AcquireCloneTicket(_serviceContent.sessionManager);
                if (result == null)
                {
                    result = string.Empty;
                }
            }
            else
            {
                var ticket = _client.AcquireTicket(_serviceContent.sessionManager, ticketType);
                if (ticket != null && ticket.ticket != null)
                {
                    result = ticket.ticket;
                }
            }

            return result;
        }

        /// <summary>
        /// Change annotation of the virtual machine; the "annotation" option of its extra
        /// configuration, which the machine list reads, takes the same text.
        /// </summary>
        public void ChangeAnnotation(ManagedObjectReference virtualMachine, string annotation)
        {
            // Both values go into one reconfigure task, so they change together and the call
            // blocks until the task ends.
            var spec = new VirtualMachineConfigSpec() { annotation = annotation, extraConfig = new[] { new OptionValue { key = "annotation", value = annotation } } };
            ChangeVirtualMachineConfig(virtualMachine, spec);
        }

        /// <summary>
        /// Change the VM configuration given a VirtualMachineConfigSpec.
        /// Waits until this task is done.
        /// </summary>
        public void ChangeVirtualMachineConfig(ManagedObjectReference virtualMachine, VirtualMachineConfigSpec virtualMachineConfigSpec)
        {
            var taskRef = _client.ReconfigVM_Task(virtualMachine, virtualMachineConfigSpec);
            WaitForTask(taskRef);
        }

        /// <summary>
        /// Creates a virtual machine in the folder, run by the resource pool, and waits until
        /// this task is done. Returns the new machine.
        /// </summary>
        public ManagedObjectReference CreateVM(ManagedObjectReference folder, VirtualMachineConfigSpec virtualMachineConfigSpec, ManagedObjectReference pool)
        {
            var taskRef = _client.CreateVM_Task(folder, virtualMachineConfigSpec, pool, null);
            // The task result is cast directly, so a result that is not a ManagedObjectReference
            // throws InvalidCastException.
            return (ManagedObjectReference)WaitForTask(taskRef);
        }

        /// <summary>
        /// Power on the VM, possibly onto another host
        /// </summary>
        public void PowerOnVM(ManagedObjectReference virtualMachine, ManagedObjectReference host)
        {
            var taskRef = _client.PowerOnVM_Task(virtualMachine, host);
            WaitForTask(taskRef);
        }

        /// <summary>
        /// Powers off the virtual machine and waits until the task is done.
        /// </summary>
        public void PowerOffVM(ManagedObjectReference virtualMachine)
        {
            var taskRef = _client.PowerOffVM_Task(virtualMachine);
            WaitForTask(taskRef);
        }

        /// <summary>
        /// Reboot the guest operating system of the virtual machine
        /// </summary>
        public void RebootGuest(ManagedObjectReference virtualMachine)
        {
            // The guest operations and TerminateVM call the server directly and do not wait for
            // any task.
            _client.RebootGuest(virtualMachine);
        }

        /// <summary>
        /// Shutdown the guest operating system of the virtual machine, as if this was issued under the guest OS.
        /// </summary>
        public void ShutdownGuest(ManagedObjectReference virtualMachine)
        {
            _client.ShutdownGuest(virtualMachine);
        }

        /// <summary>
        /// Puts the guest operating system of the virtual machine on standby
        /// </summary>
        public void StandbyGuest(ManagedObjectReference virtualMachine)
        {
            _client.StandbyGuest(virtualMachine);
        }

        /// <summary>
        /// Suspends a virtual machine
        /// </summary>
        public void SuspendVM(ManagedObjectReference virtualMachine)
        {
            var taskRef = _client.SuspendVM_Task(virtualMachine);
            WaitForTask(taskRef);
        }

        /// <summary>
        /// Resets a virtual machine
        /// </summary>
        public void ResetVM(ManagedObjectReference virtualMachine)
        {
            var taskRef = _client.ResetVM_Task(virtualMachine);
            WaitForTask(taskRef);
        }

        /// <summary>
        /// Terminates a virtual machine
        /// </summary>
        public void TerminateVM(ManagedObjectReference virtualMachine)
        {
            _client.TerminateVM(virtualMachine);
        }

        /// <summary>
        /// Waits for task to complete.
        /// </summary>
        /// <param name="taskMoRef">Task whose completion to wait for.</param>
        /// <returns>The task result if the task completed successfully, otherwise throws TaskFailedException</returns>
        /// <exception cref="TaskFailedException">Thrown with the task error message if the task failed.</exception>
        public object WaitForTask(ManagedObjectReference taskMoRef)
        {
            // Polls every 2 seconds with no attempt limit until the state is success or error. A
            // task that reads queued, then running, then success takes three reads and two sleeps,
            // while one that is already done returns without sleeping.
            TaskInfo taskInfo = GetTaskInfo(taskMoRef);

            while (taskInfo.state != TaskInfoState.success)
            {
                if (taskInfo.state == TaskInfoState.error)
                {
                    string taskErrorMessage = taskInfo.error.ErrorMessageForException();
                    // The task's error text becomes the exception message, so callers see the
                    // server's reason.
                    throw new TaskFailedException(message: taskErrorMessage);
                }
                System.Threading.Thread.Sleep(2000);
                taskInfo = GetTaskInfo(taskMoRef);
            }
            return taskInfo.result;
        }

        /// <summary>
        /// Reads the task's "info" property through the property collector. It returns null unless
        /// exactly one object comes back and it has a property set.
        /// </summary>
        public TaskInfo GetTaskInfo(ManagedObjectReference task)
        {
            var collector = _serviceContent.propertyCollector;

            var filterSpec = ElreRixHelpers.GetSpecificTaskFilterSpec(task);
            var objContentArr = _client.RetrieveProperties(new RetrievePropertiesRequest(collector, new PropertyFilterSpec[] { filterSpec })).returnval;

            if ((objContentArr != null) && (objContentArr.Length == 1))
            {
                var objContent = objContentArr[0];
                var dynamicPropArr = objContent.propSet;
                if (dynamicPropArr != null)
                {
                    var taskInfo = ElreRixPropertyHelper.GetPropertyValueOrDefault<TaskInfo>(dynamicPropArr, "info");
                    return taskInfo;
                }
            }
            return null;
        }
    }

    public enum ElreRixVirtualMachineTicketTypes
    {
        /// <summary>
        /// Its ToString() value "clone" is the string GetVirtualMachineTicket compares against.
        /// </summary>
        clone
    }

    /// <summary>
    /// Thrown by WaitForTask when the task ends in error, with the task's error message.
    /// </summary>
    public class TaskFailedException : Exception
    {
        public TaskFailedException(string message) : base(message)
        {
        }
    }
}
