/*
 * Application-wide enums and the IOut dialog interface. Most enums label choices passed between
 * modules, such as invoice, tax and transaction types, dialog buttons and results, and product
 * editions. AreasEnum is a bit-flag set. ProductsEnum carries Description keys that
 * Utils.GetDescription translates for display.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


public enum IsGenuineResult {
    Genuine,
    GenuineFeaturesChanged,
    NotGenuine,
    NotGenuineInVM,
    InternetError
}

namespace DaltaVio {
    /// <summary>
    /// Values are distinct powers of two, so areas combine with |; for example Sales | Purchases =
    /// 36. All is its own bit, not the combination of the others, and None (0) is the empty set.
    /// </summary>
    [Flags]
    public enum AreasEnum {
        None = 0,
        All = 1,
        Demo = 2,
        Sales = 4,
        Basic = 8,
        SalesMYF = 16,
        Purchases = 32,
        PurchasesMYF = 64,
        EsodaEksoda = 128
    }

    public enum ExcludeColumnEnum
    {
        None, NoDataValues, NoTotals
    }

    /// <summary>
    /// ShowDialog takes either body text and a title or a ResultItem, plus the buttons to offer
    /// from OutChoices, and answers with an OutResult.
    /// </summary>
    public interface IOut {
        OutResult ShowDialog(string bodytext, string title, OutChoices choices = OutChoices.OK, bool sanitize = true);
        OutResult ShowDialog(API.ResultItem resultitem, OutChoices choices = OutChoices.OK, bool sanitize = true);
    }

    public enum IdentityInsert {
        No,
        OnlyIdentityInsert,
        IncludePrimaryKey
    }

    public enum IncludesPaymentEnum {
        No,
        Yes,
        OnlyPayments
    }

    public enum InvoiceTypeEnum {
        Normal = 0,
        Credit = 1,
        Cancel = 2
    }

    public enum MachineSignOptionEnum {
        NotApplicable,
        SignRequired,
        SignOptional
    }


    public enum OutChoices {
        OK,
        OKCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        RetryCancel
    }

    public enum OutResult {
        None,
        OK,
        Cancel,
        Abort,
        Retry,
        Ignore,
        Yes,
        No
    }

    /// <summary>
    /// The Description texts are translation keys read by Utils.GetDescription. Full and Business
    /// share Product_Business, so both display the same name.
    /// </summary>
    public enum ProductsEnum {
        [Description("Product_Business")]Full = 0,
        [Description("Product_Sales")]Sales = 1457,
        [Description("Product_Free")]Free = 1465,
        [Description("Product_SalesMYF")]SalesMYF = 1458,
        [Description("Product_Commercial")]Commercial = 1459,
        [Description("Product_CommercialMYF")]CommercialMYF = 1460,
        [Description("Product_Business")]Business = 1449
    }

    public enum TaxTypeEnum {
        Basic = 10,
        Reduced = 11,
        None = 564
    }

    public enum TransactionTypeEnum {
        Debit,
        Credit,
        NegativeDebit,
        NegativeCredit,
        None
    }

    public enum TypeOfChange {
        Update,
        Insert,
        Delete
    }

    public enum VoucherCopiesEnum {
        None,
        OriginalCopy,
        StubCopy,
        AccountingCopy
    }

    public enum VoucherGrids {
        Items,
        PaymentMethods
    }

    public enum MYFCategoryEnum {
        None,
        Esoda,
        Lianikes,
        ExodaMhYpoxreos,
        ExodaYpoxreos,
        Dapanes,
        Exoda
    }

    public enum ActivityEnum {
        None,
        Sales,
        Purchases
    }
}
