using tornevo.Core.API.POS;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.AADE;

namespace tornevo.Core.API.External.POS.Viva.Models
{
    /// <summary>
    /// An ECR control action for a Viva cloud terminal: the compiled ECR message travels as the
    /// action's data.
    /// </summary>
    public abstract class VivaECRActionRequest : IECRPOSCommand
    {
        protected VivaECRActionRequest(ECRMessageBase message)
        {
            message.Compile();
            ControlMessage = message.Message;
        }

        [ModelProperty("ecrId")]
        public string EcrId { get; set; }

        [ModelProperty("terminalId")]
        public string TerminalId { get; set; }

        [ModelProperty("cashRegisterId")]
        public string CashRegisterId { get; set; }

        [ModelProperty("actionType")]
        public string ActionType { get; set; }

        [ModelProperty("actionData")]
        public string ControlMessage { get; set; }
    }

    /// <summary>
    /// First step of binding the cash register to the terminal (the INIT message).
    /// </summary>
    [VivaCloudAPI("/ecr/v1/actions", APISchemaKind.MessageRequest)]
    public class VivaPOSBindWithECRRequest : VivaECRActionRequest
    {
        public VivaPOSBindWithECRRequest(ECRMessageBase message) : base(message) { }
    }

    /// <summary>
    /// Second step of the binding: the session key and its checksum.
    /// </summary>
    [VivaCloudAPI("/ecr/v1/actions", APISchemaKind.MessageRequest)]
    public class VivaBindExchangeKeysRequest : VivaECRActionRequest
    {
        public VivaBindExchangeKeysRequest(ECRMessageBase message) : base(message) { }
    }

    /// <summary>
    /// A terminal of the merchant, as the device search returns it.
    /// </summary>
    [VivaCloudAPI("/ecr/v1/devices:search", APISchemaKind.MessageResponse)]
    public class VivaPosDeviceResponse : POSTerminal
    {
        public VivaPosDeviceResponse() : base(PaymentsNSPsEnum.VivaPaymentServices) { }

        [ModelProperty("terminalId")]
        public override string TerminalId { get; set; }

        [ModelProperty("virtualTerminalId")]
        public override string VirtualTerminalId { get; set; }

        [ModelProperty("sourceCode")]
        public override string SourceCode { get; set; }

        [ModelProperty("statusId")]
        public int? StatusId { get; set; }
    }

    /// <summary>
    /// The device search filter; a null status lists the terminals of every status.
    /// </summary>
    [VivaCloudAPI("/ecr/v1/devices:search", APISchemaKind.MessageRequest)]
    public class VivaPosDeviceRequest : PosDeviceRequestBase
    {
        [ModelProperty("statusId")]
        public int? StatusId { get; set; }

        [ModelProperty("sourceCode")]
        public string SourceCode { get; set; }

        public string? RequestId { get; set; }
    }
}
