/*
 * Holds one decimal value together with the start and end dates of the period it covers, set
 * directly or through the three-argument constructor.
 */
namespace DaltaVio.DX.Modules.Dashboard
{
    using System;

    public class RangeDataPoints
    {
        public decimal Value { get; set; }
        public DateTime StartOfPeriod { get; set; }
        public DateTime EndOfPeriod { get; set; }

        public RangeDataPoints() { }
        public RangeDataPoints(decimal value, DateTime startOfPeriod, DateTime endOfPeriod)
        {
            this.Value = value;
            this.StartOfPeriod = startOfPeriod;
            this.EndOfPeriod = endOfPeriod;
        }
    }
}
