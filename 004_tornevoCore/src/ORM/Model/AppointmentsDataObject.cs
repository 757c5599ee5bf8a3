/*
 * Read model of an appointment row joined with its customer, a three-level resource hierarchy and
 * a linked invoice, mapped field by field through `ModelAttributes`. It implements `ITimeValue`
 * with the appointment start as the time and a constant 1 as the value, so each appointment counts
 * once in time-based totals. Computed members build a resource path and an invoice preview from
 * the loaded fields.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System;

namespace tornevo.Core.ORM.Model
{
    public class AppointmentsDataObject : ORMObject, ITimeValue
    {
        public AppointmentsDataObject() : base()
        {
        }

        public AppointmentsDataObject(System.Data.DataRow row) : base(row)
        {
        }

        public AppointmentsDataObject(Dict row) : base(row)
        {
        }

        public DateTime TimeStamp => AppointmentStart;

        public decimal Value => 1;

        [ModelAttributes(Field = "customername")]
        public string? AppointmentCustomer { get; set; }

        [ModelAttributes(Field = "cust_address")]
        public string? AppointmentCustomerAddress { get; set; }

        [ModelAttributes(Field = "cust_phone1")]
        public string? AppointmentCustomerPhone { get; set; }

        /// <summary>
        /// These customer fields have protected setters, so code outside the class hierarchy can
        /// only read them.
        /// </summary>
        [ModelAttributes(Field = "cust_afm")]
        public string? AppointmentCustomerAFM { get; protected set; }

        [ModelAttributes(Field = "cust_area")]
        public string? AppointmentCustomerArea { get; protected set; }

        [ModelAttributes(Field = "cust_zip")]
        public string? AppointmentCustomerZIP { get; protected set; }

        [ModelAttributes(Field = "cntr_name")]
        public string? AppointmentCustomerCountry { get; protected set; }

        [ModelAttributes(Field = "cust_atnumber")]
        public string? AppointmentATNumber { get; protected set; }

        [ModelAttributes(Field = "appo_location")]
        public string? AppointmentLocation { get; set; }

        [ModelAttributes(Field = "appo_start")]
        public DateTime AppointmentStart { get; set; }

        [ModelAttributes(Field = "appo_end")]
        public DateTime AppointmentEnd { get; set; }

        [ModelAttributes(Field = "appo_subject")]
        public string? AppointmentSubject { get; set; }

        [ModelAttributes(Field = "appo_status")]
        public int AppointmentStatus { get; set; }

        [ModelAttributes(Field = "appo_description")]
        public string? AppointmentDescription { get; set; }

        [ModelAttributes(Field = "resource")]
        public string? Resource { get; set; }

        [ModelAttributes(Field = "resource_parent")]
        public string? ResourceParent { get; set; }

        [ModelAttributes(Field = "resource_parent_parent")]
        public string? ResourceParentParent { get; set; }

        /// <summary>
        /// Blank levels are left out: "Building A", "Floor 1" and "Room 3" give "Building A - Floor
        /// 1 - Room 3". If only Resource is set, it is the whole path.
        /// </summary>
        public string? ResourcePath => (!string.IsNullOrWhiteSpace(ResourceParentParent) ? ResourceParentParent + " - " : "") +
                                     (!string.IsNullOrWhiteSpace(ResourceParent) ? ResourceParent + " - " : "") +
                                    Resource;

        [ModelAttributes(Field = "invi_type")]
        public int? VoucherType { get; set; }

        [ModelAttributes(Field = "invi_date")]
        public DateTime Date { get; set; }

        [ModelAttributes(Field = "invi_intcode")]
        public string? InternalCode { get; set; }

        [ModelAttributes(Field = "vtse_name")]
        public string? SeriesName { get; set; }

        /// <summary>
        /// A null `VoucherType` makes the lifted comparison false, so a null or non-positive type
        /// gives "". Otherwise the voucher type is looked up and its short preview is built from
        /// the date, series name and internal code.
        /// </summary>
        [ModelAttributes]
        public string? AppointmentInvoiceDescription => VoucherType > 0 ? ObjectLists.GetVoucherType(VoucherType.Value).GetInvoiceShortPreview(Date, SeriesName, InternalCode, false, false, null, false) : "";

        /// <summary>
        /// The invoice total is mapped through `AmountWithCurrency` instead of `ModelAttributes`.
        /// </summary>
        [AmountWithCurrency(Field = "invi_totalafterdtax")]
        public decimal AppointmentInvoiceTotalAfterDTax { get; set; }
    }
}
