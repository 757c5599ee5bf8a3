namespace tornevo.Core.API
{
    using tornevo.Core.ORM;
    using tornevo.Core.ORM.Model;
    using tornevo.Core.ORM.Model.Attributes;
    using Newtonsoft.Json;
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;

    public class CustomersCore
    {
        /// <summary>
        /// Checks a 9-digit Greek tax number; returns null when valid, otherwise an item naming the
        /// number.
        /// </summary>
        public static ResultItem ValidateGreekAFM(string number, bool allowallzero = false)
        {
            // Null becomes empty, which then fails the length check.
            number = (number ?? "").Trim();
            var ret = new ResultItem() { Message = string.Format(Resource1.Customer_NotAValidAFM, number) };

            Regex regex = new Regex(@"[0-9]");
            Match match = regex.Match(number);

            // The regex needs only one digit; the all-digit test follows below.
            if (number.Length != 9 || !match.Success)
            {
                return ret;
            }

            // Rejects 000000000 unless allowallzero is set.
            if (!allowallzero && int.TryParse(number, out int numberValue) && numberValue == 0)
                return ret;

            if (!number.All(char.IsDigit))
                return ret;

            try
            {
                // Digits one to eight are weighted 256 down to 2; the sum mod 11, then mod 10,
                // must equal the ninth digit. A remainder of 10 thus expects 0.
                int a = 256 * int.Parse(number[0].ToString());
                int b = 128 * int.Parse(number[1].ToString());
                int c = 64 * int.Parse(number[2].ToString());
                int d = 32 * int.Parse(number[3].ToString());
                int e = 16 * int.Parse(number[4].ToString());
                int f = 8 * int.Parse(number[5].ToString());
                int g = 4 * int.Parse(number[6].ToString());
                int h = 2 * int.Parse(number[7].ToString());

                if (((a + b + c + d + e + f + g + h) % 11) % 10 != int.Parse(number[8].ToString()))
                    return ret;

                return null;
            }
            catch
            {
                return ret;
            }
        }

        /// <summary>
        /// Runs the string check on the named field and tags any error with the property and its
        /// field name. checkTaxAuthority checks the number by the tax authority's own rule (nine
        /// digits and the check digit) alone: nine zeros, which that rule accepts, stand for a
        /// person the tax authority gave no AFM (as ValidateEdit fills in for a private individual).
        /// </summary>
        public static ResultItem ValidateGreekAFM<T>(Provider<T> provider, string propertyname, bool allowallzero = false, bool checkTaxAuthority = false) where T : ORMObject, new()
        {
            var fieldInfo = provider.GetField(propertyname);
            dynamic obj = fieldInfo.Value;
            allowallzero |= checkTaxAuthority;

            if (ValidateGreekAFM(obj, allowallzero) != null)
            {
                return new ResultItem() { Tag = propertyname, Message = ValidateGreekAFM(obj, allowallzero).Message, Field = fieldInfo.FieldAttributes.Field };
            }
            return null;

        }
    }
}
