using System.ComponentModel;

namespace tornevo.Core.ORM.Model.AADE
{
    /// <summary>
    /// A part of an ECR-EFTPOS message (header, body, field) that writes itself as message text.
    /// </summary>
    public interface IECRMessagePart
    {
        string Compile();
    }

    /// <summary>
    /// The protocol variant written in the message header, as the two-digit number the terminal
    /// settings carry (Eftpos.ProtocolVariant, 1 by default); ECRMessageHeader.ParseResponse reads
    /// it back from the header's two-character field.
    /// </summary>
    public enum ProtocolVariant
    {
        [Description("00")] Default = 0,
        [Description("01")] AADENoCard = 1,
        [Description("02")] ReceiptByECR = 2,
    }

    /// <summary>
    /// Error of an 'E' response; the ShortDescription is the code the terminal sends. Codes this
    /// list does not know give Unknown (ECRMessageResponseError keeps the code it got).
    /// </summary>
    public enum ECRResponseError
    {
        [ShortDescription("")]
        [Description("Unknown error")]
        Unknown = 0,
    }
}
