namespace tornevo.Core.gr.gsis.www1 {
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using global::gr.gsis.rgwspublic.RgWsPublic.wsdl;

    /// <summary>
    /// SOAP client of the tax registry's public service: looks up a tax number (AFM). The caller
    /// hands in its credentials through SetPolicy (a WS-Security assertion) and may change Url.
    /// The record types are the ones of gr.gsis.rgwspublic.RgWsPublic.wsdl.
    /// </summary>
    [System.Web.Services.WebServiceBindingAttribute(Name="RgWsPublicBinding", Namespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl")]
    public partial class RgWsPublic : Microsoft.Web.Services3.WebServicesClientProtocol {

        public RgWsPublic() {
            this.Url = global::tornevo.Core.Properties.Settings.Default.tornevo_Core_gr_gsis_www1_RgWsPublic;
        }

        /// <summary>
        /// The service answers through the ref parameters: the basic record, the activities, a call
        /// sequence id and an error record whose errorCode is empty on success.
        /// </summary>
        [SoapDocumentMethod("http://gr/gsis/rgwspublic/RgWsPublic.wsdl/rgWsPublicAfmMethod", RequestNamespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl", ResponseNamespace="http://gr/gsis/rgwspublic/RgWsPublic.wsdl", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void rgWsPublicAfmMethod([XmlElement(Namespace="")] RgWsPublicInputRtUser RgWsPublicInputRt_in, [XmlElement(Namespace="")] ref RgWsPublicBasicRtUser RgWsPublicBasicRt_out, [XmlArray(Namespace="")][XmlArrayItem("RgWsPublicFirmActRtUser", IsNullable=false)] ref RgWsPublicFirmActRtUser[] arrayOfRgWsPublicFirmActRt_out, [XmlElement(Namespace="")] ref decimal pCallSeqId_out, [XmlElement(Namespace="")] ref GenWsErrorRtUser pErrorRec_out) {
            object[] results = this.Invoke("rgWsPublicAfmMethod", new object[] {
                        RgWsPublicInputRt_in,
                        RgWsPublicBasicRt_out,
                        arrayOfRgWsPublicFirmActRt_out,
                        pCallSeqId_out,
                        pErrorRec_out});
            RgWsPublicBasicRt_out = ((RgWsPublicBasicRtUser)(results[0]));
            arrayOfRgWsPublicFirmActRt_out = ((RgWsPublicFirmActRtUser[])(results[1]));
            pCallSeqId_out = ((decimal)(results[2]));
            pErrorRec_out = ((GenWsErrorRtUser)(results[3]));
        }
    }

    public partial class rgWsPublicAfmMethodCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal rgWsPublicAfmMethodCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public RgWsPublicBasicRtUser RgWsPublicBasicRt_out {
            get {
                this.RaiseExceptionIfNecessary();
                return ((RgWsPublicBasicRtUser)(this.results[0]));
            }
        }
    }

    public partial class rgWsPublicVersionInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal rgWsPublicVersionInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void rgWsPublicVersionInfoCompletedEventHandler(object sender, rgWsPublicVersionInfoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void rgWsPublicAfmMethodCompletedEventHandler(object sender, rgWsPublicAfmMethodCompletedEventArgs e);
}
