namespace tornevo.Core.ORM.Model.myDATA;

using tornevo.Core.API;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using System;
using System.Linq.Expressions;
using Newtonsoft.Json;

/// <summary>
/// A payment of the document sent to the fiscal box: its kind, its amount and, for a card payment,
/// the POS terminal and transaction that paid it.
/// </summary>
public class Payment : CommonAlgoDoc<Payment>
{
    public Payment()
    {
    }

    /// <summary>
    /// A payment of the invoice; the amount takes the sign of the document type.
    /// </summary>
    public Payment(InvoicePayment pay, int lineno, Invoice invoice, TransmissionTypes requestType)
        : this(pay.PaymentMethod, invoice.VType.InvoiceTypeExternal?.Change(pay.Amount) ?? pay.Amount, null, invoice.IsCredit, invoice.IsCancel, requestType)
    {
        LineNo = lineno + 1;
        ValueWithoutChange = pay.Amount;
        TerminalId = pay.TerminalId;
        TransactionId = pay.TransactionId;
    }

    /// <summary>
    /// A payment of the given kind and amount; with a POS terminal it is marked as paid there.
    /// </summary>
    public Payment(PaymentTypesEnum payType, decimal value, POSTerminal posTerminal, bool isCredit, bool isCancel, TransmissionTypes requestType)
    {
        PayType = payType;
        Value = ValueWithoutChange = value;
        Type = IsCardPayment ? 1 : 0;
        // A credit document refunds the card, a cancellation voids it; anything else is a sale.
        TransactionType = isCancel ? EftPosTransactionType_JSON.Cancel : isCredit ? EftPosTransactionType_JSON.Refund : EftPosTransactionType_JSON.Sale;
        if (posTerminal != null)
            SetPOSPayments(posTerminal, null, TransactionType.Value);
        SetPrintLine();
    }

    [Common(nameof(LineNo), "ΑΑ πληρωμής")]
    public int LineNo { get; set; }

    [Common(nameof(Type), "Τύπος")]
    public int Type { get; set; }

    [JsonIgnore]
    public PaymentTypesEnum PayType { get; set; }

    [Common(nameof(Value), "Ποσό")]
    public decimal Value { get; set; }

    /// <summary>
    /// The amount as paid, before the document type changes its sign (Value).
    /// </summary>
    [JsonIgnore]
    public decimal ValueWithoutChange { get; set; }

    [Common(nameof(TerminalId), "Τερματικό")]
    public string TerminalId { get; set; }

    [Common(nameof(TransactionId), "Συναλλαγή")]
    public string TransactionId { get; set; }

    public EftPosTransactionType_JSON? TransactionType { get; set; }

    public string PrintLine { get; set; }

    [JsonIgnore]
    public bool IsCardPayment => PayType == PaymentTypesEnum.PAYMENT_TYPE_CREDITCARD;

    /// <summary>
    /// Marks the payment as paid at the POS terminal with the given token transaction.
    /// </summary>
    public void SetPOSPayments(POSTerminal posTerminal, string tokenTransactionId, EftPosTransactionType_JSON transactionType)
    {
        TerminalId = posTerminal?.TerminalId ?? TerminalId;
        TransactionId = tokenTransactionId ?? TransactionId;
        TransactionType = transactionType;
        SetPrintLine();
    }

    private void SetPrintLine()
    {
        PrintLine = GetListForPrintLines(this, lines: false, singleColumn: false, map: " ",
            new Expression<Func<Payment, object>>[] { x => x.Value, x => x.TerminalId, x => x.TransactionId });
    }
}
