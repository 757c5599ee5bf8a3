/*
 * Report row, based on ReportDataObject, that turns invoice data into the fields used for grouped
 * invoices. The category number decides three things: the final category, whether customer fields
 * are blanked, and whether the invoice type is forced to Normal. The invoice type comes from the
 * voucher detail that Program.data holds for invi_type.
 */
using System;
using System.Data;

using DaltaVio.ORM;

namespace DaltaVio.Model
{
	public class GroupedInvoicesInit : ReportDataObject
	{
		public GroupedInvoicesInit() : base()
		{
			
		}

		public GroupedInvoicesInit(DataRow row)
			: base(row, null)
		{
		}

		public GroupedInvoicesInit(Dict row)
			: base(row, null)
		{
		}

		#region Properties

		public override void LoadChildren(bool ondemand)
		{
		}

		[ModelAttributes(Field = "vtyp_myfcategory")]
		public int vtyp_myfcategory { get; set; } //See MYFCategoryEnum

		/// <summary>
		/// This is the category to use in the final form...
		/// </summary>
		public MYFCategoryEnum vtyp_myfcategory_forfinal
		{
			get
			{
				// Categories 3 and 4 both become Exoda; any other number is cast directly, so 1
				// becomes (MYFCategoryEnum)1.
				if (this.vtyp_myfcategory == 4 || this.vtyp_myfcategory == 3) //AggrExoda/Exoda
					return MYFCategoryEnum.Exoda;
				else
					return (MYFCategoryEnum)this.vtyp_myfcategory;
			}
		}

		[ModelAttributes(Field = "myfcategoryname")]
		public String GroupedInvoiceCategory { get; protected set; }

		public string GroupedInvoiceCategoryFull
		{
			get {
				// Only category 3 gets the not-obliged customer label added.
				return GroupedInvoiceCategory + (vtyp_myfcategory == 3 ? " - " + Resource1.CustomerNotObliged : ""); //"Μη επαγγελματίας"
			}
		}

		public bool WithoutCustomer
		{
			// For categories 2 and 5, the three customer getters below return empty strings.
			get { return this.vtyp_myfcategory == 2 || this.vtyp_myfcategory == 5; }
		}

		public String GroupedInvoiceCustomerAFM
		{
			get {
				return this.WithoutCustomer ? "" : this.CustomerAFM;
			}
		}

		public string GroupedInvoiceCustomer
		{
			get { return this.WithoutCustomer ? "" : this.Customer; }
		}

		public string GroupedInvoiceCustomerPhone
		{
			get { return this.WithoutCustomer ? "" : this.CustomerPhone;}
		}

		public Decimal GroupedInvoiceInvoiceNet
		{
			get { return this.InvoiceNet; }
			set { this.InvoiceNet = value; }
		}
		
		public Decimal GroupedInvoiceInvoiceTotalTax
		{
			get { return this.InvoiceTotalTax; }
			set { this.InvoiceTotalTax = value; }
		}

		public InvoiceTypeEnum GroupedInvoiceTypeIntForFinal
		{
			get {
				// Dapanes and Lianikes always report Normal; other categories use the type read
				// from the voucher.
				return (this.vtyp_myfcategory_forfinal == MYFCategoryEnum.Dapanes || this.vtyp_myfcategory_forfinal == MYFCategoryEnum.Lianikes)
					? InvoiceTypeEnum.Normal
					: this.GroupedInvoiceTypeInt;
			}
		}

		public InvoiceTypeEnum GroupedInvoiceTypeInt
		{
			get
			{
				// Each read calls Program.data. Credit is checked before cancel, so a voucher that
				// has both links reads as Credit.
				VoucherDetail vd = Program.data.GetVoucherDetail(invi_type);

				if (vd.IsCreditVoucherOf != null) //1.4.6
					return InvoiceTypeEnum.Credit;
				else if (vd.IsCancelVoucherOf != null) //1.4.7
					return InvoiceTypeEnum.Cancel;
				else
					return InvoiceTypeEnum.Normal; 
			}
		 }
		
		public string GroupedInvoiceType
		{
			get
			{
				// Cancel vouchers fall through to the normal label; only Credit gets its own text.
				if (this.GroupedInvoiceTypeInt == InvoiceTypeEnum.Credit) return MetaData.S("myfinvoicetype_credit"); //"Πιστωτικό";
				else return MetaData.S("myfinvoicetype_normal"); /*Παραστατικό*/

			}
		}

		public string GroupedInvoiceInvoiceCodeBook
		{
			get { return this.InvoiceCodeBookPivot; }
		}
		
		public DateTime GroupedInvoiceFullDatetime
		{
			get { return this.FullDatetimePivot; }
		}

		[ModelAttributes(Field = "invi_code")]
		public int InvoiceCode { get; set; }

		[ModelAttributes(Field = "relative_code")]
		public int RelativeInvoiceCode { get; set; }

		/// <summary>
		/// Unlike InvoiceCode and RelativeInvoiceCode, this flag has no ModelAttributes field
		/// mapping.
		/// </summary>
		public bool IsCancelled { get; set; }
		

		#endregion

	}
}
