/*
 * Builds a fiscal box token from a positional list of string fields, keeping some of them as text
 * and parsing others into integers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;

public class FiscalBoxToken
{
    /// <summary>
    /// The list is read by position: 0 document GUID, 1 total amount, 2 document code, 3 document
    /// number, 4 EFTPOS number, 5 operator number, 8 terminal id. ElementAt(8) throws when the list
    /// has fewer than nine entries, and int.Parse throws when entry 2 or 5 is not an integer.
    /// </summary>
    public static FiscalBoxToken FromList(IEnumerable<string> list)
    {
        string tokenStatus = list.ElementAt(6);
        string signature = list.ElementAt(7);

        // IssuedAt, Status, Signature and ECRToken are not assigned here, so they keep their
        // default values.
        return new FiscalBoxToken
        {
            DocumentGuid = list.ElementAt(0),
            TotalAmount = list.ElementAt(1),
            DocumentCode = int.Parse(list.ElementAt(2)),
            DocumentNumber = list.ElementAt(3),
            EftposNumber = list.ElementAt(4),
            OperatorNumber = int.Parse(list.ElementAt(5)),
            TerminalId = list.ElementAt(8),
        };
    }

    public string DocumentGuid { get; set; }
    public string TotalAmount { get; set; }
    public string DocumentNumber { get; set; }
    public int DocumentCode { get; set; }
    public int OperatorNumber { get; set; }
    public string TerminalId { get; set; }
    public string EftposNumber { get; set; }
    public DateTime IssuedAt { get; set; }
    public TokenStatus Status { get; set; }
    public string Signature { get; set; }

    public EcrToken ECRToken { get; set; }
}
