using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "RetrieveProperties", WrapperNamespace = "urn:vim25", IsWrapped = true)]
[DebuggerStepThrough]
public class RetrievePropertiesRequest
{
    [MessageBodyMember(Namespace = "urn:vim25", Order = 0)]
    public ManagedObjectReference _this;

    [MessageBodyMember(Namespace = "urn:vim25", Order = 1)]
    [XmlElement("specSet")]
    public PropertyFilterSpec[] specSet;

    public RetrievePropertiesRequest()
    {
    }

    public RetrievePropertiesRequest(ManagedObjectReference _this, PropertyFilterSpec[] specSet)
    {
        this._this = _this;
        this.specSet = specSet;
    }
}
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(WrapperName = "RetrievePropertiesResponse", WrapperNamespace = "urn:vim25", IsWrapped = true)]
[DebuggerStepThrough]
public class RetrievePropertiesResponse
{
    [MessageBodyMember(Namespace = "urn:vim25", Order = 0)]
    [XmlElement("returnval")]
    public ObjectContent[] returnval;

    public RetrievePropertiesResponse()
    {
    }

    public RetrievePropertiesResponse(ObjectContent[] returnval)
    {
        this.returnval = returnval;
    }
}
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[DebuggerStepThrough]
public class VimPortTypeClient : ClientBase<VimPortType>, VimPortType
{
    public enum EndpointConfiguration
    {
        VimPort
    }

    public VimPortTypeClient()
        : base(VimPortTypeClient.GetDefaultBinding(), VimPortTypeClient.GetDefaultEndpointAddress())
    {
        this.Endpoint.Name = EndpointConfiguration.VimPort.ToString();
    }

    public VimPortTypeClient(EndpointConfiguration endpointConfiguration)
        : base(VimPortTypeClient.GetBindingForEndpoint(endpointConfiguration), VimPortTypeClient.GetEndpointAddress(endpointConfiguration))
    {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }

    public VimPortTypeClient(EndpointConfiguration endpointConfiguration, string remoteAddress)
        : base(VimPortTypeClient.GetBindingForEndpoint(endpointConfiguration), new EndpointAddress(remoteAddress))
    {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }

    public VimPortTypeClient(EndpointConfiguration endpointConfiguration, EndpointAddress remoteAddress)
        : base(VimPortTypeClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress)
    {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }

    public VimPortTypeClient(Binding binding, EndpointAddress remoteAddress)
        : base(binding, remoteAddress)
    {
    }

    public DateTime CurrentTime(ManagedObjectReference _this)
    {
        return base.Channel.CurrentTime(_this);
    }

    public Task<DateTime> CurrentTimeAsync(ManagedObjectReference _this)
    {
        return base.Channel.CurrentTimeAsync(_this);
    }

    public ServiceContent RetrieveServiceContent(ManagedObjectReference _this)
    {
        return base.Channel.RetrieveServiceContent(_this);
    }

    public Task<ServiceContent> RetrieveServiceContentAsync(ManagedObjectReference _this)
    {
        return base.Channel.RetrieveServiceContentAsync(_this);
    }

    public UserSession Login(ManagedObjectReference _this, string userName, string password, string locale)
    {
        return base.Channel.Login(_this, userName, password, locale);
    }

    public Task<UserSession> LoginAsync(ManagedObjectReference _this, string userName, string password, string locale)
    {
        return base.Channel.LoginAsync(_this, userName, password, locale);
    }

    public void Logout(ManagedObjectReference _this)
    {
        base.Channel.Logout(_this);
    }

    public Task LogoutAsync(ManagedObjectReference _this)
    {
        return base.Channel.LogoutAsync(_this);
    }

    public string AcquireCloneTicket(ManagedObjectReference _this)
    {
        return base.Channel.AcquireCloneTicket(_this);
    }

    public Task<string> AcquireCloneTicketAsync(ManagedObjectReference _this)
    {
        return base.Channel.AcquireCloneTicketAsync(_this);
    }

    public ManagedObjectReference ReconfigVM_Task(ManagedObjectReference _this, VirtualMachineConfigSpec spec)
    {
        return base.Channel.ReconfigVM_Task(_this, spec);
    }

    public Task<ManagedObjectReference> ReconfigVM_TaskAsync(ManagedObjectReference _this, VirtualMachineConfigSpec spec)
    {
        return base.Channel.ReconfigVM_TaskAsync(_this, spec);
    }

    public ManagedObjectReference PowerOnVM_Task(ManagedObjectReference _this, ManagedObjectReference host)
    {
        return base.Channel.PowerOnVM_Task(_this, host);
    }

    public Task<ManagedObjectReference> PowerOnVM_TaskAsync(ManagedObjectReference _this, ManagedObjectReference host)
    {
        return base.Channel.PowerOnVM_TaskAsync(_this, host);
    }

    public ManagedObjectReference PowerOffVM_Task(ManagedObjectReference _this)
    {
        return base.Channel.PowerOffVM_Task(_this);
    }

