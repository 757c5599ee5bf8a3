/*
 * Keys for stored option items, each with an explicit integer, so inserting a member never shifts
 * the others. The numbers fall in bands: invoice options in the 20s to 40s, UI dialogs at 100,
 * reports at 110 and inventory from 120 up, with backup frequency at 10 on its own.
 */
using System.Linq.Expressions;


namespace tornevo.Core.ORM.Model
{
    public enum OptionsItemsEnum
    {
        AUTOBACKUP_FREQ                         = 10, 
        InvoiceLanguage                         = 20, 
        InvoiceCustomerBalance                  = 21, 
        InvoicemyDATASendGracePeriod            = 30,
        InvoicemyDATAUseRecordForOtherAmountVat = 31,
        InvoicemyDATAQRCodeUrlPath              = 32,
        InvoiceItemsVatExemptionCategory        = 40,
        InvoiceItemsVATCountry_VatExemption_default = 41,

        UI_Dialogs_VoucherTypes                 = 100, 
                       
        Reports_IncludeCancelledInvoices        = 110,

        InventoryItemsPeriodResolution          = 120,

        /// <summary>
        /// το default "Prefix" το sales
        /// </summary>
        InventoryItemsCodeName_SalesPrefix      = 130,        

        /// <summary>
        /// το default "Prefix" το purchases
        /// </summary>
        InventoryItemsCodeName_PurchasesPrefix  = 131



    }
}
