/*
 * Extension methods that wrap a string in SimplifiedHTML colour markup. The colour is named after
 * the skin's warning, question, critical or information fore colour.
 */
using DevExpress.LookAndFeel;
using tornevo.Core.API.Utils.SimplifiedHTML;

namespace DaltaVio.DX.Controls
{
	public static class DXColor
	{
		public static string Warning(this string content) => SimplifiedHTML.Color(content, DXSkinColors.ForeColors.Warning.Name);

		public static string Question(this string content) => SimplifiedHTML.Color(content, DXSkinColors.ForeColors.Question.Name);

		public static string Critical(this string content) => SimplifiedHTML.Color(content, DXSkinColors.ForeColors.Critical.Name);

		public static string Information(this string content) => SimplifiedHTML.Color(content, DXSkinColors.ForeColors.Information.Name);
	}
}
