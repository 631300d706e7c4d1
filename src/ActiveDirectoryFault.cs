using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

[XmlInclude(typeof(NonADUserRequired))]
[XmlInclude(typeof(NoPermissionOnAD))]
[XmlInclude(typeof(InvalidCAMServer))]
[XmlInclude(typeof(InvalidCAMCertificate))]
[XmlInclude(typeof(CAMServerRefusedConnection))]
[XmlInclude(typeof(DomainNotFound))]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:vim25")]
public class ActiveDirectoryFault : VimFault
{
    private int errorCodeField;

    private bool errorCodeFieldSpecified;

    [XmlElement(Order = 0)]
    public int errorCode
    {
        get
        {
            return errorCodeField;
        }
        set
        {
            errorCodeField = value;
        }
    }

    [XmlIgnore]
    public bool errorCodeSpecified
    {
        get
        {
            return errorCodeFieldSpecified;
        }
        set
        {
            errorCodeFieldSpecified = value;
        }
    }
}
