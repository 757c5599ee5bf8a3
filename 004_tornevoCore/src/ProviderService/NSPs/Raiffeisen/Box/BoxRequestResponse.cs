/*
 * Data shapes for requests to and responses from a box device addressed by serial number and IP.
 * Every request derives from BoxBaseRequest, which stores the endpoint as text. Header and footer
 * requests carry fixed line arrays, token requests send the amount as formatted text, and payment
 * type requests mirror the fields of PaymentTypeInfo.
 */
using tornevo.Core.ORM.Enums;
using tornevo.Core.API.Networking;

namespace tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;

public class BoxBaseRequest
{
    private bool SuppressError { get; set; } = true;

    private string Pass { get; set; } = "";

    public BoxBaseRequest()
    {
    }

    public BoxBaseRequest(NetworkEndPoint boxip, string boxserialnumber = null)
    {
        BoxSerialNumber = boxserialnumber;
        FromNetIp(boxip);
    }

    public string? BoxSerialNumber { get; set; }

    public void FromNetIp(NetworkEndPoint netip)
    {
       // A null endpoint leaves BoxIp null rather than throwing.
       BoxIp =  netip?.ToString();
    }
    
    public string? BoxIp { get; set; }
}

public class HeaderFooterLine
{
    /// <summary>
    /// Both members are required, so every line must be created with an object initializer that
    /// sets Text and PrintType.
    /// </summary>
    public required string Text { get; set; }

    public required short PrintType { get; set; }
}

public class HeaderRequest : BoxBaseRequest
{
    /// <summary>
    /// Starts as eight slots, each null until a line is assigned.
    /// </summary>
    public HeaderFooterLine[] Lines { get; set; } = new HeaderFooterLine[8];
}

public class FooterRequest : BoxBaseRequest
{
    /// <summary>
    /// Six slots, each null until assigned.
    /// </summary>
    public HeaderFooterLine[] Lines { get; set; } = new HeaderFooterLine[6];
}

public class HeaderResponse
{
    public HeaderFooterLine[]? Lines { get; set; }

    public short RemainingChanges { get; set; }
}

public class FooterResponse
{
    public HeaderFooterLine[]? Lines { get; set; }
}

public class EcrToken
{
    public string? DocumentGuid { get; set; }

    public int DocumentCode { get; set; }

    public string? SessionId { get; set; }

    public string? Amount { get; set; }

    public string? Currency { get; set; }


    public DateTime TransactionDateTime { get; set; }

    public string? FiscalSerialNumber { get; set; }

    public string? DocumentNumber { get; set; }

    public string? Mac { get; set; }

    public string? DecimalDigits { get; set; }

    public short OperatorNumber { get; set; }

    public string? TextValue { get; set; }

    public string? MessageType { get; set; }

    public string? Prefix { get; set; }

    /// <summary>
    /// Excluded from XML serialization, so it is neither written nor read back in XML form.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public Dictionary<string, string>? Parts { get; set; }

    public string? CustomData { get; set; }

    public EftTransType_IssueToken TransactionType { get; set; }
}

public class TokenRequest : BoxBaseRequest
{
    public string? DocumentGuid { get; set; }

    public int DocumentCode { get; set; }

    public decimal Amount { get; set; }

    public string? AmountEncoded
    {
        // Always two decimals with the english culture's point separator: 12.5 gives "12.50" and 3
        // gives "3.00". It has no setter, so it always follows Amount.
        get => Amount.ToString("0.00", Configuration.english_culture);
    }

    public string? DocumentNumber { get; set; }

    public string? TerminalId { get; set; }

    /// <summary>
    /// Defaults to operator 1 unless set.
    /// </summary>
    public short OperatorNumber { get; set; } = 1;

    public EftTransType_IssueToken TransactionType { get; set; }
}

public class PaymentTypeInfo
{
    public short Number { get; set; }

    public string? Description { get; set; }

    public short Type { get; set; }

    public string? Flags { get; set; }

    public string? Comments { get; set; }

    public string? SumDaily { get; set; }

    public string? SumTotal { get; set; }

    public string? SumCashIn { get; set; }

    public string? SumCashOut { get; set; }
}

public class PaymentTypeRequest : BoxBaseRequest
{
    public short Number { get; set; }

    public string? Description { get; set; }

    public short Type { get; set; }

    public string? Flags { get; set; }

    public string? Comments { get; set; }
}
