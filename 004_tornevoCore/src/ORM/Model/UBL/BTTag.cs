/*
 * Names three tag kinds; BT and BG match the label prefixes used in the BT enum.
 */
namespace tornevo.Core.ORM.Model.UBL
{
    public enum BTTag
    {
        BT,
        BG,
        BR
    }
}
