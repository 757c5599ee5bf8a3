/*
 * Defines the record for updating an earlier digital client entry. It is a DigitalClientBase
 * subclass whose attributes map each property to a column of the DCLRecords table, the same table
 * name DigitalClientCreate uses, and give each property an English and a Greek label. It is built
 * either from defaults or from a Dict or DataRow, which is passed to the base class. Apart from
 * the mapped fields, its only logic turns the chosen invoice kind into the voucher types that
 * match it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.API.Utils;
using System.Net.Http;
using static tornevo.Core.API.Utils.EnumUtils;
using System.ComponentModel;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    [Serializable()]
    [ClassAttributes(TableName = "DCLRecords", IsApiProviderReady = true)]
    [APIClassAttributes("aade_dcl_update", "DigitalClientUpdate", APISchemaKind.client, true,
        SerializationOptions.PublishOptions_App | SerializationOptions.PublishOptions_Public | SerializationOptions.MobilePreferredOptions)]
    public class DigitalClientUpdate : DigitalClientBase
    {

        /// <summary>
        /// A new record starts with Code set to -1. The row-based constructors do not set Code
        /// here.
        /// </summary>
        public DigitalClientUpdate()
        {
            Code = -1;
        }

        /// <summary>
        /// Passes keepinternalcopy, which defaults to true, to the base constructor together with a
        /// null second argument.
        /// </summary>
        public DigitalClientUpdate(Dict row, bool keepinternalcopy = true) : base(row, null, keepinternalcopy)
        {
        }

        public DigitalClientUpdate(Dict row) : this(row, true)
        {
        }

        public DigitalClientUpdate(DataRow row) : base(row, null)
        {
        }

        #region Update-Specific Properties

        // Override base properties with [Common] attributes so validation uses them

        [Common("AADE update unique ID", "Μοναδικός Αριθμός Ενημέρωσης ΑΑΔΕ")]
        [ModelAttributes("dcls_updateuniqueid")]
        public long? UpdateUniqueId { get; set; }

        /// <summary>
        /// This property is not nullable, so an unset value is 0. It is stored in the
        /// dcls_correlateddclid column, which holds the ID of the entry being updated.
        /// </summary>
        [Common("Initial DCL ID to update", "Αρχική Εγγραφή Ψηφιακού Πελατολογίου")]
        [ModelAttributes("dcls_correlateddclid")]
        public long InitialDclId { get; set; }

        [Common("Non-issue invoice flag", "Μη Έκδοση Παραστατικού")]
        [ModelAttributes("dcls_nonissueinvoice")]
        public bool? NonIssueInvoice { get; set; }

        [Common("Service completion date/time", "Ημερομηνία και ώρα ολοκλήρωσης")]
        [ModelAttributes("dcls_completiondatetime")]
        public DateTime? CompletionDateTime { get; set; }

        [Common("Different vehicle return location", "Επιστροφή Οχήματος σε Διαφορετική Τοποθεσία")]
        [ModelAttributes("dcls_is_diff_return_location")]
        public bool? IsDiffVehReturnLocation { get; set; }

        [Common("Vehicle return location address", "Διεύθυνση Επιστροφής Οχήματος")]
        [ModelAttributes("dcls_vehicle_return_location")]
        public string? VehicleReturnLocation { get; set; }

        /// <summary>
        /// This property and ProvidedServiceCategoryOther are the only ones here that also carry an
        /// API attribute, with orders 110 and 120 under the app publishing option.
        /// </summary>
        [Common("Category of provided services", "Κατηγορία Παρεχόμενων Υπηρεσιών")]
        [ModelAttributes("dcls_providedservicecategory")]
        [ModelPropertyAPI("providedServiceCategory", DataProvision.All, 110, SerializationOptions.PublishOptions_App)]
        public ProvidedCategoryServiceType? ProvidedServiceCategory { get; set; }

        [Common("Other service category description", "Περιγραφή Κατηγορίας Παρεχόμενων Υπηρεσιών Λοιπά")]
        [ModelAttributes("dcls_providedservicecategoryother")]
        [ModelPropertyAPI("providedServiceCategoryOther", DataProvision.All, 120, SerializationOptions.PublishOptions_App)]
        public string? ProvidedServiceCategoryOther { get; set; }

        [Common("Invoice document type", "Είδος Παραστατικού")]
        [ModelAttributes("dcls_invoicekind")]
        public DCLInvoiceType? InvoiceKind { get; set; }

        [Common("Service agreed amount", "Συμφωνηθέν Ποσό")]
        [ModelAttributes("dcls_amount")]
        public decimal? Amount { get; set; }

        [Common("Off-site service provision", "Παροχή Υπηρεσιών εκτός Εγκατάστασης")]
        [ModelAttributes("dcls_offsiteprovidedservice")]
        public OffSiteProvidedServiceType? OffSiteProvidedService { get; set; }

        [Common("Vehicle exit date/time", "Ημερομηνία/Ώρα Εξόδου Οχήματος")]
        [ModelAttributes("dcls_exitdatetime")]
        public DateTime? ExitDateTime { get; set; }

        #endregion

        #region Financial Info Properties

        /// <summary>
        /// Overrides the base property only to attach this class's label and column attributes.
        /// </summary>
        [Common("Entity VAT number", "ΑΦΜ Επιχείρησης")]
        [ModelAttributes("dcls_entityvatnumber")]
        public override string? EntityVatNumber { get; set; }

        [Common("Cooperating entity VAT number", "ΑΦΜ Συνεργαζόμενης Επιχείρησης")]
        [ModelAttributes("dcls_cooperatingvatnumber")]
        public string? CooperatingVatNumber { get; set; }

        [Common("Other branch number", "Άλλο Κατάστημα")]
        [ModelAttributes("dcls_otherbranch")]
        public int? OtherBranch { get; set; }

        /// <summary>
        /// The setter is internal, so code outside this assembly can read the reason but cannot
        /// assign it.
        /// </summary>
        [Common("Reason for non-issue", "Αιτιολογία mη έκδοσης Παραστατικού")]
        [ModelAttributes("dcls_reasonnonissuetype")]
        public ReasonNonIssueType? ReasonNonIssueType { get; internal set; }

        [Common("Invoice counterparty", "Αντισυμβαλλόμενος Παραστατικού")]
        [ModelAttributes("dcls_invoicecounterparty")]
        public string? InvoiceCounterparty { get; set; }

        [Common("Invoice counterparty country", "Χώρα Αντισυμβαλλόμενου")]
        [ModelAttributes("dcls_invoicecounterpartycountry")]
        public string? InvoiceCounterpartyCountry { get; set; }
        #endregion
        #region Voucher Type Mapping

        /// <summary>
        /// Each instance builds its own readonly map. Only RetailReceipt and Invoice have entries,
        /// and each maps to two voucher types.
        /// </summary>
        private readonly Dictionary<DCLInvoiceType, VoucherTypeCommon[]> MapToVoucherTypes = new Dictionary<DCLInvoiceType, VoucherTypeCommon[]>() {
            { DCLInvoiceType.RetailReceipt, new VoucherTypeCommon[]{VoucherTypeCommon.ALS, VoucherTypeCommon.APY} },
            { DCLInvoiceType.Invoice, new VoucherTypeCommon[]{VoucherTypeCommon.TPY, VoucherTypeCommon.TIM} }
        };

        /// <summary>
        /// This digital client update's voucher types from InvoiceKind enum
        /// </summary>
        public VoucherTypeCommon[] GetVoucherTypes()
        {
            // Returns null when InvoiceKind is unset, has no entry in the map, or maps to a null
            // array. For example, InvoiceKind Invoice returns the array TPY, TIM.
            return InvoiceKind != null && MapToVoucherTypes.TryGetValue(InvoiceKind.Value, out var voucherTypes) && voucherTypes != null ? voucherTypes : null;
        }

        #endregion
    }
}
