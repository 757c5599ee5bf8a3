/*
 * Turns arbitrary values into display text, with ToDefaultString as the dispatcher. It tests the
 * value's type in a fixed order and hands off to a formatter for dates, durations, decimals,
 * floats, booleans, DBNull, int arrays, database parameters, JSON, collections or described
 * objects. Collection elements go through a ToDefaultString extension and are joined with a comma
 * and space. The enum helpers combine three parts through a format string: an optional
 * CommonAttribute description, the integer value in parentheses and the member name.
 */
using DevExpress.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using tornevo.Core.API.Utils.Serialization;
using Formatting = Newtonsoft.Json.Formatting;

namespace tornevo.Core.API.Utils
{
    public static class ToStringExt
    {
        /// <summary>
        /// Returns null for anything that is not a DbParameter, which ToDefaultString treats as no
        /// match. A non-null binary value is masked. Other values are quoted after EscQuotes, and a
        /// null Value prints an unquoted null.
        /// </summary>
        public static string DbParameter(object x)
        {
            DbParameter dbParam = x as DbParameter;
            if (dbParam != null)
            {
                string val = null;
                if (dbParam.DbType == System.Data.DbType.Binary && dbParam.Value!=null)
                    return dbParam.ParameterName+ " := "+"<binary data>";
                else
                { 
                    val = dbParam.Value != null ? "'" + TextUtils.EscQuotes(dbParam.Value.ToDefaultString()) + "'" : "null";
                    return dbParam.ParameterName + " := " + val;
                }

            }
            return null;

        }

        /// <summary>
        /// Matches only values that are IEnumerable&lt;DbParameter&gt;, including lists of a
        /// subclass through covariance. Each parameter is formatted and joined with ", ".
        /// </summary>
        internal static string DbParameters(object x)
        {
            var dbParam = x as IEnumerable<DbParameter>;
            if (dbParam != null)
            {
                return dbParam.Select(b => b.ToDefaultString()).ToText(", ");
            }
            return null;

        }

        /// <summary>
        /// A zero time of day gives the date alone. A non-zero time on DateTime.MinValue's date
        /// gives the time only, e.g. 09:30 on that date gives 09:30:00. A supplied format overrides
        /// all three cases.
        /// </summary>
        public static string FormatDateTime(DateTime value, string format = null)
        {
            if (value.TimeOfDay.TotalSeconds > 0)
            {
                if (value.Date == DateTime.MinValue.Date)
                    return format == null ? value.ToString("HH:mm:ss") : value.ToString(format);
                else
                    return format == null ? value.ToString("yyyy-MM-dd HH:mm:ss") : value.ToString(format);
            }
            else
                return format == null ? value.ToString("yyyy-MM-dd") : value.ToString(format);
        }

        /// <summary>
        /// Without FormatInfo, two decimals are always shown with the current culture's separator,
        /// e.g. 3.456 gives 3.46.
        /// </summary>
        public static string FormatDecimal(decimal value, FormatInfo formatDecimal = null)
        {
            var format = formatDecimal != null ? formatDecimal.FormatString : "0.00";
            return value.ToString(format);
        }

        public static string FormatFloat(float value, FormatInfo formatDecimal = null)
        {
            var format = formatDecimal != null ? formatDecimal.FormatString : "0.00";
            return value.ToString(format);
        }
        /// <summary>
        /// Booleans print as 1 and 0, not True and False.
        /// </summary>
        public static string FormatBoolean(bool value) => value ? "1" : "0";

        public static string FormatCollection(IEnumerable<object> collection)
        {
            return collection.Select(x => x.ToDefaultString()).ToText(", ");
        }

        public static string FormatAsJson(object value, JsonSettings jsettings = null)
        {
            // By default, reference loops are skipped and repeated objects are written once, with
            // $id/$ref markers; output is indented.
            jsettings ??= new JsonSettings(new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                PreserveReferencesHandling = PreserveReferencesHandling.Objects,
                Formatting = Formatting.Indented
            });
            return JsonConvert.SerializeObject(value, jsettings?.Get());
        }

        public static string ToDefaultString(object x,bool tojson=false, FormatInfo formatDecimal = null, JsonSettings jsettings=null)
        {
            // Null input yields null, not an empty string.
            if (x == null) return null;

            if (x is DateTime value)
                return FormatDateTime(value);//yyyy-MM-dd HH:mm:ss
            else if (x is TimeSpan timeSpan)
                return TextUtils.DurationText(timeSpan, null, null, null, false, null, false, DisabledAppearance.Hide);
            else if (x is decimal val0)
                return FormatDecimal(val0, formatDecimal);
            else if (x is float val1)
                return FormatFloat(val1, formatDecimal);
            else if (x is bool val2)
                return FormatBoolean(val2);
            else if (x is System.DBNull)
                return "NULL";
            else if (x is int[] ints)
                return $"[{ints.ToText(", ")}]";
            else if (DbParameters(x) is string str1)
                return str1;
            else if (DbParameter(x) is string str2)
                return str2;
            else if (tojson) 
                return FormatAsJson(x, jsettings);
            else if ((x as System.Collections.IEnumerable) is IEnumerable collection and not string)
                return FormatCollection(collection.Cast<object>());
            else if (x is IDescription de and IDescription)
                return de.Description;
            else
                return x.ToString();
        }

        /// <summary>
        /// Typed entry with its own defaults: the integer part is off and the format is {1}:{0}{2}.
        /// The slots are the same as in ToDefaultEnumDescObject.
        /// </summary>
        public static string ToDefaultEnumDesc<T>(this T enumValue, bool commonDesc = true,
            bool intValue = false, bool enumTextValue = false, string format = "{1}:{0}{2}") where T : Enum
        {
            return ToDefaultEnumDescObject(enumValue, commonDesc, intValue, enumTextValue, format);
        }

        /// <summary>
        /// Slots {0}, {1} and {2} receive the description, the integer in parentheses and the
        /// member name; parts not requested stay null. The (int) unboxing works only for int-backed
        /// enums and throws InvalidCastException otherwise.
        /// </summary>
        public static string ToDefaultEnumDescObject(this object enumValueObject, bool commonDesc = true,
            bool intValue = true, bool enumTextValue = false, string format = "{0} {1} {2}")
        {
            string descrip = null;
            string ival = null;
            string enumval = null;

            CommonAttribute attb;

            // Only the first CommonAttribute is used. Its IgnoreEnumIntValue style turns the
            // integer part off even when the caller asked for it.
            if (commonDesc && (attb = EnumUtils.GetAllEnumAttr<CommonAttribute>(enumValueObject.GetType(), enumValueObject).FirstOrDefault()) != null)
            {
                descrip = attb.GetOneDescription();
                if (attb.DescriptionStyle.HasFlag(DataTypes.DescriptionStyles.IgnoreEnumIntValue))
                    intValue = false;
            }
            if (intValue)
                ival = $"{(int)enumValueObject}".Enclose(In.Parenthesis);
            if (enumTextValue)
                enumval = enumValueObject.ToString();


            // A null SafeFormat result becomes an empty string; otherwise the result is trimmed of
            // surrounding spaces.
            return (TextUtils.SafeFormat(format, new string[] { descrip, ival, enumval }).Object ?? "").Trim();


        }
    }
}
