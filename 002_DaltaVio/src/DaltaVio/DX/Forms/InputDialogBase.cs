using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using tornevo.Core;
using tornevo.Core.Output;
using DaltaVio.DX.Controls;

namespace DaltaVio.DX.Forms
{
   /// <summary>
   /// Abstract base class for typed input dialogs. Unifies the layout, button styling,
   /// and validation logic shared across all typed dialog patterns.
   /// </summary>
   /// <typeparam name="T">The type of value this dialog collects.</typeparam>
   public abstract class InputDialogBase<T>
   {
      private bool _deleteRequested;
      private bool _addRequested;

      #region Abstract members — each derived dialog must implement these

      /// <summary>
      /// Creates the input control(s) inside the existing layout control.
      /// Must add exactly one primary input control and return it (along with its layout item so it can be configured).
      /// </summary>
      /// <param name="layout">The layout control to add items to.</param>
      /// <returns>A tuple of (inputControl, inputLayoutItem).</returns>
      protected abstract (Control inputControl, LayoutControlItem inputItem) CreateInputControl(LayoutControl layout);

      /// <summary>
      /// Extracts the current value from the input control(s).
      /// Called after the dialog returns OK or Add.
      /// </summary>
      protected abstract T GetInputValue();

      #endregion

      #region Protected properties — accessible by derived classes for customization

      protected string Header { get; }
      protected string BodyText { get; }
      protected T InitialValue { get; }
      protected OutChoices Choices { get; }
      protected bool AllowDelete { get; }
      protected bool AllowAdd { get; }
      protected InputRequirement<T> Requirement { get; }

      #endregion

      #region Public properties

      /// <summary>The value entered by the user (valid only after DialogResult == OK).</summary>
      public T ResultValue { get; protected set; }

      /// <summary>Validation error message from Requirement, if any. Null if validation passed.</summary>
      public string ValidationError { get; protected set; }

      #endregion

      #region Protected constructor for composition by derived classes

      protected InputDialogBase(
         string header,
         string bodyText,
         T initialValue,
         OutChoices choices = OutChoices.OKCancel,
         bool allowDelete = false,
         bool allowAdd = false,
         InputRequirement<T> requirement = null)
      {
         Header = header;
         BodyText = bodyText;
         InitialValue = initialValue;
         Choices = choices;
         AllowDelete = allowDelete;
         AllowAdd = allowAdd;
         Requirement = requirement;
      }

      /// <summary>
      /// Override to adjust the content size based on the type of input.
      /// Default is a medium dialog size.
      /// </summary>
      protected virtual System.Drawing.Size GetContentSize() => new(380, 100);

      /// <summary>
      /// Override to customize the text of "Delete" / "Add" buttons.
      /// </summary>
      protected virtual string DeleteButtonText => "Διαγραφή";
      protected virtual string AddButtonText => "Προσθήκη";

      #endregion

      #region Public entry point

      /// <summary>
      /// Shows the dialog and returns a typed result.
      /// </summary>
      public InputDialogResult<T> ShowDialog(Form owner = null)
      {
         // With no owner given, the dialog is parented to the form returned by
         // FormUtils.GetTopForm, so it still opens modal over the application.
         owner ??= FormUtils.GetTopForm();

         var layout = CreateLayoutControl();
         var buttons = CreateButtons();
         // The button array must be complete before the args are built, because the args receive
         // it as the set of dialog buttons.
         var dialogArgs = CreateDialogArgs(owner, buttons);
         // Subscribes to Showing before the dialog opens; attaching later would miss the form's
         // Shown event and leave the buttons unstyled.
         ConfigureButtonAppearance(dialogArgs);

         var dlg = new XtraDialogFormPlus();
         // Blocks until the dialog closes; the result is stored so ProcessResult can map it after
         // the content is gone.
         _dialogResult = dlg.ShowMessageBoxDialog(dialogArgs, content: [layout]);

         return ProcessResult();
      }
      /// <summary>
      /// Starts as Cancel, so ProcessResult falls through to a cancel result if ShowDialog has not
      /// run.
      /// </summary>
      private DialogResult _dialogResult = DialogResult.Cancel;

      #endregion

      #region Layout and control creation

      private LayoutControl CreateLayoutControl()
      {
         var size = GetContentSize();
         var layout = new LayoutControl {
            Size = size,
            AutoScroll = false,
            Padding = new System.Windows.Forms.Padding(10)
         };

         // Body text label
         if (!string.IsNullOrEmpty(BodyText))
         {
            var bodyLabel = new LabelControl {
               Text = BodyText,
               AllowHtmlString = true,
               AutoSizeMode = LabelAutoSizeMode.Vertical
            };
            // NoWrap with vertical auto-size means long body text is broken only where the text
            // itself breaks lines; HTML tags are honoured through AllowHtmlString.
            bodyLabel.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;

            var bodyItem = layout.AddItem("", bodyLabel);
            bodyItem.TextVisible = false;
            // The eight-pixel bottom padding separates the body text from the input field below
            // it.
            bodyItem.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 8);
         }

