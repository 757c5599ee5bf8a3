/*
 * Grid styles; Minimal onward take implicit values 3 through 6.
 */
namespace tornevo.Core.ORM.ListViews;

public enum CommonGridStyle
{
  Default = 0,
  List_1 = 1,
  List_2 = 2,
  Minimal,
  Regular,
  StandardPaint,
  Summarized,
}
