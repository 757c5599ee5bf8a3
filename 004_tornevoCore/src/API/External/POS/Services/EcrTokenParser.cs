/*
 * Turns a slash-separated ECR token into an EcrToken plus a Dict of its raw parts, and trims text
 * before a message's first ECR or POS marker. Parse reads the first segment as a prefix plus a
 * one-character message type, then dispatches each later segment on its first character; known
 * tags fill typed fields and others are skipped. Every parsing failure, including the exceptions
 * thrown by ParseInt and ParseDateTime, is caught and returned as a FormatException inside the
 * Result rather than thrown.
 */
using tornevo.Core;
using tornevo.Core.API.Utils.Encoders;
using tornevo.Core.External.POS;
using tornevo.Core.Model.POS;
using Spectre.Console;
using System;
using System.Globalization;
using System.Linq;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;

namespace tornevo.Core.API.External.POS.Services
{
    /// <summary>
    /// Parses ECR tokens
    /// </summary>
    public static class EcrTokenParser
    {
        /// <summary>
        /// Parses the token into component parts
        /// </summary>
        /// <param name="tokenString">The message token</param>
        /// <returns>The parsed token</returns>
        public static Result<EcrToken> Parse(string tokenString)
        {
            var result = new Result<EcrToken>();
            try
            {
                Dict<string> parts = new Dict<string>();
                EcrToken token = new EcrToken();
                // Example: "ABC1/S42/F1050:EU:2" gives Prefix "ABC", MessageType "1", SessionId
                // "42", Amount "1050", Currency "EU" and DecimalDigits "2". A null token throws
                // here and ends as the format error.
                var lines = tokenString.Split('/');

                // First part is prefix + message type
                {
                    // The prefix is stored under the empty key and the type under "_" plus the
                    // type with an empty value, apart from the one-letter tag keys. An empty token
                    // fails here because Substring gets length -1.
                    string prefix = lines[0].Substring(0, lines[0].Length - 1);
                    token.Prefix = prefix;
                    parts.Add(string.Empty, prefix);

                    string messageType = lines[0].Substring(lines[0].Length - 1, 1);
                    token.MessageType = messageType;
                    parts.Add("_" + messageType, string.Empty);
                }

                // Remaining parts
                foreach (var part in lines.Skip(1))
                {
                    // An empty segment, as from "//", gives '\0' from FirstOrDefault and matches
                    // no tag, so it is skipped like any unknown letter.
                    string tag = part.FirstOrDefault().ToString();
                    if (tag == "S")
                    {
                        var partValue = part;
                        // The value is everything after the one-character tag; a bare "S" gives an
                        // empty SessionId.
                        var value = partValue.Substring(1, partValue.Length - 1);

                        parts.Add(tag, value);
                        token.SessionId = value;
                    }
                    else if (tag == "F")
                    {
                        var partValue = part;
                        var value = partValue.Substring(1, partValue.Length - 1);

                        parts.Add(tag, value);

                        // Fewer than three colon-separated pieces throws IndexOutOfRangeException,
                        // reported as the format error; extra pieces are ignored and all three
                        // values stay strings.
                        string[] amount_details = value.Split(':');
                        token.Amount = amount_details[0];
                        token.Currency = amount_details[1];
                        token.DecimalDigits = amount_details[2];
                    }
                    else if (tag == "D")
                    {
                        var partValue = part;
                        var value = partValue.Substring(1, partValue.Length - 1);

                        parts.Add(tag, value);
                        // The date must be exactly yyyyMMddHHmmss; parts keeps the raw text, the
                        // token the parsed DateTime.
                        token.TransactionDateTime = ParseDateTime("token.TransactionDateTime", partValue.Substring(1, partValue.Length - 1));
                    }
                    else if (tag == "R")
                    {
                        var partValue = part;
                        var value = partValue.Substring(1, partValue.Length - 1);

                        parts.Add(tag, value);
                        token.FiscalSerialNumber = value;
                    }
                    else if (tag == "H")
                    {
                        var partValue = part;
                        var value = partValue.Substring(1, partValue.Length - 1);

                        parts.Add(tag, value);

						// ParseInt rejects non-integers first, then the value is narrowed to short
						// by the cast.
						token.OperatorNumber = (short)ParseInt("token.OperatorNumber", value);
                    }
                    else if (tag == "T")
                    {
                        var partValue = part;
                        var value = partValue.Substring(1, partValue.Length - 1);

                        parts.Add(tag, value);
                        token.DocumentNumber = value;
                    }
                    else if (tag == "Q")
                    {
                        var partValue = part;
                        var value = partValue.Substring(1, partValue.Length - 1);

                        parts.Add(tag, value);
                        // Stored as given; Parse does not verify it.
                        token.Mac = value;
                    }
                    else if (tag == "M")
                    {
                        var partValue = part;
                        var value = partValue.Substring(1, partValue.Length - 1);

                        parts.Add(tag, value);
                        token.CustomData = value;
                    }
                }

                // Parts and Object are set only after every segment is parsed, so a failed parse
                // leaves Object unset.
                token.Parts = parts;
                result.Object = token;
            }
            catch (Exception e)
            {
                // The original exception becomes the inner exception, keeping the field label from
                // ParseInt or ParseDateTime.
                result.AddException(new FormatException("Invalid ECR token format", e));
            }

            return result;
        }

        private static int ParseInt(string label, string value)
        {
            // Any text int.TryParse rejects, including values beyond int range, throws with the
            // label so the wrapped error names the field.
            if (int.TryParse(value, out int result))
                return result;

            throw new Exception($"Invalid integer value for `{label}: {value}`.");
        }

        private static DateTime ParseDateTime(string label, string dateTimeStr)
        {
            // A null provider means the current culture; the fixed numeric pattern has to match
            // the whole string.
            if (DateTime.TryParseExact(dateTimeStr, "yyyyMMddHHmmss", null,
                DateTimeStyles.None, out var result))
                return result;

            throw new Exception($"Invalid datetime value for `{label}: {dateTimeStr}`.");
        }

        /// <summary>
        /// Keeps the text from the earlier of "ECR" or "POS" onward, e.g. "xxPOS..ECR.." becomes
        /// "POS..ECR.."; with neither marker the message is returned unchanged, and the Result
        /// never carries an error.
        /// </summary>
        public static Result<string> FixMessage(string message)
        {
            Result<string> result = new Result<string>();

            var ecrPatternPosition = message.IndexOf("ECR");
            var posPatternPosition = message.IndexOf("POS");
            if (ecrPatternPosition > -1 && posPatternPosition > -1)
            {
                if (ecrPatternPosition < posPatternPosition)
                    message = message.Substring(ecrPatternPosition);
                else
                    message = message.Substring(posPatternPosition);
            }
            else if (ecrPatternPosition > -1)
                message = message.Substring(ecrPatternPosition);
            else if (posPatternPosition > -1)
                message = message.Substring(posPatternPosition);

            result.Object = message;
            return result;
        }
    }
}
