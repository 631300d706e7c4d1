using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:vim25")]
public class CannotMoveFaultToleranceVm : VimFault
{
    private string moveTypeField;

    private string vmNameField;

    [XmlElement(Order = 0)]
    public string moveType
    {
        get
        {
            return moveTypeField;
        }
        set
        {
            moveTypeField = value;
        }
    }

    [XmlElement(Order = 1)]
    public string vmName
    {
        get
        {
            return vmNameField;
        }
        set
        {
            vmNameField = value;
        }
    }
}
