namespace tornevo.Core.ORM.ListViews;

/// <summary>
/// Επιλογή γραμμών
/// </summary>
public enum RowSelectionKind
{
  /// <summary>
  /// None is zero, so an unset value means None.
  /// </summary>
  None = 0,
  SingleRow = 1,
  MultiRow = 2,
  RowsAndGroupRows,
}
