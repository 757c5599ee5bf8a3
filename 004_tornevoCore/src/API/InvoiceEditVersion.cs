/*
 * Maps an invoice's app version string to the newest invoice schema that version supports, and
 * rounds amounts under that version's rules. The constructor fixes the version once, and every
 * instance check and rounding call then uses it. Schema support is decided by enum order, so a
 * later schema needs a higher enum value than the ones before it.
 */
using System;
using System.Collections.Generic;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API
{
    //INVOICE VERSIONS
    public class InvoiceEditVersion
    {
        public string? AppVersion { get; set; }
        /// <summary>
        /// Filled in by the constructor from the chosen version, so it matches AppVersion.
        /// </summary>
        internal int? invitemroundingdecimals = null;

        public InvoiceEditVersion(Invoice invoice)
        {
            #region throw

            if (invoice == null)
                throw new Exception("null invoice");

            #endregion

            // A code of -1 takes the running publish version instead of the version stored on the
            // invoice.
            if (invoice.Code == -1)
                AppVersion = Configuration.PublishVersion;
            else
                AppVersion = invoice.AppVersion;

            invitemroundingdecimals = API.Utils.MathUtils.SetRoundingDecimals(AppVersion);

        }

        internal InvoiceSchemasEnum GetSchema()
        {
            return GetSchema(AppVersion);
        }

        public static InvoiceSchemasEnum GetSchema(string appversion)
        {
            // The first entry whose version is not greater than appversion wins, so the list must
            // stay newest first. For example, "1.08.00" is below "1.09.34" but not below
            // "1.07.69", which gives myDATA_BasicSupport.
            foreach (var item in SchemaVersions)
            {
                // This is a plain string comparison, and a null appversion throws here.
                if (appversion.CompareTo(item.version) >= 0)
                    return item.schema;
            }

            // Reached by versions older than every listed entry.
            return InvoiceSchemasEnum.Init;
        }

        public bool IsSupported(InvoiceSchemasEnum schema)
        {
            var currentschema = GetSchema();
            return currentschema >= schema;
        }

        public static bool IsSupported(string appversion, InvoiceSchemasEnum schema)
        {
            var currentschema = GetSchema(appversion);
            return currentschema >= schema;
        }


        internal static bool IsSupported(Invoice invoice, InvoiceSchemasEnum schema)
        {
            var checker = new InvoiceEditVersion(invoice);
            return checker.IsSupported(schema);

        }


        public static List<(InvoiceSchemasEnum schema, string version)> SchemaVersions = new List<(InvoiceSchemasEnum schema, string version)>()
       {
            (InvoiceSchemasEnum.myDATA_TaxCategoryWithour_Zero, "1.09.34"),
            (InvoiceSchemasEnum.myDATA_BasicSupport, "1.07.69"),
       };


        /// <summary>
        /// Passes this instance's AppVersion so rounding follows the rules for that version.
        /// </summary>
        public decimal AmountRounding(decimal amount, int? decimals = null, MidpointRounding? mode = null)
        {
            return MathUtils.AmountRounding(amount,this.AppVersion,decimals,mode);
        }
    }

}
