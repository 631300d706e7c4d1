using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:vim25")]
public class CannotDisconnectHostWithFaultToleranceVm : VimFault
{
    private string hostNameField;

    [XmlElement(Order = 0)]
    public string hostName
    {
        get
        {
            return hostNameField;
        }
        set
        {
            hostNameField = value;
        }
    }
}
