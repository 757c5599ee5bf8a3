/*
 * Composes XPath expression strings from the XNode and XAttr enums, whose XPath names come from
 * their XPathAttribute. Both enums are read once into static lookup tables. The helpers are string
 * extensions meant to be chained, each X-prefixed step appending to the expression built so far.
 * WindowOfId shows a full chain: a root path to the window node, then a predicate on its
 * runtime-id attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using YamlDotNet.Core.Tokens;

namespace tornevo.Core.API.Utils
/*
 *  https://www.w3.org/TR/xpath-31/#id-comparison-clauses
 */
{
    public static class XPathFormat
    {
        /// <summary>
        /// These tables are built once when the class is first used. Name looks members up here,
        /// and every enum value is a key.
        /// </summary>
        static Dictionary<XNode, XPathAttribute> AllXNodeValues = EnumUtils.GetAllValues<XNode>().ToDictionary(x => x, x => x.GetXPathAttribute());
        static Dictionary<XAttr, XPathAttribute> AllXAttrValues = EnumUtils.GetAllValues<XAttr>().ToDictionary(x => x, x => x.GetXPathAttribute());
        static XPathAttribute GetXPathAttribute<KEnum>(this KEnum enumVal) where KEnum: Enum => enumVal.GetEnumAttr<XPathAttribute, KEnum>(false);


        /// <summary>
        /// With no match, FirstOrDefault yields a default pair, so the result is the XNode value 0.
        /// </summary>
        public static XNode GetXNodeByControlType(string controltype) => AllXNodeValues.FirstOrDefault(x => x.Value.Controltype == controltype).Key;
        public static string Name(this XNode node) => AllXNodeValues[node].Name;
        public static string Name(this XAttr attr) => AllXAttrValues[attr].Name;
        public static string XThen(this string previous, string a1) => previous + a1;
        public static string AnyWhere => "//";
        public static string FromRoot => "/";
        public static string XAll(this string previous) => XThen(previous, XNode.Any.Name());
        static string Path(params string[] args) => XJoin("/", args, false);
        public static string XPath(this string previous, params XNode[] args) => previous.XThen(Path(args.Select(x => x.Name()).ToArray()));
        public static string Path(params XNode[] args) => Path(args.Select(x => x.Name()).ToArray());
        public static string XOrPath(this XNode a1, XNode a2) => Paths(a1, a2);
        public static string Paths(this string previous, params XNode[] args) => XThen(previous, Paths(args));
        /// <summary>
        /// Each node becomes a local-name() test, and the tests are or-joined inside a predicate.
        /// For nodes named a and b this gives [(local-name() = 'a') or (local-name() = 'b')].
        /// </summary>
        public static string Paths(params XNode[] args) => Paths(args.Select(x => NodeOfType(x)).ToArray());
        public static string NodeOfType(XNode x) =>XEquals("local-name()", x.Name());
        public static string Paths(params string[] args) => Containing(Or(args));
        public static string Containing(string a1) => a1.Enclose(("[", "]"));
        public static string XContaining(this string previous, string a1) => previous.XThen(Containing(a1));
        public static string XContaining(this XNode previous, string a1) => XContaining(previous.Name(), a1);
        /// <summary>
        /// Each piece is put in parentheses unless inparenthesis is false, then the pieces are
        /// joined with the glue padded by spaces. Or("x", "y") gives (x) or (y), while the '=' join
        /// gives x = y.
        /// </summary>
        static string XJoin(string glue, IEnumerable<string> args, bool inparenthesis = true) => args.Select(x => inparenthesis ? x.Enclose(("(", ")")) : x).ToText(" " + glue + " ");
        public static string Or(params string[] args) => XOr(args);
        public static string Or(IEnumerable<string> args) => args.XOr();
        public static string XOr(this IEnumerable<string> args) => XJoin("or", args);
        public static string XOr(this string previous, string a1) => new string[] { previous, a1 }.XOr();
        public static string And(params string[] args) => XAnd(args);
        public static string XAnd(this IEnumerable<string> args) => XJoin("and", args);
        public static string XThenAnd(this string a1, string a2) => XJoin("and", new[] { a1, a2 });
        public static string XAsAttr(this string a1) => "@" + a1;
        public static string XAsAttr(this XAttr a1) => "@" + a1.Name();
        public static string XEquals(this string a1, string a2, bool enclose_secondvalue = true) => XJoin("=", new[] { a1, enclose_secondvalue ? a2.Enclose(In.SingleQ) : a2 }, false);
        public static string XEquals(this XAttr a1, string a2, bool enclose_secondvalue = true) => XEquals(a1.XAsAttr(), a2, true);
        public static string XNotEmpty(this XAttr a1) => And(a1.XAsAttr() ?? "", "string-length(" + a1.XAsAttr() + ")>0");
        /// <summary>
        /// Yields "/" followed by the window node's name and a predicate that matches the
        /// runtime-id attribute to the quoted id.
        /// </summary>
        public static string WindowOfId(string id) => FromRoot.XPath(XNode.Window).XContaining(XAttr.RuntimeId.XEquals(id));
    }
}
