namespace DaltaVio.DX.Forms
{
   /// <summary>
   /// Outcome of an input dialog: the value entered (Ok or Add), a delete request, a cancel, or
   /// the validation error that kept the dialog from closing.
   /// </summary>
   public class InputDialogResult<T>
   {
      public bool Success { get; set; }
      public bool DeleteRequested { get; set; }
      public bool AddRequested { get; set; }
      public bool Cancelled { get; set; }
      public string ValidationError { get; set; }
      public T Value { get; set; }

      public static InputDialogResult<T> Ok(T value) => new InputDialogResult<T> { Success = true, Value = value };
      public static InputDialogResult<T> Add(T value) => new InputDialogResult<T> { Success = true, AddRequested = true, Value = value };
      public static InputDialogResult<T> Delete() => new InputDialogResult<T> { DeleteRequested = true };
      public static InputDialogResult<T> Cancel() => new InputDialogResult<T> { Cancelled = true };
      public static InputDialogResult<T> Error(string message) => new InputDialogResult<T> { ValidationError = message };
   }
}
