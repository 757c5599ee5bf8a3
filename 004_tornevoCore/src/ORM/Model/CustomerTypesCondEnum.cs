namespace tornevo.Core.ORM.Model;

/// <summary>
/// Filter contact types
/// </summary>
public enum CustomerTypesCondEnum
{
  /// <summary>
  /// Δεν είναι "Πελάτης Ιδιώτης"
  /// </summary>
  Not_IndividualPrivate = 0,
  /// <summary>
  /// Όλοι
  /// </summary>
  All = 1,
  /// <summary>
  /// Μόνο "Πελάτης Ιδιώτης"
  /// </summary>
  Only_IndividualPrivate = 2,
  /// <summary>
  /// Όλοι οι "Πελάτης"
  /// </summary>
  All_Individual = 3
}
