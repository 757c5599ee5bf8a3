/*
 * Whether a document includes payments: no, yes, or payments only.
 */
namespace tornevo.Core.ORM.Model;

public enum IncludesPaymentEnum
{
  No = 0,
  Yes = 1,
  OnlyPayments = 2,
}
