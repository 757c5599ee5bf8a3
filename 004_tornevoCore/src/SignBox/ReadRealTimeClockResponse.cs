/*
 * Reads the device clock reply: token 0 is the date and token 1 the time, both kept as text.
 */
using System;
using System.Globalization;

namespace tornevo.Core.SignBox
{
    public class ReadRealTimeClockResponse : DeviceCommandResponse
    {
        public string Date { get; private set; }
        public string Time { get; private set; }
        /// <summary>
        /// Computed on every access from Date and Time joined by a space, in a six-digit
        /// day-month-year form and a 24-hour hour-minute-second form. It is meaningful only after
        /// ExtractValues; any other text makes ParseExact throw FormatException.
        /// </summary>
        public DateTime DateTime { get => DateTime.ParseExact(this.Date + " " + this.Time, "ddMMyy HHmmss", CultureInfo.InvariantCulture); }

        public ReadRealTimeClockResponse()
            : base()
        {

        }

        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            this.Date = this.GetValueAt(tokens, 0);
            this.Time = this.GetValueAt(tokens, 1);
            return tokens;
        }
    }
}
