/*
 * Lightweight terminal record holding provider, terminal id, register id and default flag. Its
 * attributes give API field names and English/Greek labels. It can be built empty, from explicit
 * values, or from a full POSTerminal.
 */
using tornevo.Core.API.External.POS;
using tornevo.Core.API.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.Model.POS
{
    public class POSTerminalBase : IPOSTerminalBase
    {
        public POSTerminalBase()
        {
        }
        /// <summary>
        /// Copies only the provider, terminal id, register id and selection flag. The POSTerminal's
        /// model, source code, IP address and derived provider names are not carried over.
        /// </summary>
        public POSTerminalBase(POSTerminal x) : this(x.ProviderNSP, x.TerminalId, x.CashRegisterId, x.Selected)
        {
        }
        public POSTerminalBase(PaymentsNSPsEnum paymentsNSP, string terminalId, string cashRegisterId, bool selected) : this()
        {
            this.TerminalId = terminalId;
            this.CashRegisterId = cashRegisterId;
            this.Selected = selected;
            PaymentsNSP = paymentsNSP;
        }
        [ModelAttributesAPI(nameof(TerminalId))][CommonAttribute("Terminal ID", "Αναγνωριστικό Τερματικού")]
        public string TerminalId { get; set; }
        /// <summary>
        /// Unlike the other exposed properties, this one carries only display labels and no
        /// ModelAttributesAPI name.
        /// </summary>
        [CommonAttribute("Cashier Register ID", "Αναγνωριστικό Ταμείου")]
        public string CashRegisterId { get; set; }
        [ModelAttributesAPI(nameof(Selected))][CommonAttribute("Default Terminal", "Προεπιλεγμένο Τερματικό")]
        public bool Selected { get; set; }
        [ModelAttributesAPI(nameof(PaymentsNSP))]
        public PaymentsNSPsEnum PaymentsNSP { get; set; }
    }
}
