/*
 * Lists packaging types numbered 1 to 6 with English and Greek labels. With no zero member, a
 * default value of 0 matches none of them.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DDN
{
    public enum PackagingType
    {
        [Common("Pallet", "Παλέτα")]
        Pallet = 1,

        [Common("Box", "Κούτα")]
        Box = 2,

        [Common("Crate", "Κιβώτιο")]
        Crate = 3,

        [Common("Barrel", "Βαρέλι")]
        Barrel = 4,

        [Common("Sack", "Σάκος")]
        Sack = 5,

        [Common("Other", "Λοιπά")]
        Other = 6
    }
}