         // Let derived class add its controls
         CreateInputControl(layout);

         return layout;
      }

      private DialogResult[] CreateButtons()
      {
         // Use dialog result mappings directly for buttons
         var dialogResults = Choices.ToDialogResult();

         // Inject Delete/Add buttons if needed
         if (AllowDelete && !dialogResults.Contains(DialogResult.No))
            dialogResults = [DialogResult.No, .. dialogResults];

         // Add reuses DialogResult.Ignore and is prepended after Delete, so with both enabled the
         // order is Ignore, No, then the standard choices.
         if (AllowAdd && !dialogResults.Contains(DialogResult.Ignore))
            dialogResults = [DialogResult.Ignore, .. dialogResults];

         return dialogResults;
      }

      private XtraDialogArgs CreateDialogArgs(Form owner, DialogResult[] buttons)
      {
         var args = new XtraDialogArgs(
            UserLookAndFeel.Default,
            owner,
            null,
            Header,
            buttons)
         {
            ButtonPadding = new System.Windows.Forms.Padding(20, 12, 20, 12)
         };
         return args;
      }

      private void ConfigureButtonAppearance(XtraDialogArgs dialogArgs)
      {
         dialogArgs.Showing += (_, ea) => {
            ea.Form.Shown += (se, eva) => {
               // Styling runs on Shown because the buttons exist only once the form is built.
               if (se is not Form f) return;

               foreach (var btn in f.Controls.OfType<SimpleButton>())
               {
                  switch (btn.DialogResult)
                  {
                     case DialogResult.No: // Delete
                        // A No or Ignore button that came from Choices rather than from
                        // AllowDelete or AllowAdd keeps its standard text and colour.
                        if (!AllowDelete) break;
                        btn.Text = DeleteButtonText;
                        btn.Appearance.BackColor = DXSkinColors.FillColors.Danger;
                        btn.Appearance.Options.UseBackColor = true;
                        break;

                     case DialogResult.Ignore: // Add
                        if (!AllowAdd) break;
                        btn.Text = AddButtonText;
                        btn.Appearance.BackColor = DXSkinColors.FillColors.Success;
                        btn.Appearance.Options.UseBackColor = true;
                        break;

                     case DialogResult.OK:
                     case DialogResult.Yes: // Positive action → primary
                        btn.Appearance.BackColor = DXSkinColors.FillColors.Primary;
                        btn.Appearance.Options.UseBackColor = true;
                        break;
                  }

                  // Applies to every button, including Cancel: bold text, 30 pixels high and at
                  // least 90 wide; a wider button keeps its width.
                  btn.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
                  btn.Height = 30;
                  btn.Width = Math.Max(btn.Width, 90);
               }
            };
         };
      }

      #endregion

      #region Result processing and validation

      private InputDialogResult<T> ProcessResult()
      {
         switch (_dialogResult)
         {
            case DialogResult.OK:
            case DialogResult.Yes:
               return ValidateAndReturnOk();

            // The guards mean No or Ignore only count as Delete or Add when those actions were
            // enabled; otherwise they fall to Cancel.
            case DialogResult.No when AllowDelete:
               // Delete returns at once without reading or validating the input.
               _deleteRequested = true;
               return InputDialogResult<T>.Delete();

            case DialogResult.Ignore when AllowAdd:
               // The flag is set before validation, so it stays true even when the added value
               // fails and an Error result is returned.
               _addRequested = true;
               return ValidateAndReturnAdd();

            default:
               return InputDialogResult<T>.Cancel();
         }
      }

      private InputDialogResult<T> ValidateAndReturnOk()
      {
         T newValue = GetInputValue();

         // Run validation if Requirement is set
         if (Requirement is not null)
         {
            // Runs after the dialog has closed, so a failed check does not reopen the dialog; the
            // caller gets an Error result carrying the message.
            var validation = Requirement.CheckValue(newValue);
            if (!validation.Successful)
            {
               ValidationError = validation.ErrorMessage;
               return InputDialogResult<T>.Error(validation.ErrorMessage);
            }
         }

         // ResultValue is set only on success; after a failed check it keeps its previous value.
         ResultValue = newValue;
         return InputDialogResult<T>.Ok(newValue);
      }

      private InputDialogResult<T> ValidateAndReturnAdd()
      {
         T newValue = GetInputValue();

         if (Requirement is not null)
         {
            var validation = Requirement.CheckValue(newValue);
            if (!validation.Successful)
            {
               ValidationError = validation.ErrorMessage;
               return InputDialogResult<T>.Error(validation.ErrorMessage);
            }
         }

         ResultValue = newValue;
         return InputDialogResult<T>.Add(newValue);
      }

      #endregion
   }
}
