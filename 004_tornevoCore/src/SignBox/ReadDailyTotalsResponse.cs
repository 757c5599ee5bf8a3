/*
 * Reads the daily totals reply: token 0 becomes TotalAmount and token 1 becomes TotalTax, both
 * kept as unparsed strings.
 */
namespace tornevo.Core.SignBox
{
    public class ReadDailyTotalsResponse : DeviceCommandResponse
    {
        public string TotalAmount { get; private set; }
        public string TotalTax { get; private set; }

        public ReadDailyTotalsResponse() : base()
        {
        }

        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            this.TotalAmount = this.GetValueAt(tokens, 0);
            this.TotalTax = this.GetValueAt(tokens, 1);
            return tokens;
        }
    }
}
