/*
 * Disable modes; AllRows onward continue implicitly from 4 to 8.
 */
namespace tornevo.Core.ORM.ListViews;

public enum DisableEnum
{
  DefaultNo = 0,
  DefaultYes = 1,
  No = 2,
  Yes = 3,
  AllRows,
  Always,
  ByParameterAndCodedValues,
  Readonly,
  Unused,
}
