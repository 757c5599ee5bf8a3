/*
 * Default text decorations: Image builds an HTML img tag, Color returns content unchanged for
 * subclasses to restyle, and GetColor maps a file move outcome to a color.
 */
using System.Drawing;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Utils
{
    public class TextDecorationBase
    {
        public virtual string Image(string src, string alt = null, string title = null, string style = null)
        {
            if (string.IsNullOrEmpty(src))
                return string.Empty;

            // Null optional arguments become null entries, and an empty src gives an empty string
            // instead of a tag.
            var parameters = new[]
            {
                "src=\"" + src + "\"",
                alt is not null ? "alt=\"" + alt + "\"" : null,
                title is not null ? "title=\"" + title + "\"" : null,
                style is not null ? "style=\"" + style + "\"" : null
            };

            return "<img " + parameters.ToText(" ") + " />";
        }

        public virtual string Color(string content, Color color) => content;

        public virtual Color GetColor(FileMoveResult moveResult)
        {
            // Skipped is red, Copied green, DbCopied orange, and any other outcome white.
            return moveResult switch
            {
                FileMoveResult.Skipped => System.Drawing.Color.Red,
                FileMoveResult.Copied => System.Drawing.Color.Green,
                FileMoveResult.DbCopied => System.Drawing.Color.Orange,
                _ => System.Drawing.Color.White,
            };
        }
    }
}
