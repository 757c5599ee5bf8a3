/*
 * Turns raw Schematron output lines into structured validation messages. The SchematronResult
 * constructor fills the shared static namespace map once. SetResults then splits each line into
 * criticality, element path and message text. A "[BR...]" tag is pulled out of the message as the
 * rule name. The namespace map must be filled before ConvertNamespaces runs, so a SchematronResult
 * has to be constructed first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model.myDATA.UBL
{
    public class ValidationMessage
    {
        public static Dictionary<string, string> Namespaces { get; set; }

        public string Criticality { get; set; }

        public string ElementPath { get; set; }

        public string ElementPathConverted => ConvertNamespaces(); 

        public string RuleName { get; set; }

        public string RuleDescription { get; set; }

        public override string ToString() => 
            TextUtils.ToTSV([ElementPathConverted + ":", RuleName ?? "", RuleDescription], false);

        public string Schematron { get; set; }

        /// <summary>
        /// Splits the path on "/Q", replaces each "{uri}" with its prefix plus ":" (or with nothing
        /// when the prefix is empty), and rejoins the pieces with "/". For example, a segment
        /// "{u}ID" with u mapped to "cbc" becomes "cbc:ID".
        /// </summary>
        internal string ConvertNamespaces()
        {
            if (ElementPath == null)
                return ElementPath;

            var spl = ElementPath.Split("/Q");

            for (int i = 0; i < spl.Length; i++)
            {
                foreach (var kv in Namespaces)
                    spl[i] = spl[i].Replace("{" + kv.Key + "}", !string.IsNullOrEmpty(kv.Value) ? kv.Value + ":" : "");
            }

            return TextUtils.ToText(spl, "/"); 
        }
    }
     
    public class SchematronResult
    {
        public SchematronResult(string inputFile, string schematron, DateTime dt)
        { 
            // Filled only on the first construction and shared by all messages; ToDictionary
            // throws if the union holds one key with two different values.
            ValidationMessage.Namespaces ??= Enumerable.Union(Assign.namespaces, Assign.elementnamespaces).ToDictionary(x => x.Key, x => x.Value); 

            DateTime = dt;
            InputFile = inputFile;
            Schematron = schematron;
        }

        public string InputFile { get; set; }

        public DateTime DateTime { get; set; }

        public List<ValidationMessage> Messages { get; set; }

        public bool IsValid { get; set; }

        /// <summary>
        /// True whenever any message was parsed, regardless of IsValid.
        /// </summary>
        public bool HasErrors => Messages?.Any() == true;

        public string Schematron { get; internal set; }

        public string Error { get; set; }

        public void SetResults(bool isValid, List<string> messages)
        {
            // Each message stores only the file name part of the Schematron path.
            var schematron_name = new System.IO.FileInfo(Schematron).Name;

            IsValid = isValid;

            // Messages accumulate, so repeated calls append rather than replace.
            Messages ??= new List<ValidationMessage>();
              
            Messages.AddRange(messages.Select(x => ParseMessage(x, schematron_name)).ToList());
        }

        ValidationMessage ParseMessage(string text, string schematron)
        {
            ValidationMessage vmessage = new ValidationMessage();
            // Splits on whitespace; a line with fewer than two tokens throws
            // IndexOutOfRangeException.
            var spl = text.Split(); 
            vmessage.Criticality = spl[0];
            vmessage.ElementPath = spl[1];
            vmessage.Schematron = schematron;
            vmessage.ConvertNamespaces();
            var message = TextUtils.ToText(spl.Skip(2), " ");

            //Enter into RuleName and RuleDescription
            var match = Regex.Match(message, @"(\[BR.*?\])");

            if (match != null && match.Success)
            {
                vmessage.RuleName = match.Groups[1].Value;
                vmessage.RuleDescription = message.Replace(vmessage.RuleName, "").Trim('-');
            }
            else
                vmessage.RuleDescription = message;

            return vmessage;
        }
    }
}
