/*
 * Separates invoice documents (0) from payment documents (1).
 */
namespace tornevo.Core.ORM.Model;

public enum DocumentTypeEnum
{
  Invoices = 0,
  Payments = 1
}
