using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// One bar of the date-range slider: the values of one period (a month with MonthYear, else a
    /// day) summed.
    /// </summary>
    public class RangePoint
    {
        public DateTime StartOfPeriod { get; set; }
        public DateTime EndOfPeriod { get; set; }
        public decimal Value { get; set; }
        public int Count { get; set; }
    }

    /// <summary>
    /// The data behind ucDateRange's RangeControl (the slider over the dashboard's dates): the
    /// time values grouped into periods, drawn in one colour. UpdateData returns the periods in
    /// date order; ucDateRange takes the first period's start and the last period's end as the
    /// slider's whole range.
    /// </summary>
    public class CustomRangeControlClient
    {
        public CustomRangeControlClient(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        /// <summary>Group by month (true) or by day (false).</summary>
        public bool MonthYear { get; set; }

        public List<RangePoint> Points { get; private set; } = new List<RangePoint>();

        public List<RangePoint> UpdateData(IEnumerable<ITimeValue> data)
        {
            Points = (data ?? Enumerable.Empty<ITimeValue>())
                .Where(v => v != null)
                .GroupBy(v => MonthYear ? new DateTime(v.TimeStamp.Year, v.TimeStamp.Month, 1) : v.TimeStamp.Date)
                .OrderBy(g => g.Key)
                .Select(g => new RangePoint
                {
                    StartOfPeriod = g.Key,
                    EndOfPeriod = (MonthYear ? g.Key.AddMonths(1) : g.Key.AddDays(1)).AddSeconds(-1),
                    Value = g.Sum(v => v.Value),
                    Count = g.Count(),
                })
                .ToList();
            return Points;
        }
    }
}
