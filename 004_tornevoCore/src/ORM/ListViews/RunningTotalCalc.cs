/*
 * Running-total steps; Reset and Restart implicitly follow as 3 and 4.
 */
namespace tornevo.Core.ORM.ListViews;

public enum RunningTotalCalc
{
  AddValue = 0,
  SetValue = 1,
  SkipValue = 2,
  Reset,
  Restart,
}
