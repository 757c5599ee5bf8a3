using System.Threading.Tasks;

namespace ec.europa.eu
{
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.ServiceContract(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat", ConfigurationName = "ec.europa.eu.checkVatPortType")]
    public interface checkVatPortType
    {
        [System.ServiceModel.OperationContract(Action = "", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        Task<checkVatResponse> checkVatAsync(checkVatRequest request);

        [System.ServiceModel.OperationContract(Action = "", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        Task<checkVatApproxResponse> checkVatApproxAsync(checkVatApproxRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Xml.Serialization.XmlType(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types")]
    public enum matchCode : int
    {
        [System.Xml.Serialization.XmlEnum("1")]
        Item1 = 0,
        [System.Xml.Serialization.XmlEnum("2")]
        Item2 = 1,
        [System.Xml.Serialization.XmlEnum("3")]
        Item3 = 2,
    }
}
