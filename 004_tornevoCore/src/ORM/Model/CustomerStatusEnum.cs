namespace tornevo.Core.ORM.Model;

/// <summary>
/// Περιγραφή κατάστασης της εταιρείας
/// </summary>
public enum CustomerStatusEnum
{
  /// <summary>
  /// Αγνωστη κατάσταση
  /// </summary>
  Unknown = 0,

  /// <summary>
  /// Η εταιρεία δεν βρέθηκε
  /// </summary>
  FirmNotFound = 1,

  /// <summary>
  /// Μη ενεργή
  /// </summary>
  NotValid = 2,

  /// <summary>
  /// Ανενεργή
  /// </summary>
  Deactivated = 3,

  /// <summary>
  /// Πρώην
  /// </summary>
  Former = 4,

  /// <summary>
  /// Ενεργή
  /// </summary>
  Active = 5,

  //VIES related
  VIESValid = 11,
  /// <summary>
  /// VIES values sit at 11-12, leaving 6-10 free after the company states 0-5.
  /// </summary>
  VIESInvalid = 12,
  EDRASMENOS,
  RC_FOR_VAT,
  RELIABLE,
  UNDER_LIQUIDARTION,
}
