/*
 * Classifies payment providers as NSPs (0) or Acquirers (1), each with English and Greek captions.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Enums;

public enum PaymentsProviderTypeEnum
{
  [Common("Payment Network Service Provider", "Πάροχος Μέσων Πληρωμών")]
  NSPs,

  [Common("Payment Service Provider", "Πάροχος Υπηρεσιών Πληρωμών")]
  Acquirers
}
