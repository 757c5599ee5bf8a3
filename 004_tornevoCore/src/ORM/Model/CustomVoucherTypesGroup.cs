/*
 * Voucher type groups; user favourites are positive, while deviation, adjustment and hidden groups
 * are negative.
 */
namespace tornevo.Core.ORM.Model;

public enum CustomVoucherTypesGroup
{
  None = 0,
  UserFavouriteGroup = 100,
  DeviationTypeGroup = -10,
  AdjustmentEntriesGroup = -20,
  UserHiddenGroup = -100
}
