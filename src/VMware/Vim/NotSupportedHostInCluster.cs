namespace VMware.Vim {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVCAdmissionFailed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVCAdmissionFailedVmActive))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVCAdmissionFailedHostSoftwareForMode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVCAdmissionFailedHostSoftware))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVCAdmissionFailedHostDisconnected))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVCAdmissionFailedCPUVendorUnknown))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVCAdmissionFailedCPUVendor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVCAdmissionFailedCPUModelForMode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVCAdmissionFailedCPUModel))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EVCAdmissionFailedCPUFeaturesForMode))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:vim25")]
    public partial class NotSupportedHostInCluster : NotSupportedHost {
    }
}
