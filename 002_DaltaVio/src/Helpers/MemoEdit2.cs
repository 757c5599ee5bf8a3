/*
 * A memo editor that re-wraps every pending edit before it is applied. The EditValueChanging
 * handler splits the new text into lines, cuts each to MaxLineLength, carries the rest to the
 * start of the next line, drops anything beyond MaxLineCount and swaps in the result. It also
 * moves the saved caret past a break placed just before it and restores the caret once the new
 * text is in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.XtraRichEdit;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraRichEdit.API.Native;

namespace Helpers
{
    public class MemoEdit2 : MemoEdit
    {
        private IContainer components = null;
        public MemoEdit2()
        {
            InitializeComponent();
            // Both limits default to 5; the handler reads them on each edit, so later changes
            // apply to the next edit.
            this.MaxLineCount = 5;
            this.MaxLineLength = 5;
            this.EditValueChanging += new ChangingEventHandler(me_EditValueChanging);
        }

        private void me_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // A null value passes unchanged; any other value must be a string for the cast below.
            if (e.NewValue == null) return;

            StringBuilder sb = new StringBuilder();
            selectionStart = this.SelectionStart;
            string text = (string)(e.NewValue);
            List<string> lines = new List<string>();
            lines.AddRange(text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None));
            // lines can grow inside the loop, so a carried remainder is checked on the next pass:
            // with length 5, "abcdef" becomes "abcde" plus a new line "f".
            for (int n = 0; n < MaxLineCount && n < lines.Count; n++)
            {
                string testString = lines[n];
                if (testString.Length >= MaxLineLength)
                {
                    string restLine = testString.Substring(MaxLineLength, testString.Length - MaxLineLength);
                    lines[n] = testString.Substring(0, MaxLineLength);
                    // On the last allowed line the remainder is dropped and the loop stops after
                    // appending that line once.
                    if (n == MaxLineCount - 1)
                    {
                        sb.AppendLine(lines[n]);
                        break;
                    }
                    else if (n < lines.Count - 1)
                    {
                        lines[n + 1] = restLine + lines[n + 1];
                    }
                    else
                    {
                        lines.Add(restLine);
                    }
                }
                // AppendLine ends every kept line, including the last, with Environment.NewLine.
                sb.AppendLine(lines[n]);
            }

            CalcSelectedIndex(sb.ToString());
            // Deferred so the caret is set after the editor has taken the new text.
            BeginInvoke(new MethodInvoker(() => { this.SelectionStart = this.selectionStart; }));
            e.NewValue = sb.ToString();
        }

        private void CalcSelectedIndex(string simpleText)
        {
            if (selectionStart < simpleText.Length - 1 && (selectionStart + Environment.NewLine.Length - 1 < simpleText.Length) && selectionStart > 0)
            {
                // Continuing the example, caret 6 after typing "f": the two characters from index
                // 5 are the inserted break, so the caret moves to 8, just after "f".
                string cN = simpleText.Substring(selectionStart - 1, Environment.NewLine.Length);
                if (cN == Environment.NewLine)
                    selectionStart += 2;
            }
        }

        int _maxlinecount = 0;
        public int MaxLineCount
        {
            get
            {
                return _maxlinecount;
            }
            set
            {
                _maxlinecount = value;
            }
        }

        public int MaxLineLength { get; set; }
        int selectionStart = 0;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
