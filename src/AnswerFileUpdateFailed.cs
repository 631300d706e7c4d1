using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.1")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:vim25")]
public class AnswerFileUpdateFailed : VimFault
{
    private AnswerFileUpdateFailure[] failureField;

    [XmlElement("failure", Order = 0)]
    public AnswerFileUpdateFailure[] failure
    {
        get
        {
            return failureField;
        }
        set
        {
            failureField = value;
        }
    }
}
