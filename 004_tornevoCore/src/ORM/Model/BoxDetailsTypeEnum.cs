/*
 * Box detail kinds whose values 0x01 and 0x02 occupy separate bits.
 */
namespace tornevo.Core.ORM.Model;

public enum BoxDetailsTypeEnum
{
  SignBox = 0x01,
  CCardPaymentBox = 0x02
}
