/*
 * Column exclusion modes; All implicitly becomes 3 and CellsOnly 4.
 */
namespace tornevo.Core.ORM.ListViews;

public enum ExcludeColumnEnum
{
  None = 0,
  NoDataValues = 1,
  NoTotals = 2,
  All,
  CellsOnly,
}
