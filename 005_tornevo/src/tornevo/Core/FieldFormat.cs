/*
 * Collects shared formatting settings for numbers, percentages and dates. FieldFormatString holds
 * the raw format strings. Field turns them into .NET NumberFormatInfo and DateTimeFormatInfo
 * objects, and into DevExpress FormatInfo objects that pair each string with a format type. The
 * DevExpress objects read the strings when Field is first initialized, so reassigning a
 * FieldFormatString value after that leaves them unchanged.
 */
using System;
using System.Globalization;
using DevExpress.Utils;

/// <summary>
/// 常見數字格式
/// </summary>
namespace tornevo.Core
{
    public static class FieldFormatString
    {
        /// <summary>
        /// Standard currency format with two decimals; the currency symbol and separators come from
        /// the culture or format provider the caller supplies.
        /// </summary>
        public static string fimoney = "c2";
        public const string fimoney3 = "c3";
        public static string fimoney5 = "c5";
        /// <summary>
        /// In a custom pattern, % multiplies the value by 100, so 0.1234 shows as 12.34% and 0.5 as
        /// 50%, with at most two decimals.
        /// </summary>
        public static string percentage1 = "#0.##%";
        /// <summary>
        /// Composite strings for string.Format rather than bare patterns: they append a literal %
        /// without scaling, so 12.3456 gives 12.346% here and 12.35% with percentage100.
        /// </summary>
        public static string percentage2 = "{0:f3}%";
        public static string percentage100 = "{0:f2}%";
        /// <summary>
        /// Day comes before month and HH is a 24-hour clock; when formatting, / becomes the
        /// culture's date separator and : its time separator.
        /// </summary>
        public static string datetime = "dd/MM/yyyy HH:mm:ss";
        public static string datetime_noseconds = "dd/MM/yyyy HH:mm";
        public static string datetime_noyear_noseconds = "dd/MM HH:mm";
        public static string dateonly = "dd/MM/yyyy";
        public static string timeonly = "HH:mm";
        /// <summary>
        /// The standard d format only accepts integral types, and d0 sets no minimum width, so 42
        /// prints as 42; f3 below always gives three decimals, so 2.5 prints as 2.500.
        /// </summary>
        public static string integer = "d0";
        public static string decimalthree = "f3";
        /// <summary>
        /// Grouped patterns with at least one integer digit; in the invariant culture 1234 gives
        /// 1,234 here, 1,234.0 with decimalone_five and 1,234.00 € with decimaltwo_five, where the
        /// euro sign is literal text.
        /// </summary>
        public static string decimalzero_two = "#########,##0.##";
        public static string decimalone_five = "#########,##0.0####";
        public static string decimaltwo_five = "#########,##0.00### €";
    }

    /// <summary>
    /// Each object here is a single instance shared by every caller, so changing one changes it for
    /// all.
    /// </summary>
    public static class Field
    {
        /// <summary>
        /// The invariant culture's NumberFormatInfo is read-only, so DefaultNumber clones it to get
        /// a writable copy the static constructor can change.
        /// </summary>
        private static NumberFormatInfo invariantNFI = CultureInfo.InvariantCulture.NumberFormat;
        public static NumberFormatInfo DefaultNumber = (NumberFormatInfo)invariantNFI.Clone();

        /// <summary>
        /// Runs after the field initializers, so DefaultNumber already exists; N formats with no
        /// precision then use two digits, e.g. 3.14159 gives 3.14.
        /// </summary>
        static Field()
        {
            DefaultNumber.NumberDecimalDigits = 2;
        }

        /// <summary>
        /// 格式化設定
        /// </summary>
        /// <returns></returns>
        public static NumberFormatInfo GetNumberFormatInfo_fimoney()
        {
            // Each getter returns a new writable instance with invariant-style defaults.
            // CurrencyDecimalDigits only applies to a bare C format, e.g. 1.5 gives ¤1.50, since
            // strings like c2 carry their own precision.
            var info = new NumberFormatInfo() { CurrencyDecimalDigits = 2 };
            return info;
        }

        public static NumberFormatInfo GetNumberFormatInfo_fimoney3()
        {
            var info = new NumberFormatInfo() { CurrencyDecimalDigits = 3 };
            return info;
        }

        public static NumberFormatInfo GetNumberFormatInfo_fimoney5()
        {
            var info = new NumberFormatInfo() { CurrencyDecimalDigits = 5 };
            return info;
        }

