using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:vim25")]
public class DomainNotFound : ActiveDirectoryFault
{
    private string domainNameField;

    [XmlElement(Order = 0)]
    public string domainName
    {
        get
        {
            return domainNameField;
        }
        set
        {
            domainNameField = value;
        }
    }
}
