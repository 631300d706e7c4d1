#pragma warning disable
using System.Xml.Serialization;
using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
public class CannotMoveFaultToleranceVm : VimFault {
    
    private string moveTypeField;
    
    private string vmNameField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string moveType {
        get {
            return this.moveTypeField;
        }
        set {
            this.moveTypeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string vmName {
        get {
            return this.vmNameField;
        }
        set {
            this.vmNameField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
public class CannotEnableVmcpForCluster : VimFault {
    
    private ManagedObjectReference hostField;
    
    private string hostNameField;
    
    private string reasonField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public ManagedObjectReference host {
        get {
            return this.hostField;
        }
        set {
            this.hostField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string hostName {
        get {
            return this.hostNameField;
        }
        set {
            this.hostNameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string reason {
        get {
            return this.reasonField;
        }
        set {
            this.reasonField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
public class CannotDisconnectHostWithFaultToleranceVm : VimFault {
    
    private string hostNameField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string hostName {
        get {
            return this.hostNameField;
        }
        set {
            this.hostNameField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
public class CannotAccessLocalSource : VimFault {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
public class AuthMinimumAdminPermission : VimFault {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
public class AnswerFileUpdateFailed : VimFault {
    
    private AnswerFileUpdateFailure[] failureField;
    
    [System.Xml.Serialization.XmlElementAttribute("failure", Order=0)]
    public AnswerFileUpdateFailure[] failure {
        get {
            return this.failureField;
        }
        set {
            this.failureField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
public class AlreadyUpgraded : VimFault {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(NonADUserRequired))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(NoPermissionOnAD))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(InvalidCAMServer))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(InvalidCAMCertificate))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(CAMServerRefusedConnection))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(DomainNotFound))]
public class ActiveDirectoryFault : VimFault {
    private int errorCodeField;
    
    private bool errorCodeFieldSpecified;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public int errorCode {
        get {
            return this.errorCodeField;
        }
        set {
            this.errorCodeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool errorCodeSpecified {
        get {
            return this.errorCodeFieldSpecified;
        }
        set {
            this.errorCodeFieldSpecified = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
public class NonADUserRequired : ActiveDirectoryFault {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
public class NoPermissionOnAD : ActiveDirectoryFault {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(InvalidCAMCertificate))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(CAMServerRefusedConnection))]
public class InvalidCAMServer : ActiveDirectoryFault {
    private string camServerField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string camServer {
        get {
            return this.camServerField;
        }
        set {
            this.camServerField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
public class InvalidCAMCertificate : InvalidCAMServer {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
public class CAMServerRefusedConnection : InvalidCAMServer {
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
public class DomainNotFound : ActiveDirectoryFault {
    private string domainNameField;
    
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string domainName {
        get {
            return this.domainNameField;
        }
        set {
            this.domainNameField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName = "RetrieveProperties", WrapperNamespace = "urn:vim25")]
public class RetrievePropertiesRequest {
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:vim25", Order=0)]
    public ManagedObjectReference _this;
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:vim25", Order=1)]
    [System.Xml.Serialization.XmlElementAttribute("specSet")]
    public PropertyFilterSpec[] specSet;
    
    public RetrievePropertiesRequest() {
    }
    
    public RetrievePropertiesRequest(ManagedObjectReference _this, PropertyFilterSpec[] specSet) {
        this._this = _this;
        this.specSet = specSet;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName = "RetrievePropertiesResponse", WrapperNamespace = "urn:vim25")]
public class RetrievePropertiesResponse {
    
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:vim25", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute("returnval")]
    public ObjectContent[] returnval;
    
    public RetrievePropertiesResponse() {
    }
    
    public RetrievePropertiesResponse(ObjectContent[] returnval) {
        this.returnval = returnval;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class VimPortTypeClient : System.ServiceModel.ClientBase<VimPortType>, VimPortType {
    public enum EndpointConfiguration {
        
        VimPort = 0,
    }
    
    public VimPortTypeClient() : 
            base(VimPortTypeClient.GetDefaultBinding(), VimPortTypeClient.GetDefaultEndpointAddress()) {
        this.Endpoint.Name = VimPortTypeClient.EndpointConfiguration.VimPort.ToString();
    }
    
    public VimPortTypeClient(VimPortTypeClient.EndpointConfiguration endpointConfiguration) : 
            base(VimPortTypeClient.GetBindingForEndpoint(endpointConfiguration), VimPortTypeClient.GetEndpointAddress(endpointConfiguration)) {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }
    
    public VimPortTypeClient(VimPortTypeClient.EndpointConfiguration endpointConfiguration, string remoteAddress) : 
            base(VimPortTypeClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }
    
    public VimPortTypeClient(VimPortTypeClient.EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(VimPortTypeClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
        this.Endpoint.Name = endpointConfiguration.ToString();
    }
    
    public VimPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    public System.DateTime CurrentTime(ManagedObjectReference _this) {
        return base.Channel.CurrentTime(_this);
    }
    
    public System.Threading.Tasks.Task<System.DateTime> CurrentTimeAsync(ManagedObjectReference _this) {
        return base.Channel.CurrentTimeAsync(_this);
    }
    
    public ServiceContent RetrieveServiceContent(ManagedObjectReference _this) {
        return base.Channel.RetrieveServiceContent(_this);
    }
    
    public System.Threading.Tasks.Task<ServiceContent> RetrieveServiceContentAsync(ManagedObjectReference _this) {
        return base.Channel.RetrieveServiceContentAsync(_this);
    }
    
    public UserSession Login(ManagedObjectReference _this, string userName, string password, string locale) {
        return base.Channel.Login(_this, userName, password, locale);
    }
    
    public System.Threading.Tasks.Task<UserSession> LoginAsync(ManagedObjectReference _this, string userName, string password, string locale) {
        return base.Channel.LoginAsync(_this, userName, password, locale);
    }
    
    public void Logout(ManagedObjectReference _this) {
        base.Channel.Logout(_this);
    }
    
    public System.Threading.Tasks.Task LogoutAsync(ManagedObjectReference _this) {
        return base.Channel.LogoutAsync(_this);
    }
    
    public string AcquireCloneTicket(ManagedObjectReference _this) {
        return base.Channel.AcquireCloneTicket(_this);
    }
    
    public System.Threading.Tasks.Task<string> AcquireCloneTicketAsync(ManagedObjectReference _this) {
        return base.Channel.AcquireCloneTicketAsync(_this);
    }
    
    public ManagedObjectReference ReconfigVM_Task(ManagedObjectReference _this, VirtualMachineConfigSpec spec) {
        return base.Channel.ReconfigVM_Task(_this, spec);
    }
    
    public System.Threading.Tasks.Task<ManagedObjectReference> ReconfigVM_TaskAsync(ManagedObjectReference _this, VirtualMachineConfigSpec spec) {
        return base.Channel.ReconfigVM_TaskAsync(_this, spec);
    }
    
    public ManagedObjectReference PowerOnVM_Task(ManagedObjectReference _this, ManagedObjectReference host) {
        return base.Channel.PowerOnVM_Task(_this, host);
    }
    
    public System.Threading.Tasks.Task<ManagedObjectReference> PowerOnVM_TaskAsync(ManagedObjectReference _this, ManagedObjectReference host) {
        return base.Channel.PowerOnVM_TaskAsync(_this, host);
    }
    
    public ManagedObjectReference PowerOffVM_Task(ManagedObjectReference _this) {
        return base.Channel.PowerOffVM_Task(_this);
    }
    
    public System.Threading.Tasks.Task<ManagedObjectReference> PowerOffVM_TaskAsync(ManagedObjectReference _this) {
        return base.Channel.PowerOffVM_TaskAsync(_this);
    }
    
    public ManagedObjectReference SuspendVM_Task(ManagedObjectReference _this) {
        return base.Channel.SuspendVM_Task(_this);
    }
    
    public System.Threading.Tasks.Task<ManagedObjectReference> SuspendVM_TaskAsync(ManagedObjectReference _this) {
        return base.Channel.SuspendVM_TaskAsync(_this);
    }
    
    public ManagedObjectReference ResetVM_Task(ManagedObjectReference _this) {
        return base.Channel.ResetVM_Task(_this);
    }
    
    public System.Threading.Tasks.Task<ManagedObjectReference> ResetVM_TaskAsync(ManagedObjectReference _this) {
        return base.Channel.ResetVM_TaskAsync(_this);
    }
    
    public void ShutdownGuest(ManagedObjectReference _this) {
        base.Channel.ShutdownGuest(_this);
    }
    
    public System.Threading.Tasks.Task ShutdownGuestAsync(ManagedObjectReference _this) {
        return base.Channel.ShutdownGuestAsync(_this);
    }
    
    public void RebootGuest(ManagedObjectReference _this) {
        base.Channel.RebootGuest(_this);
    }
    
    public System.Threading.Tasks.Task RebootGuestAsync(ManagedObjectReference _this) {
        return base.Channel.RebootGuestAsync(_this);
    }
    
    public VirtualMachineTicket AcquireTicket(ManagedObjectReference _this, string ticketType) {
        return base.Channel.AcquireTicket(_this, ticketType);
    }
    
    public System.Threading.Tasks.Task<VirtualMachineTicket> AcquireTicketAsync(ManagedObjectReference _this, string ticketType) {
        return base.Channel.AcquireTicketAsync(_this, ticketType);
    }
    
    public void TerminateVM(ManagedObjectReference _this) {
        base.Channel.TerminateVM(_this);
    }
    
    public System.Threading.Tasks.Task TerminateVMAsync(ManagedObjectReference _this) {
        return base.Channel.TerminateVMAsync(_this);
    }
    
    public void StartService(ManagedObjectReference _this, string id) {
        base.Channel.StartService(_this, id);
    }
    
    public void StopService(ManagedObjectReference _this, string id) {
        base.Channel.StopService(_this, id);
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    RetrievePropertiesResponse VimPortType.RetrieveProperties(RetrievePropertiesRequest request) {
        return base.Channel.RetrieveProperties(request);
    }
    
    public ObjectContent[] RetrieveProperties(ManagedObjectReference _this, PropertyFilterSpec[] specSet) {
        RetrievePropertiesRequest inValue = new RetrievePropertiesRequest();
        inValue._this = _this;
        inValue.specSet = specSet;
        RetrievePropertiesResponse retVal = ((VimPortType)(this)).RetrieveProperties(inValue);
        return retVal.returnval;
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    System.Threading.Tasks.Task<RetrievePropertiesResponse> VimPortType.RetrievePropertiesAsync(RetrievePropertiesRequest request) {
        return base.Channel.RetrievePropertiesAsync(request);
    }
    
    public System.Threading.Tasks.Task<RetrievePropertiesResponse> RetrievePropertiesAsync(ManagedObjectReference _this, PropertyFilterSpec[] specSet) {
        RetrievePropertiesRequest inValue = new RetrievePropertiesRequest();
        inValue._this = _this;
        inValue.specSet = specSet;
        return ((VimPortType)(this)).RetrievePropertiesAsync(inValue);
    }
    
    /// <summary>
    /// Implements the asynchronous programming model for the <see cref="OpenAsync"/> method.
    /// </summary>
    public virtual System.Threading.Tasks.Task OpenAsync() {
        return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
    }
    
    private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(VimPortTypeClient.EndpointConfiguration endpointConfiguration) {
        if ((endpointConfiguration == VimPortTypeClient.EndpointConfiguration.VimPort)) {
            System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
            result.MaxBufferSize = int.MaxValue;
            result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            result.MaxReceivedMessageSize = 2147483647;
            result.AllowCookies = true;
            result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
            return result;
        }
        throw new System.InvalidOperationException(string.Format(oxscy.qfsys(15119), endpointConfiguration));
    }
    
    private static System.ServiceModel.EndpointAddress GetEndpointAddress(VimPortTypeClient.EndpointConfiguration endpointConfiguration) {
        if ((endpointConfiguration == VimPortTypeClient.EndpointConfiguration.VimPort)) {
            return new System.ServiceModel.EndpointAddress(oxscy.qfsys(14858));
        }
        throw new System.InvalidOperationException(string.Format(oxscy.qfsys(15033), endpointConfiguration));
    }
    
    private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
        return VimPortTypeClient.GetBindingForEndpoint(VimPortTypeClient.EndpointConfiguration.VimPort);
    }
    
    private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
        return VimPortTypeClient.GetEndpointAddress(VimPortTypeClient.EndpointConfiguration.VimPort);
    }
}
#pragma warning restore
