/*
 * Parses the VAT rates reply, taking tokens 0, 1 and 2 into VatRate1 to VatRate3 as unparsed
 * strings. Only the first three rates are read; any later tokens remain only in the returned
 * array.
 */
namespace tornevo.Core.SignBox
{
    public class ReadVatRatesResponse : DeviceCommandResponse
    {
        public string VatRate1 { get; private set; }
        public string VatRate2 { get; private set; }
        public string VatRate3 { get; private set; }

        public ReadVatRatesResponse() : base()
        {
        }

        public override string[] ExtractValues()
        {
            var tokens = base.ExtractValues();
            this.VatRate1 = this.GetValueAt(tokens, 0);
            this.VatRate2 = this.GetValueAt(tokens, 1);
            this.VatRate3 = this.GetValueAt(tokens, 2);
            return tokens;
        }
    }
}
