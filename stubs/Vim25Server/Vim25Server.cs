// Stand-in for a vCenter/ESXi server's SOAP API (vim25): a small loopback HTTPS server, with a
// self-signed certificate made at start, that answers the operations the module calls from an
// inventory file (see inventory.json beside this file). Power state, reconfiguration and new
// machines are kept in memory; every task it returns reads as finished.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public sealed class Vim25Server
{
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly XNamespace Vim = "urn:vim25";
    static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
    const string SessionCookie = "vmware_soap_session";

    // The managed object types and their parents, and the type of each property the server serves.
    static readonly Dictionary<string, string> BaseType = new()
    {
        ["Folder"] = "ManagedEntity", ["Datacenter"] = "ManagedEntity", ["ComputeResource"] = "ManagedEntity",
        ["ClusterComputeResource"] = "ComputeResource", ["ResourcePool"] = "ManagedEntity", ["VirtualApp"] = "ResourcePool",
        ["HostSystem"] = "ManagedEntity", ["VirtualMachine"] = "ManagedEntity", ["Datastore"] = "ManagedEntity",
        ["ManagedEntity"] = "ManagedObject", ["Task"] = "ManagedObject",
    };

    static readonly Dictionary<string, string[]> Fields = new()
    {
        ["ManagedEntity"] = new[] { "name:string", "parent:MOR", "customValue:CustomFieldValue[]", "overallStatus:ManagedEntityStatus", "configStatus:ManagedEntityStatus" },
        ["Folder"] = new[] { "childEntity:MOR[]" },
        ["Datacenter"] = new[] { "vmFolder:MOR", "hostFolder:MOR", "datastoreFolder:MOR", "networkFolder:MOR", "datastore:MOR[]", "network:MOR[]" },
        ["ComputeResource"] = new[] { "resourcePool:MOR", "host:MOR[]", "datastore:MOR[]" },
        ["ResourcePool"] = new[] { "owner:MOR", "resourcePool:MOR[]", "vm:MOR[]" },
        ["VirtualApp"] = new[] { "parentFolder:MOR", "parentVApp:MOR" },
        ["HostSystem"] = new[] { "hardware:HostHardwareInfo", "config:HostConfigInfo", "vm:MOR[]", "datastore:MOR[]", "network:MOR[]", "datastoreBrowser:MOR" },
        ["VirtualMachine"] = new[] { "config:VirtualMachineConfigInfo", "environmentBrowser:MOR", "resourcePool:MOR", "parentVApp:MOR", "runtime:VirtualMachineRuntimeInfo", "guest:GuestInfo", "summary:VirtualMachineSummary", "datastore:MOR[]", "network:MOR[]", "snapshot:VirtualMachineSnapshotInfo", "guestHeartbeatStatus:ManagedEntityStatus", "storage:VirtualMachineStorageInfo" },
        ["Task"] = new[] { "info:TaskInfo" },
        ["ServiceContent"] = new[] { "rootFolder:MOR", "propertyCollector:MOR", "about:AboutInfo", "sessionManager:MOR" },
        ["AboutInfo"] = new[] { "name:string", "fullName:string", "vendor:string", "version:string", "build:string", "apiType:string", "apiVersion:string" },
        ["OptionValue"] = new[] { "key:string", "value:anyType" },
        ["HostHardwareInfo"] = new[] { "memorySize:long" },
        ["HostConfigInfo"] = new[] { "product:AboutInfo", "network:HostNetworkInfo", "service:HostServiceInfo", "option:OptionValue[]" },
        ["HostNetworkInfo"] = new[] { "vnic:HostVirtualNic[]" },
        ["HostVirtualNic"] = new[] { "device:string", "spec:HostVirtualNicSpec" },
        ["HostVirtualNicSpec"] = new[] { "ip:HostIpConfig" },
        ["HostIpConfig"] = new[] { "dhcp:boolean", "ipAddress:string" },
        ["HostServiceInfo"] = new[] { "service:HostService[]" },
        ["HostService"] = new[] { "key:string", "label:string", "running:boolean" },
        ["VirtualMachineConfigInfo"] = new[] { "changeVersion:string", "name:string", "guestFullName:string", "version:string", "uuid:string", "instanceUuid:string", "template:boolean", "guestId:string", "alternateGuestName:string", "annotation:string", "files:VirtualMachineFileInfo", "hardware:VirtualHardware", "extraConfig:OptionValue[]" },
        ["VirtualMachineFileInfo"] = new[] { "vmPathName:string" },
        ["VirtualHardware"] = new[] { "numCPU:int", "memoryMB:int" },
        ["VirtualMachineRuntimeInfo"] = new[] { "host:MOR", "connectionState:VirtualMachineConnectionState", "powerState:VirtualMachinePowerState", "toolsInstallerMounted:boolean", "suspendInterval:long", "maxCpuUsage:int", "maxMemoryUsage:int", "numMksConnections:int" },
        ["GuestInfo"] = new[] { "toolsStatus:VirtualMachineToolsStatus", "toolsVersion:string", "guestId:string", "guestFamily:string", "guestFullName:string", "hostName:string", "ipAddress:string", "net:GuestNicInfo[]", "guestState:string" },
        ["GuestNicInfo"] = new[] { "network:string", "ipAddress:string[]", "macAddress:string", "connected:boolean", "dnsConfig:NetDnsConfigInfo" },
        ["NetDnsConfigInfo"] = new[] { "dhcp:boolean", "hostName:string", "domainName:string", "ipAddress:string[]" },
        ["VirtualMachineSummary"] = new[] { "vm:MOR", "runtime:VirtualMachineRuntimeInfo", "guest:VirtualMachineGuestSummary", "config:VirtualMachineConfigSummary", "quickStats:VirtualMachineQuickStats", "overallStatus:ManagedEntityStatus" },
        ["VirtualMachineGuestSummary"] = new[] { "guestId:string", "guestFullName:string", "hostName:string", "ipAddress:string" },
        ["VirtualMachineConfigSummary"] = new[] { "name:string", "template:boolean", "vmPathName:string", "memorySizeMB:int", "numCpu:int", "guestFullName:string" },
        ["VirtualMachineQuickStats"] = new[] { "overallCpuUsage:int", "overallCpuDemand:int", "guestMemoryUsage:int", "hostMemoryUsage:int", "uptimeSeconds:int" },
        ["VirtualMachineSnapshotInfo"] = new[] { "currentSnapshot:MOR", "rootSnapshotList:VirtualMachineSnapshotTree[]" },
        ["VirtualMachineSnapshotTree"] = new[] { "snapshot:MOR", "vm:MOR", "name:string", "description:string", "childSnapshotList:VirtualMachineSnapshotTree[]" },
        ["VirtualMachineStorageInfo"] = new[] { "perDatastoreUsage:VirtualMachineUsageOnDatastore[]" },
        ["VirtualMachineUsageOnDatastore"] = new[] { "datastore:MOR", "committed:long", "uncommitted:long", "unshared:long" },
        ["TaskInfo"] = new[] { "key:string", "task:MOR", "state:TaskInfoState", "error:LocalizedMethodFault", "result:anyType" },
        ["LocalizedMethodFault"] = new[] { "fault:MethodFault", "localizedMessage:string" },
        ["MethodFault"] = new string[0],
    };

    static readonly HashSet<string> Scalars = new() { "string", "int", "long", "boolean" };

    readonly JsonObject inventory;
    readonly JsonObject objects;
    readonly HashSet<string> sessions = new();
    readonly object gate = new();
    int nextId = 1;
    WebApplication app;

    public int Port { get; private set; }

    Vim25Server(string inventoryPath)
    {
        inventory = JsonNode.Parse(File.ReadAllText(inventoryPath)).AsObject();
        objects = inventory["objects"].AsObject();
    }

    /// <summary>
    /// Starts the server on 127.0.0.1 at the port (0 takes a free one).
    /// </summary>
    public static async Task<Vim25Server> StartAsync(string inventoryPath, int port)
    {
        var server = new Vim25Server(inventoryPath);
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        var certificate = CreateCertificate();
        builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port, l => l.UseHttps(certificate)));
        server.app = builder.Build();
        server.app.MapPost("/sdk", server.HandleAsync);
        await server.app.StartAsync();
        server.Port = new Uri(server.app.Urls.First()).Port;
        return server;
    }

    public Task StopAsync() => app.StopAsync();

    static X509Certificate2 CreateCertificate()
    {
        using var key = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.Loopback);
        names.AddDnsName("localhost");
        request.CertificateExtensions.Add(names.Build());
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
    }

    public static async Task<int> Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: Vim25Server <inventory.json> [port]");
            return 2;
        }
        var server = await StartAsync(args[0], args.Length > 1 ? int.Parse(args[1]) : 8443);
        Console.WriteLine($"vim25 stand-in listening on https://127.0.0.1:{server.Port}/sdk");
        await server.app.WaitForShutdownAsync();
        return 0;
    }

    async Task HandleAsync(HttpContext context)
    {
        var envelope = await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted);
        var call = envelope.Root.Element(Soap + "Body").Elements().First();
        XElement body;
        lock (gate)
        {
            try
            {
                body = Dispatch(call, context);
            }
            catch (VimFault fault)
            {
                body = new XElement(Soap + "Fault",
                    new XElement("faultcode", "ServerFaultCode"),
                    new XElement("faultstring", fault.Message),
                    new XElement("detail", new XElement(Vim + (fault.Type + "Fault"), new XAttribute(Xsi + "type", fault.Type))));
                context.Response.StatusCode = 500;
            }
        }
        var reply = new XDocument(new XElement(Soap + "Envelope",
            new XAttribute(XNamespace.Xmlns + "soapenv", Soap.NamespaceName),
            new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"),
            new XAttribute(XNamespace.Xmlns + "xsi", Xsi.NamespaceName),
            new XElement(Soap + "Body", body)));
        context.Response.ContentType = "text/xml; charset=utf-8";
        await context.Response.WriteAsync(reply.ToString(SaveOptions.DisableFormatting));
    }

    sealed class VimFault : Exception
    {
        public readonly string Type;
        public VimFault(string type, string message) : base(message) => Type = type;
    }

    XElement Dispatch(XElement call, HttpContext context)
    {
        var op = call.Name.LocalName;
        var self = Mor(call.Element(Vim + "_this"));
        var response = new XElement(Vim + (op + "Response"));
        if (op == "RetrieveServiceContent")
        {
            response.Add(Value("returnval", "ServiceContent", new JsonObject
            {
                ["rootFolder"] = "Folder:" + (string)inventory["rootFolder"],
                ["propertyCollector"] = "PropertyCollector:propertyCollector",
                ["about"] = inventory["about"].DeepClone(),
                ["sessionManager"] = "SessionManager:SessionManager",
            }, false));
            return response;
        }
        if (op == "Login")
        {
            if ((string)call.Element(Vim + "userName") != (string)inventory["user"] || (string)call.Element(Vim + "password") != (string)inventory["password"])
                throw new VimFault("InvalidLogin", "Cannot complete login due to an incorrect user name or password.");
            var session = Guid.NewGuid().ToString();
            sessions.Add(session);
            context.Response.Headers.SetCookie = $"{SessionCookie}=\"{session}\"; Path=/";
            response.Add(new XElement(Vim + "returnval", new XElement(Vim + "key", session), new XElement(Vim + "userName", (string)inventory["user"])));
            return response;
        }
        var cookie = context.Request.Cookies[SessionCookie]?.Trim('"');
        if (cookie == null || !sessions.Contains(cookie))
            throw new VimFault("NotAuthenticated", "The session is not authenticated.");
        switch (op)
        {
            case "Logout":
                sessions.Remove(cookie);
                break;
            case "RetrieveProperties":
                foreach (var content in RetrieveProperties(call.Elements(Vim + "specSet")))
                    response.Add(content);
                break;
            case "PowerOnVM_Task":
                response.Add(TaskFor(() => SetPowerState(self, "poweredOn", "poweredOff", "suspended")));
                break;
            case "PowerOffVM_Task":
                response.Add(TaskFor(() => SetPowerState(self, "poweredOff", "poweredOn", "suspended")));
                break;
            case "SuspendVM_Task":
                response.Add(TaskFor(() => SetPowerState(self, "suspended", "poweredOn")));
                break;
            case "ResetVM_Task":
                response.Add(TaskFor(() => SetPowerState(self, "poweredOn", "poweredOn")));
                break;
            case "ShutdownGuest":
                SetPowerState(self, "poweredOff", "poweredOn");
                break;
            case "RebootGuest":
                SetPowerState(self, "poweredOn", "poweredOn");
                break;
            case "StandbyGuest":
                SetPowerState(self, "suspended", "poweredOn");
                break;
            case "ReconfigVM_Task":
                response.Add(TaskFor(() => Reconfigure(self, call.Element(Vim + "spec"))));
                break;
            case "CreateVM_Task":
                response.Add(TaskFor(() => CreateVM(self, call.Element(Vim + "config"), Mor(call.Element(Vim + "pool")))));
                break;
            default:
                throw new VimFault("NotImplemented", $"The stand-in does not serve {op}.");
        }
        return response;
    }

    // ----- inventory -----

    static string Mor(XElement element) => element == null ? null : (string)element.Attribute("type") + ":" + element.Value;

    JsonObject Entity(string mor, string type = null)
    {
        var id = mor?.Substring(mor.IndexOf(':') + 1);
        if (id == null || !(objects[id] is JsonObject entity) || (type != null && !IsA((string)entity["type"], type)))
            throw new VimFault("ManagedObjectNotFound", $"The object '{mor}' has already been deleted or has not been completely created");
        return entity;
    }

    static bool IsA(string type, string wanted)
    {
        for (var t = type; t != null; t = BaseType.GetValueOrDefault(t))
            if (t == wanted)
                return true;
        return false;
    }

    static string FieldType(string ownerType, string field)
    {
        for (var t = ownerType; t != null; t = BaseType.GetValueOrDefault(t))
            foreach (var entry in Fields.GetValueOrDefault(t) ?? new string[0])
                if (entry.StartsWith(field + ":"))
                    return entry.Substring(field.Length + 1);
        return null;
    }

    static JsonObject Child(JsonObject parent, string name) => (JsonObject)(parent[name] ??= new JsonObject());

    static IEnumerable<string> Refs(JsonNode node) =>
        node is JsonArray array ? array.Select(n => (string)n) : node == null ? Enumerable.Empty<string>() : new[] { (string)node };

    // ----- RetrieveProperties -----

    IEnumerable<XElement> RetrieveProperties(IEnumerable<XElement> specSet)
    {
        foreach (var spec in specSet)
        {
            var found = new List<string>();
            foreach (var objectSpec in spec.Elements(Vim + "objectSet"))
            {
                var named = new Dictionary<string, XElement>();
                foreach (var traversal in objectSpec.Descendants(Vim + "selectSet").Where(s => s.Element(Vim + "path") != null && s.Element(Vim + "name") != null))
                    named[(string)traversal.Element(Vim + "name")] = traversal;
                var start = Mor(objectSpec.Element(Vim + "obj"));
                Entity(start);
                if ((string)objectSpec.Element(Vim + "skip") != "true")
                    Add(found, start);
                Traverse(start, objectSpec.Elements(Vim + "selectSet"), named, found, new HashSet<string>());
            }
            foreach (var mor in found)
            {
                var entity = Entity(mor);
                var type = (string)entity["type"];
                var props = spec.Elements(Vim + "propSet").Where(p => IsA(type, (string)p.Element(Vim + "type"))).ToList();
                if (props.Count == 0)
                    continue;
                var content = new XElement(Vim + "returnval", MorElement("obj", mor, false));
                foreach (var path in props.SelectMany(p => p.Elements(Vim + "pathSet")).Select(p => p.Value).Distinct())
                {
                    var (value, valueType) = Lookup(entity, type, path);
                    if (value != null)
                        content.Add(new XElement(Vim + "propSet", new XElement(Vim + "name", path), Value("val", valueType, value, true)));
                }
                yield return content;
            }
        }
    }

    static void Add(List<string> found, string mor)
    {
        if (!found.Contains(mor))
            found.Add(mor);
    }

    void Traverse(string mor, IEnumerable<XElement> selectSet, Dictionary<string, XElement> named, List<string> found, HashSet<string> walked)
    {
        var type = (string)Entity(mor)["type"];
        foreach (var selection in selectSet)
        {
            var traversal = selection.Element(Vim + "path") != null ? selection : named.GetValueOrDefault((string)selection.Element(Vim + "name"));
            if (traversal == null || !IsA(type, (string)traversal.Element(Vim + "type")) || !walked.Add(mor + "/" + traversal.Element(Vim + "name")?.Value + traversal.Element(Vim + "path").Value))
                continue;
            foreach (var target in Refs(Entity(mor)[(string)traversal.Element(Vim + "path")]))
            {
                if (objects[target.Substring(target.IndexOf(':') + 1)] == null)
                    continue;
                if ((string)traversal.Element(Vim + "skip") != "true")
                    Add(found, target);
                Traverse(target, traversal.Elements(Vim + "selectSet"), named, found, walked);
            }
        }
    }

    /// <summary>
    /// The value at a dotted property path and its vim25 type; a path the object does not hold
    /// reads as unset.
    /// </summary>
    static (JsonNode, string) Lookup(JsonObject entity, string type, string path)
    {
        JsonNode node = entity;
        var nodeType = type;
        foreach (var part in path.Split('.'))
        {
            nodeType = FieldType(nodeType, part);
            node = (node as JsonObject)?[part];
            if (node == null || nodeType == null)
                return (null, null);
        }
        return (node, nodeType);
    }

    // ----- the wire form of values -----

    static XElement MorElement(string name, string mor, bool typed)
    {
        var split = mor.IndexOf(':');
        var element = new XElement(Vim + name, new XAttribute("type", mor.Substring(0, split)), mor.Substring(split + 1));
        if (typed)
            element.Add(new XAttribute(Xsi + "type", "ManagedObjectReference"));
        return element;
    }

    /// <summary>
    /// Writes a value of the vim25 type under the element name; typed adds the xsi:type that a
    /// value in an anyType slot (val, OptionValue.value, TaskInfo.result) or a fault carries.
    /// </summary>
    static XElement Value(string name, string type, JsonNode value, bool typed)
    {
        if (type == "anyType")
        {
            if (value is JsonObject reference)
                return MorElement(name, (string)reference["mor"], true);
            type = value.GetValueKind() switch { JsonValueKind.String => "string", JsonValueKind.Number => "int", _ => "boolean" };
            typed = true;
        }
        if (type == "MOR")
            return MorElement(name, (string)value, typed);
        if (type.EndsWith("[]"))
        {
            // An array in an anyType slot: ArrayOfX holding one element a value.
            var item = type[..^2];
            var itemName = item == "MOR" ? "ManagedObjectReference" : item;
            var array = new XElement(Vim + name, new XAttribute(Xsi + "type", "ArrayOf" + char.ToUpper(itemName[0]) + itemName[1..]));
            foreach (var element in (JsonArray)value)
                array.Add(Value(itemName, item, element, false));
            return array;
        }
        var result = new XElement(Vim + name);
        if (Fields.TryGetValue(type, out var fields))
        {
            if (value["faultType"] is JsonNode faultType)
            {
                type = (string)faultType;
                typed = true;
            }
            foreach (var field in fields)
            {
                var split = field.IndexOf(':');
                var fieldName = field[..split];
                var fieldType = field[(split + 1)..];
                if (value[fieldName] is not JsonNode fieldValue)
                    continue;
                if (fieldType.EndsWith("[]"))
                    foreach (var element in (JsonArray)fieldValue)
                        result.Add(Value(fieldName, fieldType[..^2], element, false));
                else
                    result.Add(Value(fieldName, fieldType, fieldValue, false));
            }
        }
        else
        {
            result.Value = value.GetValueKind() == JsonValueKind.String ? (string)value : value.ToJsonString();
        }
        if (typed)
            result.Add(new XAttribute(Xsi + "type", Scalars.Contains(type) ? "xsd:" + type : type));
        return result;
    }

    // ----- operations on the inventory -----

    /// <summary>
    /// Runs the work as a task and answers the task's reference; the task reads as finished, in
    /// success with the work's result, or in error with the fault the work raised.
    /// </summary>
    XElement TaskFor(Func<JsonNode> work)
    {
        var id = "task-" + nextId++;
        var info = new JsonObject { ["key"] = id, ["task"] = "Task:" + id };
        try
        {
            var result = work();
            info["state"] = "success";
            if (result != null)
                info["result"] = result;
        }
        catch (VimFault fault)
        {
            info["state"] = "error";
            info["error"] = new JsonObject { ["fault"] = new JsonObject { ["faultType"] = fault.Type }, ["localizedMessage"] = fault.Message };
        }
        objects[id] = new JsonObject { ["type"] = "Task", ["info"] = info };
        return MorElement("returnval", "Task:" + id, false);
    }

    JsonNode SetPowerState(string vm, string newState, params string[] allowedFrom)
    {
        var entity = Entity(vm, "VirtualMachine");
        var runtime = Child(entity, "runtime");
        var state = (string)runtime["powerState"] ?? "poweredOff";
        if (!allowedFrom.Contains(state))
            throw new VimFault("InvalidPowerState", $"The attempted operation cannot be performed in the current state ({state}).");
        runtime["powerState"] = newState;
        if (entity["summary"]?["runtime"] is JsonObject summaryRuntime)
            summaryRuntime["powerState"] = newState;
        if (entity["summary"]?["quickStats"] is JsonObject quickStats)
            quickStats["uptimeSeconds"] = 0;
        return null;
    }

    JsonNode Reconfigure(string vm, XElement spec)
    {
        var entity = Entity(vm, "VirtualMachine");
        var config = Child(entity, "config");
        var hardware = Child(config, "hardware");
        if (spec.Element(Vim + "name") is XElement name)
            entity["name"] = config["name"] = name.Value;
        if (spec.Element(Vim + "annotation") is XElement annotation)
            config["annotation"] = annotation.Value;
        foreach (var option in spec.Elements(Vim + "extraConfig"))
        {
            var options = config["extraConfig"] as JsonArray ?? (JsonArray)(config["extraConfig"] = new JsonArray());
            var key = (string)option.Element(Vim + "key");
            options.Where(o => (string)o["key"] == key).ToList().ForEach(o => options.Remove(o));
            options.Add(new JsonObject { ["key"] = key, ["value"] = (string)option.Element(Vim + "value") });
        }
        if (spec.Element(Vim + "numCPUs") is XElement cpus)
        {
            var runtime = Child(entity, "runtime");
            var oldCount = (int?)hardware["numCPU"] ?? 1;
            // The CPU bound follows the count, at the same MHz for each virtual CPU.
            if (runtime["maxCpuUsage"] != null)
                runtime["maxCpuUsage"] = (int)runtime["maxCpuUsage"] / Math.Max(oldCount, 1) * int.Parse(cpus.Value);
            hardware["numCPU"] = int.Parse(cpus.Value);
        }
        if (spec.Element(Vim + "memoryMB") is XElement memory)
        {
            hardware["memoryMB"] = int.Parse(memory.Value);
            Child(entity, "runtime")["maxMemoryUsage"] = int.Parse(memory.Value);
        }
        return null;
    }

    JsonNode CreateVM(string folderMor, XElement spec, string poolMor)
    {
        var folder = Entity(folderMor, "Folder");
        var pool = Entity(poolMor, "ResourcePool");
        var name = (string)spec.Element(Vim + "name");
        if (string.IsNullOrEmpty(name))
            throw new VimFault("InvalidName", "The name of the virtual machine is empty.");
        if (Refs(folder["childEntity"]).Any(child => (string)Entity(child)["name"] == name))
            throw new VimFault("DuplicateName", $"The name '{name}' already exists.");
        var owner = Entity((string)pool["owner"]);
        var host = Refs(owner["host"]).FirstOrDefault();
        var id = "vm-" + (1000 + nextId++);
        var mor = "VirtualMachine:" + id;
        var datastorePath = (string)spec.Element(Vim + "files")?.Element(Vim + "vmPathName") ?? string.Empty;
        objects[id] = new JsonObject
        {
            ["type"] = "VirtualMachine",
            ["name"] = name,
            ["parent"] = folderMor,
            ["overallStatus"] = "green",
            ["resourcePool"] = poolMor,
            ["config"] = new JsonObject
            {
                ["name"] = name,
                ["uuid"] = Guid.NewGuid().ToString(),
                ["instanceUuid"] = Guid.NewGuid().ToString(),
                ["annotation"] = (string)spec.Element(Vim + "annotation") ?? string.Empty,
                ["files"] = new JsonObject { ["vmPathName"] = $"{datastorePath} {name}/{name}.vmx".TrimStart() },
                ["hardware"] = new JsonObject { ["numCPU"] = (int?)spec.Element(Vim + "numCPUs") ?? 1, ["memoryMB"] = (int?)spec.Element(Vim + "memoryMB") ?? 1024 },
            },
            ["runtime"] = new JsonObject { ["host"] = host, ["connectionState"] = "connected", ["powerState"] = "poweredOff" },
        };
        ((JsonArray)(folder["childEntity"] ??= new JsonArray())).Add(mor);
        ((JsonArray)(pool["vm"] ??= new JsonArray())).Add(mor);
        if (host != null)
            ((JsonArray)(Entity(host)["vm"] ??= new JsonArray())).Add(mor);
        return new JsonObject { ["mor"] = mor };
    }
}