        /// <summary>
        /// Percent digits feed the standard P format, not the custom strings above: 0.1234 with P
        /// gives 12.34 % here and 12.340 % from percentage2.
        /// </summary>
        public static NumberFormatInfo GetNumberFormatInfo_percentage1()
        {
            var info = new NumberFormatInfo() { PercentDecimalDigits = 2 };
            return info;
        }

        public static NumberFormatInfo GetNumberFormatInfo_percentage2()
        {
            var info = new NumberFormatInfo() { PercentDecimalDigits = 3 };
            return info;
        }

        public static NumberFormatInfo GetNumberFormatInfo_percentage100()
        {
            var info = new NumberFormatInfo() { PercentDecimalDigits = 2 };
            return info;
        }

        /// <summary>
        /// FullDateTimePattern backs the standard F format; the following getters set the long (D,
        /// T) or short (d, t) patterns instead.
        /// </summary>
        public static DateTimeFormatInfo GetDateTimeFormatInfo_datetime()
        {
            var info = new DateTimeFormatInfo() { FullDateTimePattern = "dd/MM/yyyy HH:mm:ss" };
            return info;
        }

        public static DateTimeFormatInfo GetDateTimeFormatInfo_datetime_noseconds()
        {
            var info = new DateTimeFormatInfo() { LongDatePattern = "dd/MM/yyyy", LongTimePattern = "HH:mm" };
            return info;
        }

        public static DateTimeFormatInfo GetDateTimeFormatInfo_datetime_noyear_noseconds()
        {
            var info = new DateTimeFormatInfo() { ShortDatePattern = "dd/MM", ShortTimePattern = "HH:mm" };
            return info;
        }

        public static DateTimeFormatInfo GetDateTimeFormatInfo_dateonly()
        {
            var info = new DateTimeFormatInfo() { ShortDatePattern = "dd/MM/yyyy" };
            return info;
        }

        public static DateTimeFormatInfo GetDateTimeFormatInfo_timeonly()
        {
            var info = new DateTimeFormatInfo() { ShortTimePattern = "HH:mm" };
            return info;
        }

        public static DevExpress.Utils.FormatInfo fimoney = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.Numeric, FormatString = FieldFormatString.fimoney };
        public static DevExpress.Utils.FormatInfo fimoney3 = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.Numeric, FormatString = FieldFormatString.fimoney3 };

        public static DevExpress.Utils.FormatInfo fimoney5 = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.Numeric, FormatString = FieldFormatString.fimoney5 };
        /// <summary>
        /// Entries typed Custom include percentage2 and percentage100, whose strings are composite
        /// with a {0:...} placeholder, while percentage1 is a plain custom pattern.
        /// </summary>
        public static DevExpress.Utils.FormatInfo percentage1 = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.Custom, FormatString = FieldFormatString.percentage1 };
        public static DevExpress.Utils.FormatInfo percentage2 = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.Custom, FormatString = FieldFormatString.percentage2 };
        public static DevExpress.Utils.FormatInfo percentage100 = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.Custom, FormatString = FieldFormatString.percentage100 };
        public static DevExpress.Utils.FormatInfo datetime = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.DateTime, FormatString = FieldFormatString.datetime };
        public static DevExpress.Utils.FormatInfo datetime_noseconds = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.DateTime, FormatString = FieldFormatString.datetime_noseconds };
        public static DevExpress.Utils.FormatInfo datetime_noyear_noseconds = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.DateTime, FormatString = FieldFormatString.datetime_noyear_noseconds };
        public static DevExpress.Utils.FormatInfo dateonly = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.DateTime, FormatString = FieldFormatString.dateonly };
        public static DevExpress.Utils.FormatInfo timeonly = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.DateTime, FormatString = FieldFormatString.timeonly };
        public static DevExpress.Utils.FormatInfo integer = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.Numeric, FormatString = FieldFormatString.integer };
        public static DevExpress.Utils.FormatInfo decimalthree = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.Custom, FormatString = FieldFormatString.decimalthree };
        public static DevExpress.Utils.FormatInfo decimalzero_two = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.Numeric, FormatString = FieldFormatString.decimalzero_two };
        public static DevExpress.Utils.FormatInfo decimalone_five = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.Numeric, FormatString = FieldFormatString.decimalone_five };
        /// <summary>
        /// decimaltwo_five adds the literal euro suffix to every value it formats.
        /// </summary>
        public static DevExpress.Utils.FormatInfo decimaltwo_five = new DevExpress.Utils.FormatInfo() { FormatType = FormatType.Numeric, FormatString = FieldFormatString.decimaltwo_five };

    }
}
