/*
 * Classifies where an error came from; every origin except Unknown carries a Common caption.
 */
using tornevo.Core.ORM.Model.Attributes;
namespace tornevo.Core.ORM.Model;

public enum ErrorOrigin
{
  Unknown = 0,
  [Common("Provider")]
  InvoicingProvider = 1,
  [Common("POS")]
  POSTerminal = 2,
  [Common("ERP")]
  ERP = 3,
  [Common("Network")]
  Network = 4,
  [Common("API")]
  APIValidation = 5
}
