using System.ServiceModel;

namespace gr.gsis.rgwspublic.RgWsPublic.wsdl {

    /// <summary>
    /// The service contract of the tax registry's RgWsPublic service, which RgWsPublicClient calls.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl", ConfigurationName="gr.gsis.rgwspublic.RgWsPublic.wsdl.RgWsPublic")]
    public interface RgWsPublic {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        System.Threading.Tasks.Task<rgWsPublicAfmMethodResponse> rgWsPublicAfmMethodAsync(rgWsPublicAfmMethodRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(Style=System.ServiceModel.OperationFormatStyle.Rpc, SupportFaults=true, Use=System.ServiceModel.OperationFormatUse.Encoded)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="result")]
        System.Threading.Tasks.Task<string> rgWsPublicVersionInfoAsync();
    }
}
