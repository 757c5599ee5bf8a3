namespace tornevo.Core.ORM.Model;

/// <summary>
/// Δυναμότητα απουσίας σημαντικών πεδίων (τα οποία χρησιμοποιούνται στους ορισμούς, στις καταχωρίσεις και στα παραστατικά)
/// </summary>
public enum AllowEmptyValuesEnum
{
  /// <summary>
  /// NotPermitted is zero and therefore the value of an unset field.
  /// </summary>
  NotPermitted = 0,

  Allowed = 1,

  ValuesNotAvailable = 2,

  NotAvailableExceptTaxValues = 3
}
