using System.ServiceModel;

namespace gr.gsis.rgwspublic.RgWsPublic.wsdl {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="rgWsPublicAfmMethod", WrapperNamespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl", IsWrapped=true)]
    public partial class rgWsPublicAfmMethodRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public gr.gsis.rgwspublic.RgWsPublic.wsdl.RgWsPublicInputRtUser RgWsPublicInputRt_in;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public gr.gsis.rgwspublic.RgWsPublic.wsdl.RgWsPublicBasicRtUser RgWsPublicBasicRt_out;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public gr.gsis.rgwspublic.RgWsPublic.wsdl.RgWsPublicFirmActRtUserArray arrayOfRgWsPublicFirmActRt_out;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public decimal pCallSeqId_out;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=4)]
        public gr.gsis.rgwspublic.RgWsPublic.wsdl.GenWsErrorRtUser pErrorRec_out;
        
        public rgWsPublicAfmMethodRequest() {
        }
        
        public rgWsPublicAfmMethodRequest(gr.gsis.rgwspublic.RgWsPublic.wsdl.RgWsPublicInputRtUser RgWsPublicInputRt_in, gr.gsis.rgwspublic.RgWsPublic.wsdl.RgWsPublicBasicRtUser RgWsPublicBasicRt_out, gr.gsis.rgwspublic.RgWsPublic.wsdl.RgWsPublicFirmActRtUserArray arrayOfRgWsPublicFirmActRt_out, decimal pCallSeqId_out, gr.gsis.rgwspublic.RgWsPublic.wsdl.GenWsErrorRtUser pErrorRec_out) {
            this.RgWsPublicInputRt_in = RgWsPublicInputRt_in;
            this.RgWsPublicBasicRt_out = RgWsPublicBasicRt_out;
            this.arrayOfRgWsPublicFirmActRt_out = arrayOfRgWsPublicFirmActRt_out;
            this.pCallSeqId_out = pCallSeqId_out;
            this.pErrorRec_out = pErrorRec_out;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="rgWsPublicAfmMethodResponse", WrapperNamespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl", IsWrapped=true)]
    public partial class rgWsPublicAfmMethodResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=0)]
        public gr.gsis.rgwspublic.RgWsPublic.wsdl.RgWsPublicBasicRtUser RgWsPublicBasicRt_out;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=1)]
        public gr.gsis.rgwspublic.RgWsPublic.wsdl.RgWsPublicFirmActRtUserArray arrayOfRgWsPublicFirmActRt_out;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=2)]
        public decimal pCallSeqId_out;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="", Order=3)]
        public gr.gsis.rgwspublic.RgWsPublic.wsdl.GenWsErrorRtUser pErrorRec_out;
        
        public rgWsPublicAfmMethodResponse() {
        }
        
        public rgWsPublicAfmMethodResponse(gr.gsis.rgwspublic.RgWsPublic.wsdl.RgWsPublicBasicRtUser RgWsPublicBasicRt_out, gr.gsis.rgwspublic.RgWsPublic.wsdl.RgWsPublicFirmActRtUserArray arrayOfRgWsPublicFirmActRt_out, decimal pCallSeqId_out, gr.gsis.rgwspublic.RgWsPublic.wsdl.GenWsErrorRtUser pErrorRec_out) {
            this.RgWsPublicBasicRt_out = RgWsPublicBasicRt_out;
            this.arrayOfRgWsPublicFirmActRt_out = arrayOfRgWsPublicFirmActRt_out;
            this.pCallSeqId_out = pCallSeqId_out;
            this.pErrorRec_out = pErrorRec_out;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    public partial class RgWsPublicClient : System.ServiceModel.ClientBase<RgWsPublic>, RgWsPublic {
        
        public RgWsPublicClient() : 
                base(RgWsPublicClient.GetDefaultBinding(), RgWsPublicClient.GetDefaultEndpointAddress()) {
            this.Endpoint.Name = EndpointConfiguration.RgWsPublicPort.ToString();
        }

        public RgWsPublicClient(EndpointConfiguration endpointConfiguration) : 
                base(RgWsPublicClient.GetBindingForEndpoint(endpointConfiguration), RgWsPublicClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public RgWsPublicClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(RgWsPublicClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public RgWsPublicClient(EndpointConfiguration endpointConfiguration, string remoteAddress, string username, string password) : 
                base(RgWsPublicClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            this.ChannelFactory.Credentials.UserName.UserName = username;
            this.ChannelFactory.Credentials.UserName.Password = password;
        }

        public RgWsPublicClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(RgWsPublicClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public RgWsPublicClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public System.Threading.Tasks.Task<rgWsPublicAfmMethodResponse> rgWsPublicAfmMethodAsync(rgWsPublicAfmMethodRequest request) {
            return base.Channel.rgWsPublicAfmMethodAsync(request);
        }
        
        public System.Threading.Tasks.Task<string> rgWsPublicVersionInfoAsync() {
            return base.Channel.rgWsPublicVersionInfoAsync();
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }

        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.RgWsPublicPort)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                result.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.RgWsPublicPort)) {
                return new System.ServiceModel.EndpointAddress("https://www1.aade.gr/webtax2/wsgsis/RgWsPublic/RgWsPublicPort");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return RgWsPublicClient.GetBindingForEndpoint(EndpointConfiguration.RgWsPublicPort);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return RgWsPublicClient.GetEndpointAddress(EndpointConfiguration.RgWsPublicPort);
        }
        
        public enum EndpointConfiguration {
            
            RgWsPublicPort,
        }
    }
}