    public Task<ManagedObjectReference> PowerOffVM_TaskAsync(ManagedObjectReference _this)
    {
        return base.Channel.PowerOffVM_TaskAsync(_this);
    }

    public ManagedObjectReference SuspendVM_Task(ManagedObjectReference _this)
    {
        return base.Channel.SuspendVM_Task(_this);
    }

    public Task<ManagedObjectReference> SuspendVM_TaskAsync(ManagedObjectReference _this)
    {
        return base.Channel.SuspendVM_TaskAsync(_this);
    }

    public ManagedObjectReference ResetVM_Task(ManagedObjectReference _this)
    {
        return base.Channel.ResetVM_Task(_this);
    }

    public Task<ManagedObjectReference> ResetVM_TaskAsync(ManagedObjectReference _this)
    {
        return base.Channel.ResetVM_TaskAsync(_this);
    }

    public void ShutdownGuest(ManagedObjectReference _this)
    {
        base.Channel.ShutdownGuest(_this);
    }

    public Task ShutdownGuestAsync(ManagedObjectReference _this)
    {
        return base.Channel.ShutdownGuestAsync(_this);
    }

    public void RebootGuest(ManagedObjectReference _this)
    {
        base.Channel.RebootGuest(_this);
    }

    public Task RebootGuestAsync(ManagedObjectReference _this)
    {
        return base.Channel.RebootGuestAsync(_this);
    }

    public void StandbyGuest(ManagedObjectReference _this)
    {
        base.Channel.StandbyGuest(_this);
    }

    public ManagedObjectReference CreateVM_Task(ManagedObjectReference _this, VirtualMachineConfigSpec config, ManagedObjectReference pool, ManagedObjectReference host)
    {
        return base.Channel.CreateVM_Task(_this, config, pool, host);
    }

    public VirtualMachineTicket AcquireTicket(ManagedObjectReference _this, string ticketType)
    {
        return base.Channel.AcquireTicket(_this, ticketType);
    }

    public Task<VirtualMachineTicket> AcquireTicketAsync(ManagedObjectReference _this, string ticketType)
    {
        return base.Channel.AcquireTicketAsync(_this, ticketType);
    }

    public void TerminateVM(ManagedObjectReference _this)
    {
        base.Channel.TerminateVM(_this);
    }

    public Task TerminateVMAsync(ManagedObjectReference _this)
    {
        return base.Channel.TerminateVMAsync(_this);
    }

    public void StartService(ManagedObjectReference _this, string id)
    {
        base.Channel.StartService(_this, id);
    }

    public void StopService(ManagedObjectReference _this, string id)
    {
        base.Channel.StopService(_this, id);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    RetrievePropertiesResponse VimPortType.RetrieveProperties(RetrievePropertiesRequest request)
    {
        return base.Channel.RetrieveProperties(request);
    }

    public ObjectContent[] RetrieveProperties(ManagedObjectReference _this, PropertyFilterSpec[] specSet)
    {
        RetrievePropertiesRequest request = new RetrievePropertiesRequest();
        request._this = _this;
        request.specSet = specSet;
        RetrievePropertiesResponse retVal = ((VimPortType)this).RetrieveProperties(request);
        return retVal.returnval;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Task<RetrievePropertiesResponse> VimPortType.RetrievePropertiesAsync(RetrievePropertiesRequest request)
    {
        return base.Channel.RetrievePropertiesAsync(request);
    }

    public Task<RetrievePropertiesResponse> RetrievePropertiesAsync(ManagedObjectReference _this, PropertyFilterSpec[] specSet)
    {
        RetrievePropertiesRequest request = new RetrievePropertiesRequest();
        request._this = _this;
        request.specSet = specSet;
        return ((VimPortType)this).RetrievePropertiesAsync(request);
    }

    public virtual Task OpenAsync()
    {
        return Task.Factory.FromAsync(((ICommunicationObject)this).BeginOpen(null, null), new Action<IAsyncResult>(((ICommunicationObject)this).EndOpen));
    }

    private static Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration)
    {
        if (endpointConfiguration == EndpointConfiguration.VimPort)
        {
            BasicHttpBinding result = new BasicHttpBinding();
            result.MaxBufferSize = int.MaxValue;
            result.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
            result.MaxReceivedMessageSize = 2147483647L;
            result.AllowCookies = true;
            result.Security.Mode = BasicHttpSecurityMode.Transport;
            return result;
        }
        throw new InvalidOperationException($"Could not find endpoint with name \'{endpointConfiguration}\'.");
    }

    private static EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration)
    {
        if (endpointConfiguration == EndpointConfiguration.VimPort)
        {
            return new EndpointAddress("https://vcenter.example/sdk/vimService.wsdl");
        }
        throw new InvalidOperationException($"Could not find endpoint with name \'{endpointConfiguration}\'.");
    }

    private static Binding GetDefaultBinding()
    {
        return VimPortTypeClient.GetBindingForEndpoint(EndpointConfiguration.VimPort);
    }

    private static EndpointAddress GetDefaultEndpointAddress()
    {
        return VimPortTypeClient.GetEndpointAddress(EndpointConfiguration.VimPort);
    }
}
