/*
 * Small phrase fragments with English and Greek forms, such as "and", "is", "null" or "No data",
 * for composing bilingual descriptive text.
 */
namespace tornevo.Core.DataTypes
{
    using tornevo.Core.ORM.Model.Attributes;

    public enum CommonPhraseVerbs
    {
        [Common("and", "και")]
        And,
        [Common("is", "είναι")]
        Is,
        [Common("type", "τύπος")]
        Type,
        [Common("null", "κενό")]
        Null,
        [Common("No data", "Δεν υπάρχουν δεδομένα")]
        NoData,
        [Common("when", "όταν")]
        When,
        [Common("The field", "Το πεδίο")]
        TheEntifyField,
        [Common("has", "έχει")]
        HAS,
    }
}
