using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model;

/// <summary>
/// Enumeration for entity types. It is calculated on field Customer.EntityType
/// </summary>
public enum CustomerTypeEnum
{
  /// <summary>
  /// None is -1, so default(CustomerTypeEnum) is Corporate (0), not None. Set None explicitly when
  /// no type is known.
  /// </summary>
  [Common("None specified", "Μη καθορισμένο")]
  None = -1,

  /// <summary>
  /// Company (Bookable) - Εταιρεία
  /// </summary>
  [Common("Company", "Νομικό πρόσωπο")]
  Corporate = 0,

  /// <summary>
  /// Individual, business man (bookable) - Φυσικό πρόσωπο, επιχειρηματίας
  /// </summary>
  [Common("Individual - Corporate", "Φυσικό πρόσωπο - Επιχειρηματίας")]
  Individual_Corporate = 1,

  /// <summary>
  /// Individual, private customer (non bookable) - Φυσικό πρόσωπο, ιδιώτης 
  /// </summary>
  [Common("Individual - Private", "Φυσικό πρόσωπο - Ιδιώτης")]
  Individual_Private = 2,
  External,
}
