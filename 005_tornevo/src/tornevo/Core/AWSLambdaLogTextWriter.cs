using System.Text;
using Amazon.Lambda.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Logging;
using LogLevel = Amazon.Lambda.Core.LogLevel;

namespace tornevo.Core
{
	/// <summary>
	/// Text writer that forwards to the AWS Lambda logger.
	/// </summary>
	public class AWSLambdaLogTextWriter : TextWriter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AWSLambdaLogTextWriter"/> class.
		/// </summary>
		/// <param name="logger"></param>
		public AWSLambdaLogTextWriter(ILambdaLogger logger) {
			Logger = logger;
		}

		/// <summary>
		/// Gets or sets the logger.
		/// </summary>
		/// <value>
		/// The logger.
		/// </value>
		public ILambdaLogger Logger { get; set; }
		/// <summary>
		/// When overridden in a derived class, returns the character encoding in
		/// which the output is written.
		/// </summary>
		/// <value></value>
		/// <returns>The character encoding in which the output is written.</returns>
		public override Encoding Encoding => Encoding.UTF8;

		/// <summary>
		/// Writes a text.
		/// </summary>
		/// <param name="text">Input text.</param>
		/// <param name="loglevel">The log level.</param>
		public void WriteLine (string text, LogLevel? loglevel) {
			// Null log level means Information, so callers that pass no level still log.
			loglevel ??= LogLevel.Information;
			Logger.Log(loglevel.Value, text);
		}

		/// <summary>
		/// Writes the line.
		/// </summary>
		/// <param name="text">Input text.</param>
		public override void WriteLine(string text) => base.WriteLine(text);
	}

	/// <summary>
	/// Log output for AWS Lambda.
	/// </summary>
	public class AWSLambdaLogfileOut : LogfileOut
	{
		/// <summary>
		/// Gets the text writer.
		/// </summary>
		/// <value></value>
		public AWSLambdaLogTextWriter TextWriter { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="AWSLambdaLogfileOut"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		public AWSLambdaLogfileOut(ILambdaLogger? context) {
			// Timestamps are turned off, but GetLogTitle still adds GetTimestamp to each title.
			UseTimestamps = false;
			TextWriter = new AWSLambdaLogTextWriter(context);
		}

		/// <summary>
		/// Gets the log title.
		/// </summary>
		/// <param name="debugarea">The debugging area.</param>
		/// <param name="text">The text.</param>
		/// <returns></returns>
		public override string GetLogTitle(DebugAreas? debugarea, string text) {
			// Joins the debug area and the timestamp into one title, then joins title and text
			// with ": ". A null area or timestamp is passed to ToText as null.
			var strTitle = new string?[] { debugarea?.ToString(), GetTimestamp() }.ToText();
			var output = new string?[] { strTitle, text }.ToText(": ");
			return output;
		}

		/// <summary>
		/// Gets the text writer.
		/// </summary>
		/// <returns></returns>
		public override TextWriter GetTextWriter() => TextWriter;

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="title">The title.</param>
		/// <param name="choices">The choices.</param>
		/// <param name="dialogtype">The dialogtype.</param>
		/// <param name="sanitize">if set to <c>true</c> [sanitize].</param>
		/// <param name="fixedwidth">if set to <c>true</c> [fixed width].</param>
		/// <param name="timeOut">The time out.</param>
		/// <param name="exc">The exception.</param>
		/// <param name="message_extra">The message extra.</param>
		/// <param name="uccontrol">The uccontrol.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <param name="autoclose">The autoclose.</param>
		/// <returns></returns>
		public override OutResult ShowDialog(string text, string title, OutChoices choices, DialogType dialogtype, bool sanitize = true, bool fixedwidth = false, bool istextbox = false, TimeSpan timeOut = default, System.Exception exc = null, string[] message_extra = null, object uccontrol = null, OutResult? defaultValue = null, int autoclose = 0) {

			// The dialog's severity sets the level of the log entry.
			LogLevel loglevel = ToLogLevel(dialogtype);
			string fulltext = new string?[] { title ?? dialogtype.ToString(), text }.ToText(": ");
			// No prompt is ever shown here. The dialog only becomes one log entry, headed by the
			// title, or by the dialog type when the title is null.
			TextWriter.WriteLine(fulltext, loglevel);
			var selection = OutBase.ToOutResults(choices);
			var ar = ConsoleOut.AutoResult;
			// A static ConsoleOut.AutoResult answers any dialog that offers more than one choice.
			// Without it the dialog always returns OK.
			if (selection.Item1.Length > 1 && ar != null) {
				Log.WriteLine(GetAutoResultMessage(ar, null));
				return ar.Value;
			}
			return OutResult.OK;
		}
	
		/// <summary>Error, Warning and Information map to the same Lambda levels; others are Information.</summary>
		private static LogLevel ToLogLevel(DialogType dialogtype) => dialogtype switch
		{
			DialogType.Error => LogLevel.Error,
			DialogType.Warning => LogLevel.Warning,
			_ => LogLevel.Information,
		};
	}

}
