using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

[XmlInclude(typeof(InvalidCAMCertificate))]
[XmlInclude(typeof(CAMServerRefusedConnection))]
[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:vim25")]
public class InvalidCAMServer : ActiveDirectoryFault
{
    private string camServerField;

    [XmlElement(Order = 0)]
    public string camServer
    {
        get
        {
            return camServerField;
        }
        set
        {
            camServerField = value;
        }
    }
}
