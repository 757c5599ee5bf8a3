/*
 * Exposes a report row's fields in the form the grouped-invoice views need. It maps the
 * vtyp_myfcategory code to category values and blanks customer details for categories without a
 * customer. It also classifies each voucher as normal, credit or cancel by looking up its
 * VoucherDetail. Most properties read values held by the ReportDataObject base, which the
 * constructors fill from a DataRow or Dict.
 */
using tornevo.Core;
using tornevo.Core.API;
using System;
using System.Data;

namespace tornevo.Core.ORM.Model
{
    public class GroupedInvoicesInit : ReportDataObject
    {
        public GroupedInvoicesInit() { }
        public GroupedInvoicesInit(System.Data.DataRow row) : base(row) { }
        public GroupedInvoicesInit(tornevo.Core.Dict row) : base(row) { }

        [ModelAttributes(Field = "vtyp_myfcategory")]
        public int vtyp_myfcategory { get; set; }

        /// <summary>
        /// Folds both ExodaYpoxreos and ExodaMhYpoxreos into Exoda; any other code is cast to the
        /// enum unchanged.
        /// </summary>
        public MYFCategoryEnum vtyp_myfcategory_forfinal
        {
            get { return (vtyp_myfcategory == (int)MYFCategoryEnum.ExodaYpoxreos || vtyp_myfcategory == (int)MYFCategoryEnum.ExodaMhYpoxreos) ? MYFCategoryEnum.Exoda : (MYFCategoryEnum)vtyp_myfcategory; }
        }

        [ModelAttributes(Field = "myfcategoryname")]
        public string GroupedInvoiceCategory { get; protected set; }
        public string GroupedInvoiceCategoryFull
        {
            // Adds the not-obliged customer text only for ExodaMhYpoxreos, so the two expense
            // categories folded together above stay distinct in this label.
            get { return GroupedInvoiceCategory + (vtyp_myfcategory == (int)MYFCategoryEnum.ExodaMhYpoxreos ? " - " + Resource1.Customer_CustomerNotObliged : ""); }
        }


        /// <summary>
        /// True for Lianikes and Dapanes. The three customer properties below then return an empty
        /// string instead of the base values.
        /// </summary>
        public bool WithoutCustomer
        {
            get { return vtyp_myfcategory == (int)MYFCategoryEnum.Lianikes || vtyp_myfcategory == (int)MYFCategoryEnum.Dapanes; }
            
        }

        public string GroupedInvoiceCustomerAFM
        {
            get { return WithoutCustomer ? "" : CustomerAFM; }
        }
        public string GroupedInvoiceCustomer
        {
            get { return WithoutCustomer ? "" : this.Customer; }
        }
        public string GroupedInvoiceCustomerPhone
        {
            get { return WithoutCustomer ? "" : CustomerPhone; }
        }

        public decimal GroupedInvoiceInvoiceNet
        {
            get { return InvoiceNet; }
            set { InvoiceNet = value; }
        }

        public decimal GroupedInvoiceInvoiceTotalTax
        {
            get { return InvoiceNetTotalTax; }
            set { InvoiceNetTotalTax = value; }
        }

        /// <summary>
        /// Dapanes and Lianikes rows are Normal here whatever their voucher says; every other
        /// category falls back to GroupedInvoiceTypeInt.
        /// </summary>
        public InvoiceTypeEnum GroupedInvoiceTypeIntForFinal
        {
            get { return (vtyp_myfcategory_forfinal == MYFCategoryEnum.Dapanes || vtyp_myfcategory_forfinal == MYFCategoryEnum.Lianikes) ? InvoiceTypeEnum.Normal : GroupedInvoiceTypeInt; }
        }

        public InvoiceTypeEnum GroupedInvoiceTypeInt
        {
            // Checks in order for a voucher that is a credit of another, then one that is a cancel
            // of another, then a sales voucher posting a credit to the customer. The first match
            // wins and anything else is Normal. Each read looks up the VoucherDetail by invi_type.
            get {

                VoucherDetail vdetail = PersistentData.ObjectLists.GetVoucherDetail(this.invi_type);

                // when te voucher (object) is a credit voucher of the another one
                if (vdetail.IsCreditVoucherOf != null) return InvoiceTypeEnum.Credit;

                // when te voucher (object) is a cancel voucher of the another one
                if (vdetail.IsCancelVoucherOf != null) return InvoiceTypeEnum.Cancel;

                // if you check the type's property IsIncoming, you'll see it's true for all sales and receipts type of documents; our goal however is to figure out if the invoice at hand is an outgoing one, that is an actual sales' invoice, then take in account IsSales type property
                if ((vdetail.MakesCustomerTransaction && vdetail.IsSales && TransactionTypeEnum.Credit == vdetail.TransactionToCustomer)) return InvoiceTypeEnum.Credit;

                return InvoiceTypeEnum.Normal;
                
            }


        }
        public string GroupedInvoiceType
        {
            get {
                // Only Credit gets the credit text; Normal and Cancel both get the normal text.
                if (GroupedInvoiceTypeInt == InvoiceTypeEnum.Credit)
                    return Translations.S("myfinvoicetype_credit");
                else
                    return Translations.S("myfinvoicetype_normal");
            }
        }

        public string GroupedInvoiceInvoiceCodeBook
        {
            get { return InvoiceCodeBookPivot; }
            
        }

        public DateTime GroupedInvoiceFullDatetime
        {
            get { return FullDatetimePivot; }
            
        }

        [ModelAttributes(Field = "invi_code")]
        public int InvoiceCode { get; set; }

        public bool IsCancelled { get; set; }

    }
}
