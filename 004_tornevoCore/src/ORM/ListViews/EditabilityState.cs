namespace tornevo.Core.ORM.ListViews;

/// <summary>
/// Values are explicit. Zero, the default, is Immutable, so an unset state is not editable.
/// </summary>
public enum EditabilityState
{
  /// <summary>
  /// Δεν είναι επεξεργάσιμο
  /// </summary>
  Immutable = 0,

  /// <summary>
  /// Επεξεργάσιμο inline
  /// </summary>
  EditableInplace = 1,

  /// <summary>
  /// Editform inline επεξεργασιμο (ανοιγει σε ξεχωριστή σελίδα)
  /// </summary>
  EditableEditFormInplace = 2,

  /// <summary>
  /// Editform inline επεξεργασιμο (ανοιγει στο grid της σελίδας)
  /// </summary>
  EditableEditFormInplaceHideCurrentRow = 3,

  /// <summary>
  /// Editform Ανοιγει σε modal
  /// </summary>
  EditableEditFormModal = 4,
}
