namespace tornevo.Core.ORM.ListViews;

/// <summary>
/// Τύπος προβολής grid
/// </summary>
public enum GridTypeEnum
{
  /// <summary>
  /// Grid is zero, so an unset view type is Grid.
  /// </summary>
  Grid = 0,
  Pivot = 1,
  Tiles = 2,
  BandedView,
  Dynamic,
  ListView,
}
