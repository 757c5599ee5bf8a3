/*
 * Two TextDecorationBase variants color text after converting the Color with Drawing.HexConverter.
 * One writes an HTML font tag and the other the simplified color tag.
 */
using System.Drawing;

namespace tornevo.Core.API.Utils.SimplifiedHTML
{
    public class HtmlTextDecoration : TextDecorationBase
    {

        public override string Color(string content, Color color) => PureHTML.Color(content,Drawing.HexConverter(color));
    }


    public class HtmlSimplifiedTextDecoration : TextDecorationBase
    {
        public override string Color(string content, Color color) => SimplifiedHTML.Color(content, Drawing.HexConverter(color));
    }
}
