/*
 * Output target with no user interaction: each dialog, alert or error is written as a line through
 * Log.WriteLine and answered automatically. A log filename or a TextWriter is fixed at
 * construction and exposed through the virtual getters. ShowDialog writes the title-prefixed text
 * and then the content of any headless text controls. ShowAlert and ToConsoleError route to the
 * base ShowInfo and ShowError with an OK choice.
 */
using System.Collections.Concurrent;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.Properties;
using Spectre.Console;

namespace tornevo.Core
{
	public class LogfileOut : OutBase
	{
		public LogfileOut() : base()
		{
		}
		public LogfileOut(string logfilename) : this()
		{
			Logfilename = logfilename;
		}
		public LogfileOut(System.IO.TextWriter writer) : this()
		{
			TextWriter = writer;
		}

		public override TextDecorationBase TextFormat => textformat;

		private TextDecorationBase textformat = new TextDecorationBase();

		string Logfilename { get; }
        public virtual string GetLogFilename() => Logfilename;

		System.IO.TextWriter TextWriter { get; }
        public override bool IsInteractive => false;


        public override OutResult ShowPromptKey(string caption, OutChoices choice, OutResult? defaultresult = default)
		{
			return base.ShowPromptKey(caption, choice, defaultresult);
		}

		public virtual System.IO.TextWriter GetTextWriter() => TextWriter;

		/// <summary>
		/// Uses the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss), or an empty string when
		/// UseTimestamps is off.
		/// </summary>
		public string GetTimestamp() => UseTimestamps ? Configuration.Now.ToString("s") : "";
		

        public override OutResult ShowDialog(string text, string title, OutChoices choices, DialogType dialogtype, bool sanitize = true, bool fixedwidth = false, bool istextbox = false, TimeSpan timeOut = default, Exception exc = null, string[] message_extra = null, object controls = null, OutResult? defaultValue = null, int autoclose = 0)
        {

			Log.WriteLineDebug($"Debugging ShowDialog: LogfileOut.ShowDialog = {text}");

			// A blank title adds no prefix; for example, "Error" turns the line into "Error:
			// text".
			if (!string.IsNullOrWhiteSpace(title)) title += ": ";

			Log.WriteLine($"{title??""}{text}", Logfilename);



            // Every element of the controls array must be a HeadlessTextControl, because Cast
            // throws on any other element.
            if (controls is object[] array
                && array.Cast<HeadlessTextControl>().ToArray()
                is HeadlessTextControl[] ctrl_array)
            {
				// Control contents are written with a null filename rather than Logfilename.
				ctrl_array.ToList().ForEach(x=>Log.WriteLine(GetControlText(x), (string)null));
            }

			// Always answers OK, whatever choices were offered, since no one can respond.
			return OutResult.OK;

        }


        protected override string GetControlText(object control)
        {

            if (control is HeadlessTextControl textcontrol) return textcontrol.Content;


			// Controls of any other type contribute empty text.
			return "";
        }

        public override void ToConsoleError(string text) => ShowError(text, OutChoices.OK);

        public override Result ShowAlert(object owner, string caption, string text, DialogType dialogType = DialogType.Information, string image = null, CornerPosition position = CornerPosition.BottomRight, bool placeRelativeToForm = false)
        {
			var title = caption;

			// The alert caption becomes the info title; the owner, image and position arguments
			// are ignored.
			ShowInfo(text, OutChoices.OK, title: title);
			return null;
        }


	}
}
