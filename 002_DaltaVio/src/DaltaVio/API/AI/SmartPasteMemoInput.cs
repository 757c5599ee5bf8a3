/*
 * Shows a modal DevExpress input box whose editor is a multi-line memo filled from the clipboard
 * and given its own Cut/Copy/Paste context menu, and returns what the user entered as a string.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DaltaVio.API.AI
{
	public class SmartPasteMemoInput
	{
		public static string ShowMemoInputBox(string prompt, string title, string defaultText, Size? memoSize = null)
		{
			// Create DevExpress memo input box
			var box = new XtraInputBoxArgs();
			box.Caption = title;
			box.Prompt = prompt;
			box.DefaultButtonIndex = 0;

			// Setup memo editor
			var memoEdit = new MemoEdit();
			// Without a size from the caller the memo is 400 by 200, and the same size drives the
			// dialog resizing below.
			Size editSize = memoSize ?? new Size(400, 200);
			memoEdit.Size = editSize;
			memoEdit.Properties.ScrollBars = ScrollBars.Both;
			memoEdit.Properties.WordWrap = false;
			memoEdit.Properties.AcceptsReturn = true;
			memoEdit.Properties.AcceptsTab = true;

			// Add context menu with paste feature
			memoEdit.Properties.ContextMenuStrip = CreateSmartPasteMenu(memoEdit);

			// Set initial value and editor
			box.DefaultResponse = defaultText;
			box.Editor = memoEdit;
			box.Editor.Text = Clipboard.GetText(); // Prefill with the clipboard text

			// Configure dialog sizing
			box.Showing += (sender, e) =>
			{
				// The form's width becomes at least the memo width plus 40, so a 400-wide memo
				// gives a form at least 440 wide, and its height grows by the whole memo height.
				e.MessageBoxForm.Width = Math.Max(e.MessageBoxForm.Width, editSize.Width + 40);
				e.MessageBoxForm.Height += editSize.Height;
			};

			// When Show returns null, an empty string is returned instead, so callers never
			// receive null.
			return XtraInputBox.Show(box)?.ToString() ?? string.Empty;
		}

		/// <summary>
		/// Each item calls the matching clipboard operation on the memo passed in.
		/// </summary>
		private static ContextMenuStrip CreateSmartPasteMenu(MemoEdit memoEdit)
		{
			var contextMenu = new ContextMenuStrip();

			contextMenu.Items.Add("Cut", null, (s, e) => memoEdit.Cut());
			contextMenu.Items.Add("Copy", null, (s, e) => memoEdit.Copy());
			contextMenu.Items.Add("Paste", null, (s, e) => memoEdit.Paste());

			return contextMenu;
		}
	}
}
