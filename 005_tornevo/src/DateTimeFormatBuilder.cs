/*
 * Builds a custom date/time format string piece by piece. Static From methods start a chain, each
 * instance method appends a part string from FormatHelper and returns the same builder, and
 * ToString or the implicit string conversion reads the result. Flags record which date parts and
 * whether an hour were added. They decide whether a separator goes before the next part, so the
 * order of calls determines the output.
 */
using tornevo.Core.API.Utils;

public class DateTimeFormatBuilder
{
    /// <summary>
    /// No method clears these flags, so once a part is added every later call treats it as present.
    /// </summary>
    private bool _hasYear = false;
    private bool _hasMonth = false;
    private bool _hasDay = false;
    private bool _hasTime = false;
    private readonly System.Text.StringBuilder _formatBuilder = new();

    public DateTimeFormatBuilder()
    {
    }

    public static DateTimeFormatBuilder FromYear(YearFormat format = YearFormat.yyyy)
    {
        return new DateTimeFormatBuilder().Year(format);
    }
    
    public static DateTimeFormatBuilder FromMonth(MonthFormat format = MonthFormat.MM)
    {
        return new DateTimeFormatBuilder().AndMonth(format);
    }
    
    public static DateTimeFormatBuilder FromDay(DayFormat format = DayFormat.dd)
    {
        return new DateTimeFormatBuilder().AndDay(format);
    }
    
    public static DateTimeFormatBuilder FromHour(HourFormat format = HourFormat.HH)
    {
        return new DateTimeFormatBuilder().Hour(format);
    }

    /// <summary>
    /// The separator defaults to null here, so without an explicit one the year is appended
    /// directly. It is also dropped when no month or day precedes it, so a chain starting with Year
    /// writes no leading separator.
    /// </summary>
    public DateTimeFormatBuilder Year(YearFormat format = YearFormat.yyyy, SeparatorType? separator = null)
    {
        if ((_hasMonth || _hasDay) && separator.HasValue)
        {
            _formatBuilder.Append(FormatHelper.GetSeparatorValue(separator.Value));
        }
        
        _hasYear = true;
        _formatBuilder.Append(FormatHelper.GetFormatString(format));
        return this;
    }

    /// <summary>
    /// Only a year added earlier causes this separator to be written.
    /// </summary>
    public DateTimeFormatBuilder AndMonth(MonthFormat format = MonthFormat.MM, SeparatorType? separator = SeparatorType.DateDash)
    {
        if (_hasYear && separator.HasValue)
        {
            _formatBuilder.Append(FormatHelper.GetSeparatorValue(separator.Value));
        }
        
        _hasMonth = true;
        _formatBuilder.Append(FormatHelper.GetFormatString(format));
        return this;
    }

    public DateTimeFormatBuilder AndDay(DayFormat format = DayFormat.dd, SeparatorType? separator = SeparatorType.DateDash)
    {
        if ((_hasYear || _hasMonth) && separator.HasValue)
        {
            _formatBuilder.Append(FormatHelper.GetSeparatorValue(separator.Value));
        }
        
        _hasDay = true;
        _formatBuilder.Append(FormatHelper.GetFormatString(format));
        return this;
    }

    /// <summary>
    /// The separator here is required, unlike in the part methods, and is written only if some date
    /// part exists, so chains started with FromHour skip it.
    /// </summary>
    public DateTimeFormatBuilder DateTimeSeparator(SeparatorType separator = SeparatorType.DateTimeSeparator)
    {
        if (_hasYear || _hasMonth || _hasDay)
        {
            _formatBuilder.Append(FormatHelper.GetSeparatorValue(separator));
        }
        return this;
    }

    /// <summary>
    /// Sets the time flag that AndMinute and AndSecond need before writing their separators.
    /// Without an earlier Hour those parts are appended with no separator.
    /// </summary>
    public DateTimeFormatBuilder Hour(HourFormat format = HourFormat.HH)
    {
        _hasTime = true;
        _formatBuilder.Append(FormatHelper.GetFormatString(format));
        return this;
    }

