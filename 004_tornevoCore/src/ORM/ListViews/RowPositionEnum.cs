/*
 * Row positions; ALL_EXCEEDING_FIRST and FieldFocusedRow implicitly take 2 and 3.
 */
namespace tornevo.Core.ORM.ListViews;

public enum RowPositionEnum
{
  FirstRow = 0,
  AnyRow = 1,
  ALL_EXCEEDING_FIRST,
  FieldFocusedRow,
}
