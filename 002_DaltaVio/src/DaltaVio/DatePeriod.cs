/*
 * Holds a reporting period as an integer code. Shared codes name the fixed choices, PeriodNames
 * maps codes to display names, and ToSQL turns a DateTime into a quoted literal for SQL text.
 */
using System;

namespace DaltaVio
{
    public class DatePeriod
    {
        public static int DATE_ALL = -2;
        public static int DATE_CUSTOM = -1;
        public static int DATE_TODAY = 0;
        public static int DATE_THIS_MONTH = 1;
        public static int DATE_THIS_YEAR = 2;

        public int Period;

        public DatePeriod(int period)
        {
            Period = period;
        }

        /// <summary>
        /// DATE_CUSTOM is the only code without a display name here.
        /// </summary>
        public static UniqueValuesDictionary<int, string>
            PeriodNames =
                new UniqueValuesDictionary<int, string>
                (){
                    { DATE_ALL, Resource1.All},
                    { DATE_TODAY, DaltaVio.Properties.Resources.Today},
                    { DATE_THIS_MONTH, Resource1.This_Month},
                    { DATE_THIS_YEAR, Resource1.This_Year }
                };

        /// <summary>
        /// The result includes the single quotes, with the day before the month and a 24-hour
        /// clock.
        /// </summary>
        public static string ToSQL(DateTime dt)
        {
            return "'" + dt.ToString("dd-MM-yyyy HH:mm:ss") + "'";
        }
    }
}
