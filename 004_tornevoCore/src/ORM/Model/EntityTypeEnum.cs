using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model;

/// <summary>
/// Values step by ten from TaxRepresentative, and None is 1. No member is zero, so
/// default(EntityTypeEnum) is not None and names no member.
/// </summary>
public enum EntityTypeEnum
{
  /// <summary>
  /// {Κανένα}
  /// </summary>
  [Common("None", "Κανένα")]
  None = 1,

  /// <summary>
  /// Φορολογικός Εκπρόσωπος
  /// </summary>
  [Common("Tax Representative", "Φορολογικός Εκπρόσωπος")]
  TaxRepresentative = 10,

  /// <summary>
  /// Διαμεσολαβητής
  /// </summary>
  [Common("Intermediary", "Διαμεσολαβητής")]
  Intermediary = 20,

  /// <summary>
  /// Μεταφορέας	
  /// </summary>
  [Common("Carrier", "Μεταφορέας")]
  Carrier = 30,

  /// <summary>
  /// Λήπτης του Αποστολέα (Πωλητή)	
  /// </summary>
  [Common("Recipient of Sender (Seller)", "Λήπτης του Αποστολέα (Πωλητή)")]
  RecipientOfSender = 40,

  /// <summary>
  /// Αποστολέας (Πωλητής)
  /// </summary>
  [Common("Sender (Seller)", "Αποστολέας (Πωλητής)")]
  Sender = 50,

  /// <summary>
  /// Λοιπές Συσχετιζόμενες Οντότητες
  /// </summary>
  [Common("Other Related Entities", "Λοιπές Συσχετιζόμενες Οντότητες")]
  OtherRelatedEntities = 60,
  B2B,
}
