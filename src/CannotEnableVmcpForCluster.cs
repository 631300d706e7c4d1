using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:vim25")]
public class CannotEnableVmcpForCluster : VimFault
{
    private ManagedObjectReference hostField;

    private string hostNameField;

    private string reasonField;

    [XmlElement(Order = 0)]
    public ManagedObjectReference host
    {
        get
        {
            return hostField;
        }
        set
        {
            hostField = value;
        }
    }

    [XmlElement(Order = 1)]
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

    [XmlElement(Order = 2)]
    public string reason
    {
        get
        {
            return reasonField;
        }
        set
        {
            reasonField = value;
        }
    }
}
