/*
 * Confirmation modes; None through Yes take implicit values 3 to 10.
 */
namespace tornevo.Core.ORM.ListViews;

public enum UserConfirmEnum
{
  Default = 0,
  Always = 1,
  Never = 2,
  None,
  NotNeeded,
  OK,
  Once,
  Statistics,
  UpdateFooter,
  UserConfirmDataBeforeSave,
  Yes,
}
