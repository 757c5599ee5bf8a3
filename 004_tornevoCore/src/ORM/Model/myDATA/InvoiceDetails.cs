namespace tornevo.Core.ORM.Model.myDATA;

using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Xml.Serialization;

/// <summary>
/// Class InvoiceDetails
/// </summary>
public class InvoiceDetails : CommonAlgoDoc<InvoiceDetails>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="InvoiceDetails" class.
    /// </summary>
    public InvoiceDetails()
    {

    }
    /// <summary>
    /// Initializes a new instance of the <see cref="InvoiceDetails" class.
    /// </summary>
    public InvoiceDetails(Invoice inv, string next_intcode,
        CompleteInvoiceOrToken reqForToken = CompleteInvoiceOrToken.IssueInvoice)
    {      
        var ivType = inv.VType.InvoiceTypeExternal;
        InvoiceUID = inv.InvoiceGUID.ToString();
        var voucherType = inv.GetVoucherType();
        this.InvoiceType = ivType?.Code ?? 0;
        this.InvoiceNo = next_intcode;
        this.InvoiceSeries = inv.Series;
        //ακύρωση παραστατικού
        if (inv.IsCancel && inv.InitialOfThis is { } initialInvoice)
        {            
            // The cancelled document's type, number and series come from the initial invoice, not
            // this one. A missing external type gives 0.
            this.CancelInvType = initialInvoice.VType.InvoiceTypeExternal?.Code ?? 0;
            this.CancelInvNo = initialInvoice.InternalCode;
            this.CancelInvSeries = initialInvoice.Series;
            this.IsCancel = true;
        }
        //πιστωτικό παραστατικό
        else if (inv.IsCredit)
        {   
            this.IsCredit = true;
        }
        // The total is the amount before the deduction plus charges, passed through the type's
        // Change, which may flip the sign for types that negate amounts.
        this.InvoiceTotal = ivType.Change(inv.TotalBeforeDtax + inv.TotalChargesAmount);
        this.InvWithholdingTaxTotal = ivType.Change(inv.TotalWithheldAmount);
        this.Machine = null;
        this.Operator = "1";
        this.PrintDevice = 0;
        // This runs after IsCancel and IsCredit are set, because the request it picks depends on
        // them.
        SetReqForToken(reqForToken);
        // singleColumn: true prints the header fields one per line. CancelInv* and InvoiceUID are
        // left out of the printed text.
        this.PrintLine = GetListForPrintLines(this, lines: true, singleColumn: true, map: null,
            new Expression<Func<InvoiceDetails, object>>[] { x => x.InvoiceType, x => x.InvoiceNo, x => x.InvoiceSeries, x => x.InvoiceTotal, x => x.InvWithholdingTaxTotal, x => x.Machine, x => x.Operator, x => x.PrintDevice });
    }

    /// <summary>
    /// Cancellations and credit notes always request CompleteInvoiceFromToken and ignore the
    /// caller's argument. Only other documents use reqForToken.
    /// </summary>
    private void SetReqForToken(CompleteInvoiceOrToken reqForToken)
    {
        CompleteInvoiceOrToken req = CompleteInvoiceOrToken.IssueInvoice;
        if (IsCredit)
            req = CompleteInvoiceOrToken.CompleteInvoiceFromToken;
        else if (IsCancel)
            req = CompleteInvoiceOrToken.CompleteInvoiceFromToken;
        else //for simple forms
            req = reqForToken;
        this.ReqForToken = (int)req;        
    }

    /// <summary>
    /// Gets or sets the unique identifier of the invoice in myDATA.  
    /// μέχρι 50CH
    /// </summary>    
    [Common(nameof(InvoiceUID), "Μοναδικό αναγνωριστικό του παραστατικού")]
    public string InvoiceUID { get; set; }

    /// <summary>
    /// Gets or sets αναγνωριστικό παραστατικού
    /// </summary>
    [Common(nameof(InvoiceType), "Κωδικός Παρ.")]
    public int InvoiceType { get; set; }


    /// <summary>
    /// Gets or sets the PrintDevice of the invoice.
    /// </summary>    
    [Common(nameof(PrintDevice), "Εκτυπωτική Συσκευή")]
    public int PrintDevice { get; set; }


    /// <summary>
    /// This holds the int value of CompleteInvoiceOrToken. It can only be set through
    /// SetReqForToken.
    /// </summary>
    [Common(nameof(ReqForToken), "Αίτημα για Token")]
    public int ReqForToken { get; private set; }

    /// <summary>
    /// Gets or sets the aa έκδοσης του παρ. που ακυρώνεται
    /// </summary>    
    [Common(nameof(CancelDevDailyNum), "Αριθμός Ακύρωσης")]
    public int? CancelDevDailyNum { get; set; }

    /// <summary>
    /// Gets or sets αναγνωριστικό παραστατικού που ακυρώνεται
    /// </summary>   
    [Common(nameof(CancelInvType), "Κωδικός Παρ. που ακυρώνεται")]
    public int? CancelInvType { get; set; }

    /// <summary>
    /// Gets or sets the InvoiceNo of the invoice that was canceled.
    /// </summary>
    [Common(nameof(CancelInvNo), "Αριθμός Παρ. που ακυρώνεται")]
    public string CancelInvNo { get; set; }

    /// <summary>
    /// Gets or sets seira παρ. που ακυρώνεται
    /// </summary>   
    [Common(nameof(CancelInvSeries), "Σειρά παρ. που ακυρώνεται")]
    public string CancelInvSeries { get; set; }


    /// <summary>
    /// These flags are not serialized. They only steer how the request and print line are built.
    /// </summary>
    [JsonIgnore]
    public bool IsCancel { get; set; }
    [JsonIgnore]
    public bool IsCredit { get; set; }
    public bool IsCancelOrCredit => IsCancel || IsCredit;

    /// <summary>
    /// Gets or sets the invoice number of the invoice.
    /// </summary>
    [Common(nameof(InvoiceNo), "Αριθμός Παρ.")]
    public string InvoiceNo { get; set; }


    /// <summary>
    /// Gets or sets invoice series.
    /// </summary>   
    [Common(nameof(InvoiceSeries), "Σειρά")]
    public string InvoiceSeries { get; set; }

    /// <summary>
    /// Gets or sets invoice total amount.
    /// </summary> 
    [Common(nameof(InvoiceTotal), "Συνολικό Ποσό")]
    public decimal InvoiceTotal { get; set; }

    /// <summary>
    /// Gets or sets Operator Name-User
    /// </summary>    
    [Common(nameof(Operator), "Χειριστής")]
    public string Operator { get; set; }

    /// <summary>
    /// Gets or sets Machine Name-User
    /// </summary>    
    [Common(nameof(Machine), "Μηχάνημα")]
    public string Machine { get; set; }

    /// <summary>
    /// Gets or sets invoice withholding tax total amount.
    /// </summary>    
    [Common(nameof(InvWithholdingTaxTotal), "Ποσό Παρ. Φόρου")]
    public decimal InvWithholdingTaxTotal { get; set; }

    /// <summary>
    /// Prepare print line of header e.g. for tokenOverlay
    /// </summary>
    public string PrintLine { get; set; }
}
