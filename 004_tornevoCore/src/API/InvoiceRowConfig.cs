/*
 * Holds per-row invoice settings: whether item descriptions are included and their maximum length.
 */
namespace tornevo.Core.API;

public class InvoiceRowConfig
{
    public InvoiceRowConfig(bool itemDescription, int? itemDescriptionMaxLenghth = 300)
    {
        ItemDescription = itemDescription;
        // An explicit null also falls back to 300.
        ItemDescriptionMaxLenghth = itemDescriptionMaxLenghth ?? 300;
    }

    public bool ItemDescription { get; set; }
    public int ItemDescriptionMaxLenghth { get; }

    internal readonly static InvoiceRowConfig Default = new(false, 300);
}
