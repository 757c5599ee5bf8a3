/*
 * Minimal terminal identity: a read-only terminal id, a settable register id and a selection flag.
 */
namespace tornevo.Core.API.POS
{
    public interface IPOSTerminalBase
    {
        string TerminalId { get; }

        string CashRegisterId { get; set; }

        bool Selected { get; set; }
    }
}
