/*
 * Stateless static helpers for code strings, Greek text, streams, placeholder labels, comparing
 * currency amounts and converting a flat string dictionary to and from XML. The methods share no
 * state and need no call order; DictToXml and XmlToDict form a round trip, and MiscExtensions
 * forwards to ToUpper2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using System.Collections.Concurrent;
using System.Xml.Serialization;
using System.Threading;
using System.Xml.Linq;
using tornevo.Core.ORM.Model;
using System.Xml.Schema;
using tornevo.Core.ProviderService;

namespace tornevo.Core
{
    public class Misc
    {

        public static string CalculateNextIntCode(string value)
        {
            string next = "";
            string input = value.Trim();

            int pos = -1;
            for (int i = input.Length - 1; i >= 0; i--)
            {
                if (!Char.IsDigit(input[i]) && input[i] != '*')
                {
                    // Example: "INV-0099" stops at '-' (index 3), so pos is 4, the tail "0099"
                    // parses to 99 and the result is "INV-100"; leading zeros are not kept. The
                    // tail is parsed as is, so it must be a non-empty run of plain digits.
                    pos = i + 1;
                    break;
                }
            }
            // pos stays -1 when the trimmed text is only digits and asterisks: asterisks are
            // dropped and empty counts as 0, so "" gives "1" and "4*2" gives "43".
            if (pos == -1)
            {
                input = input.Replace("*", "");
                if (input == "")
                    input = "0";
                next = (int.Parse(input) + 1).ToString();
            }
            else
                next = input.Substring(0, pos) + (int.Parse(input.Substring(pos)) + 1).ToString();

            return next;
        }

        public static string ReplaceLastCodeWithAsterisk(string orig)
        {
            return orig;
        }

        public static string ToUpper2(string s)
        {
            return s.ToUpper()
            .Replace("Ά", "Α")
            .Replace("Ό", "Ο")
            .Replace("Ί", "Ι")
            .Replace("Ύ", "Υ")
            .Replace("Ώ", "Ω")
            .Replace("Ή", "Η")
            .Replace("Έ", "Ε");
        }

        public static string MemoryStreamToString(MemoryStream m, Encoding enc)
        {
            if (m != null)
            {
                // Rewinding makes the read cover the whole stream wherever the writer stopped;
                // disposing the StreamReader also closes m.
                m.Flush();
                m.Position = 0;
                using (var sr = new StreamReader(m, enc))
                {
                    return sr.ReadToEnd();
                }
            }
            return "";
        }

        internal static string PrepareInvoiceGen(string p, string glue = "")
        {
            // Every '#' is replaced, not just the first: a leading '#' brings in the localized
            // Common_Creation word before glue, otherwise each '#' becomes a space plus glue.
            if(p.StartsWith("#"))
            {
                p = p.Replace("#", String.Format("{0} {1}",
                    API.Resource1.Common_Creation, glue));
            }
            else
            {
                p = p.Replace("#", String.Format(" {0}", glue));
            }
            return p;
        }

        public static bool CompareCurrencyValues(decimal v1, decimal v2, int? numberofdecimaldigits = null)
        {
            if(numberofdecimaldigits == null)
            {
                numberofdecimaldigits = Thread.CurrentThread.CurrentUICulture.NumberFormat.CurrencyDecimalDigits;
            }

            // The tolerance is half a unit of the last decimal place: for 2 digits, 0.01 / 2 =
            // 0.005, so 1.004 against 1.000 compares equal but 1.005 does not, because the test is
            // strictly less than.
            var tolerance = Math.Round((decimal)Math.Pow(10, -numberofdecimaldigits.Value), numberofdecimaldigits.Value) / 2;

            if(Math.Abs(v1 - v2) < tolerance)
            {
                return true;
            }

            return false;
        }

        internal static XElement DictToXml(Dictionary<string, string> dict)
        {
            var el = new XElement("root",
                from kv in dict select new XElement(kv.Key, kv.Value));

            return el;
        }        
        
        internal static Dictionary<string, string> XmlToDict(XElement el)
        {
            // Child element names become keys, so two children with the same name make
            // ToDictionary throw.
            return el.Elements().ToDictionary(key => key.Name.ToString(), val => val.Value);
        }
    }

    public static class MiscExtensions
    {
        /// <summary>
        /// Misc.ToUpper2 as an extension, the form its callers use ("άλφα".ToUpper2() is "ΑΛΦΑ").
        /// </summary>
        public static string ToUpper2(this string s) => Misc.ToUpper2(s);
    }
}
