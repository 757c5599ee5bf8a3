using System;
using System.Linq;
using System.Windows.Forms;
using DaltaVio.DX.Controls;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using tornevo.Core;
using tornevo.Core.Output;

namespace DaltaVio.DX.Forms
{
   /// <summary>
   /// Dialog for editing individual POS device/cash-register related settings.
   /// </summary>
   public class POSItemEditDialog : InputDialogBase<string>
   {
      private TextEdit _textEdit;

      /// <summary>
      /// The add button is always disabled here, so this dialog only returns OK, Delete, Cancel or
      /// Error.
      /// </summary>
      public POSItemEditDialog(string header, string bodyText, string initialValue, bool allowDelete, InputRequirement requirement)
         : base(header, bodyText, initialValue, OutChoices.OKCancel, allowDelete, false, requirement)
      {
      }

      protected override (Control inputControl, LayoutControlItem inputItem) CreateInputControl(LayoutControl layout)
      {
         _textEdit = new TextEdit {
            Text = InitialValue ?? string.Empty,
            Name = "txtInput",
         };
         _textEdit.Properties.Appearance.FontSizeDelta = 1;
         _textEdit.Properties.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
         // A single space as NullText keeps the editor from showing placeholder text when it has
         // no value.
         _textEdit.Properties.NullText = " ";

         var item = layout.AddItem("", _textEdit);
         item.TextVisible = false;
         item.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 4, 0, 0);

         return (_textEdit, item);
      }

      /// <summary>
      /// The value is trimmed, so input of only spaces reaches the requirement check as an empty
      /// string.
      /// </summary>
      protected override string GetInputValue() => _textEdit.Text?.Trim();

      /// <summary>
      /// Static convenience method that shows the dialog and maps its result.
      /// </summary>
      public static POSItemEditDialogResult Show(string header, string editValueMessage, string initialValue, bool allowDelete, InputRequirement requirement, Form owner = null)
      {
         var dialog = new POSItemEditDialog(header, editValueMessage, initialValue, allowDelete, requirement);
         var result = dialog.ShowDialog(owner);

         // NewCashRegisterId is filled from result.Value; on Delete or Cancel it holds whatever
         // that result carries.
         return new POSItemEditDialogResult {
            Success = result.Success,
            DeleteRequested = result.DeleteRequested,
            NewCashRegisterId = result.Value,
            Cancelled = result.Cancelled,
            ValidationError = result.ValidationError
         };
      }
   }

   /// <summary>
   /// Holds the input from the dialog including flags for alternative actions.
   /// Inherits from base result but adds the typed value accessor.
   /// </summary>
   public class POSItemEditDialogResult : InputDialogResult<string>
   {
      /// <summary>Convenience alias for <see cref="Value"/>.</summary>
      public string NewCashRegisterId { get; set; }
   }
}
