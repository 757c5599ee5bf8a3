namespace tornevo.Core.Model.POS;

/// <summary>
/// The kind of card transaction asked of the POS terminal; the numbers are the ones of the
/// terminals' transaction types (EftPosTransactionType_JSON).
/// </summary>
public enum PaymentTransactionTypeEnum
{
    Sale = 0,
    Refund = 2,
    MailOrderTelephoneOrder = 5
}
