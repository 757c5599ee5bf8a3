using System.Collections.Generic;
using System.Linq;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.myDATA.UBL;
using Invoice = tornevo.Core.ProviderService.Invoice;

namespace tornevo.Core.API.UBL
{
    /// <summary>
    /// One UBL rendering of an invoice: the invoice and its myDATA document it is built from, the
    /// UBL invoice, the file it was written to and whether it passed the rules.
    /// </summary>
    public class TransformationContext
    {
        /// <summary>
        /// Specification identifier (BT-24): EN 16931 as the PEPPOL BIS Billing 3.0 profile uses it.
        /// </summary>
        public static string CustomizationID = "urn:cen.eu:en16931:2017#compliant#urn:fdc:peppol.eu:2017:poacc:billing:3.0";

        public TransformationContext(string name, Invoice invoice, InvoicesDocDataObject invdoc, StandardBusinessDocument sbd)
        {
            Name = name;
            Invoice = invoice;
            InvoicesDoc = invdoc;
            StandardBusinessDocument = sbd;
            UBLInvoice = sbd?.Invoice;
        }

        public string Name { get; }
        public Invoice Invoice { get; }
        public InvoicesDocDataObject InvoicesDoc { get; }
        public AadeBookInvoiceType AaadeBookInvoice => InvoicesDoc?.AadeBookInvoiceType;
        public StandardBusinessDocument StandardBusinessDocument { get; }
        public InvoiceType UBLInvoice { get; set; }
        public string UBLInvoiceXMLFile { get; set; }

        /// <summary>
        /// Null until the invoice file is checked against the rules.
        /// </summary>
        public bool? IsValid { get; set; }

        /// <summary>
        /// One line per rule message of the results.
        /// </summary>
        public static List<string> GetFromValidationResults(IEnumerable<SchematronResult> results)
            => results.SelectMany(x => x.Messages ?? new List<ValidationMessage>()).Select(x => x.ToString()).ToList();
    }
}
