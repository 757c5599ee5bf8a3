/*
 * Named left and right delimiter string pairs, passed to Enclose (as with In.Parenthesis in
 * ToStringExt) to wrap text; None pairs two empty strings.
 */
namespace tornevo.Core.API.Utils
{
    public static class In
    {
        public static (string Left, string Right) None = ("","");
        public static (string Left, string Right) CurlyB = ("{", "}");
        public static (string Left, string Right) DoubleQ = ("\"", "\"");
        public static (string Left, string Right) Parenthesis = ("(", ")");
        public static (string Left, string Right) SingleQ = ("'", "'");
        public static (string Left, string Right) SquareB = ("[", "]");
    }
}
