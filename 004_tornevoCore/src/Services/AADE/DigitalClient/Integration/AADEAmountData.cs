/*
 * Carries a monetary amount and its currency, mapped to the API names "value" and "currency"; both
 * constructors set the currency to EUR unless another is given.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.Services.AADE.DigitalClient.Integration
{
    public class AADEAmountData
    {
        public AADEAmountData()
        {
            Currency = "EUR";
        }

        public AADEAmountData(decimal value, string currency = "EUR")
        {
            Value = value;
            Currency = currency;
        }

        [ModelAttributesAPI("value")]
        public decimal Value { get; set; }

        [ModelAttributesAPI("currency")]
        public string Currency { get; set; }
    }

}