    public DateTimeFormatBuilder AndMinute(MinuteFormat format = MinuteFormat.mm, SeparatorType? separator = SeparatorType.TimeColon)
    {
        if (_hasTime && separator.HasValue)
        {
            _formatBuilder.Append(FormatHelper.GetSeparatorValue(separator.Value));
        }
        
        _formatBuilder.Append(FormatHelper.GetFormatString(format));
        return this;
    }

    public DateTimeFormatBuilder AndSecond(SecondFormat format = SecondFormat.ss, SeparatorType? separator = SeparatorType.TimeColon)
    {
        if (_hasTime && separator.HasValue)
        {
            _formatBuilder.Append(FormatHelper.GetSeparatorValue(separator.Value));
        }
        
        _formatBuilder.Append(FormatHelper.GetFormatString(format));
        return this;
    }

    /// <summary>
    /// No flag is checked, so the separator is written whenever one is given, even when it is the
    /// first thing in the builder.
    /// </summary>
    public DateTimeFormatBuilder AndAmPm(AmPmFormat format = AmPmFormat.tt, SeparatorType? separator = SeparatorType.DateTimeSeparator)
    {
        if (separator.HasValue)
        {
            _formatBuilder.Append(FormatHelper.GetSeparatorValue(separator.Value));
        }
        
        _formatBuilder.Append(FormatHelper.GetFormatString(format));
        return this;
    }

    /// <summary>
    /// Appends the text as given and sets no flag, so it never causes a later part to receive a
    /// separator.
    /// </summary>
    public DateTimeFormatBuilder Custom(string formatElement)
    {
        _formatBuilder.Append(formatElement);
        return this;
    }

    public override string ToString()
    {
        return _formatBuilder.ToString();
    }

    /// <summary>
    /// Lets a builder be passed wherever a string is expected, yielding the text accumulated so
    /// far.
    /// </summary>
    public static implicit operator string(DateTimeFormatBuilder builder)
    {
        return builder.ToString();
    }

    /// <summary>
    /// Each preset is a computed property, so every read builds a new builder.
    /// </summary>
    public static class Presets
    {
        public static string IsoDate => FromYear(YearFormat.yyyy)
            .AndMonth(MonthFormat.MM, SeparatorType.DateDash)
            .AndDay(DayFormat.dd, SeparatorType.DateDash)
            .ToString();
            
        public static string IsoDateTime => FromYear(YearFormat.yyyy)
            .AndMonth(MonthFormat.MM, SeparatorType.DateDash)
            .AndDay(DayFormat.dd, SeparatorType.DateDash)
            .DateTimeSeparator(SeparatorType.IsoDateTimeSeparator)
            .Hour(HourFormat.HH)
            .AndMinute(MinuteFormat.mm, SeparatorType.TimeColon)
            .AndSecond(SecondFormat.ss, SeparatorType.TimeColon)
            .ToString();
            
        /// <summary>
        /// FromMonth sets the month flag, so AndDay writes a slash and then the day. Year, seeing
        /// month and day, writes a second slash before the year: month, slash, day, slash, year.
        /// </summary>
        public static string USDate => FromMonth(MonthFormat.MM)
            .AndDay(DayFormat.dd, SeparatorType.DateSlash)
            .Year(YearFormat.yyyy, SeparatorType.DateSlash)
            .ToString();
            
        public static string EuropeanDate => FromDay(DayFormat.dd)
            .AndMonth(MonthFormat.MM, SeparatorType.DateSlash)
            .Year(YearFormat.yyyy, SeparatorType.DateSlash)
            .ToString();
            
        public static string StandardDateTime => FromYear(YearFormat.yyyy)
            .AndMonth(MonthFormat.MM, SeparatorType.DateDash)
            .AndDay(DayFormat.dd, SeparatorType.DateDash)
            .DateTimeSeparator(SeparatorType.DateTimeSeparator)
            .Hour(HourFormat.HH)
            .AndMinute(MinuteFormat.mm, SeparatorType.TimeColon)
            .AndSecond(SecondFormat.ss, SeparatorType.TimeColon)
            .ToString();
    }
}
