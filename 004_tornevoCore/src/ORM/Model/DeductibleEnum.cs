namespace tornevo.Core.ORM.Model;

/// <summary>
/// Enumerates how taxes are recognized in books
/// </summary>
public enum DeductibleEnum
{
  /// <summary>
  /// Deductible tax
  /// </summary>
  DeductibleTax = 0,

  /// <summary>
  /// Cost of purchase
  /// </summary>
  NonDeductibleTax = 1
}
