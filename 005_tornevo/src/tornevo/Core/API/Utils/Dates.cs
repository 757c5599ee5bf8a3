/*
 * Splits a time span into consecutive annual, half-year or quarter periods, each given as a
 * (start, end) pair. Each end comes from Utils.Time.LastSecOfDate applied to the period's last
 * day. A period is included only if its end is not after enddate, which defaults to
 * Configuration.Now, so an unfinished period is left out. Each next period starts on the day after
 * the previous end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.API.Utils
{
    public class Dates
    {
        /// <summary>
        /// The first period starts at startdate as given, not on 1 January. A start on 15 March of
        /// year Y, with enddate mid-year in Y+2, gives 15 March Y to the end of 31 December Y, and
        /// then the whole of Y+1.
        /// </summary>
        public static (DateTime, DateTime)[] GetAllAnnualDates(DateTime startdate, DateTime? enddate = null)
        {
            enddate = enddate ?? Configuration.Now;
            List<(DateTime, DateTime)> tuples = new List<(DateTime, DateTime)>();

            var date1 = startdate;
            var date2 = GetAnnualEndDate(startdate);

            while (date2 <= enddate)
            {
                tuples.Add((date1, date2));

                date1 = date2.Date.AddDays(1);
                date2 = GetAnnualEndDate(date1);
            }
            return tuples.ToArray();
        }



        /// <summary>
        /// Halves end on 30 June or 31 December; like the annual split, the first half starts at
        /// startdate itself.
        /// </summary>
        public static (DateTime, DateTime)[] GetAllSemiannualDates(DateTime startdate, DateTime? enddate = null)
        {
            enddate = enddate ?? Configuration.Now;
            List<(DateTime, DateTime)> tuples = new List<(DateTime, DateTime)>();
            var date1 = startdate;
            var date2 = GetSemiannualEndDate(startdate);

            while (date2 <= enddate)
            {
                tuples.Add((date1, date2));

                date1 = date2.Date.AddDays(1);
                date2 = GetSemiannualEndDate(date1);
            }
            return tuples.ToArray();
        }
        /// <summary>
        /// Unlike the other two splits, the first period is aligned back to its quarter's start. A
        /// startdate on 15 May gives 1 April to the end of 30 June as the first pair.
        /// </summary>
        public static (DateTime, DateTime)[] GetAllQuarterDates(DateTime startdate, DateTime? enddate = null)
        {
            enddate = enddate ?? Configuration.Now;
            List<(DateTime, DateTime)> tuples = new List<(DateTime, DateTime)>();
            var date1 = GetQuarterStartDate(startdate);
            var date2 = GetQuarterEndDate(startdate);

            while (date2 <= enddate)
            {
                tuples.Add((date1, date2));

                date1 = date2.Date.AddDays(1);
                date2 = GetQuarterEndDate(date1);
            }
            return tuples.ToArray();
        }

        private static DateTime GetAnnualEndDate(DateTime date)
        {
            var year = date.Year;

            var d2 = new DateTime(year, 12, 31);
            return Utils.Time.LastSecOfDate(d2);

        }


        private static DateTime GetSemiannualEndDate(DateTime date)
        {
            var year = date.Year;
            var month = date.Month;
            // Months 1 to 6 end in June, and months 7 to 12 end in December.
            var semimonth = month <= 6 ? 6 : 12;

            var d2 = new DateTime(year, semimonth, DateTime.DaysInMonth(year, semimonth));
            return Utils.Time.LastSecOfDate(d2);
        }

        private static DateTime GetQuarterStartDate(DateTime date)
        {
            // Month 5 gives (5 - 1) / 3 + 1 = 2, so the quarter starts in month 4 and ends in
            // month 6.
            int currentquarter = (date.Month - 1) / 3 + 1;
            var year = date.Year;
            var d1 = new DateTime(year, (currentquarter - 1) * 3 + 1, 1);
            return d1;
        }

        private static DateTime GetQuarterEndDate(DateTime date)
        {
            int currentquarter = (date.Month - 1) / 3 + 1;
            var year = date.Year;


            // The quarter's last month is (q - 1) * 3 + 3, and DaysInMonth supplies its last day.
            var d2 = new DateTime(year, (currentquarter - 1) * 3 + 3, DateTime.DaysInMonth(year, (currentquarter - 1) * 3 + 3));
            return Utils.Time.LastSecOfDate(d2);
        }
    }


}
