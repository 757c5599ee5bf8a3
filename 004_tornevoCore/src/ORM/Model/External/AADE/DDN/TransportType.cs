/*
 * Lists means of transport numbered 1 to 7, each labelled in English and Greek through [Common],
 * which resolves to CommonAttribute.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DDN
{
    public enum TransportType
    {
        [Common("Public Freight Vehicle", "Φορτηγό Δημόσιας Χρήσης")]
        PublicFreight = 1,

        [Common("Private Freight Vehicle", "Φορτηγό Ιδιωτικής Χρήσης")]
        PrivateFreight = 2,

        [Common("Ship", "Πλοίο")]
        Ship = 3,

        [Common("Train", "Τρένο")]
        Train = 4,

        [Common("Airplane", "Αεροπλάνο")]
        Airplane = 5,

        [Common("Other", "Λοιπά Μεταφορικά Μέσα")]
        Other = 6,

        /// <summary>
        /// None is 7, not 0. A default-initialized TransportType therefore holds 0, which matches
        /// no member, rather than None.
        /// </summary>
        [Common("No Vehicle", "Άνευ Μεταφορικού Μέσου")]
        None = 7
    }
}
