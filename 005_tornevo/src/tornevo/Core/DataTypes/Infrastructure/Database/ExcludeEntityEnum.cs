/*
 * Lists the entities that can be excluded, with None as 0. The type and each member carry Common
 * attributes whose two texts are the same Greek caption.
 */
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.DataTypes.Infrastructure.Database;

[Common("Οντότητα προς εξαίρεση", "Οντότητα προς εξαίρεση")]
public enum ExcludeEntityEnum
{
    [Common("Κανένα", "Κανένα")] None = 0,
    [Common("Παραστατικά", "Παραστατικά")] Invoices = 1,
    [Common("Ψηφιακό πελατολόγιο", "Ψηφιακό πελατολόγιο")] DCLRecords = 2,
}
