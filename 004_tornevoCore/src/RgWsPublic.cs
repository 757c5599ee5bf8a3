using System.Threading.Tasks;
using gr.gsis.rgwspublic.RgWsPublic.wsdl;

[System.CodeDom.Compiler.GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[System.ServiceModel.ServiceContract(Namespace = "http://gr/gsis/rgwspublic/RgWsPublic.wsdl", ConfigurationName = "RgWsPublic")]
public interface RgWsPublic
{
    [System.ServiceModel.OperationContract(Action = "http://gr/gsis/rgwspublic/RgWsPublic.wsdl/rgWsPublicAfmMethod", ReplyAction = "*")]
    Task<rgWsPublicAfmMethodResponse> rgWsPublicAfmMethodAsync(rgWsPublicAfmMethodRequest request);

    [System.ServiceModel.OperationContract(Action = "http://gr/gsis/rgwspublic/RgWsPublic.wsdl/rgWsPublicVersionInfo", ReplyAction = "*")]
    [System.ServiceModel.DataContractFormat(Style = System.ServiceModel.OperationFormatStyle.Rpc)]
    [return: System.ServiceModel.MessageParameter(Name = "result")]
    Task<string> rgWsPublicVersionInfoAsync();
}
