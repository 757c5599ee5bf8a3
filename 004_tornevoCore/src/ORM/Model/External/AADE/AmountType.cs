/*
 * Wraps a money amount that is always stored rounded to two decimal places, converts implicitly to
 * and from decimal, and prints with exactly two decimals.
 */
using System;

namespace tornevo.Core.ORM.Model.External.AADE
{
    [Serializable]
    public class AmountType
    {
        private decimal _value;

        public AmountType()
        {
        }

        public AmountType(decimal value)
        {
            Value = value;
        }

        public decimal Value
        {
            get { return _value; }
            // Math.Round defaults to banker's rounding, so 2.345 is stored as 2.34 and 2.355 as
            // 2.36.
            set { _value = Math.Round(value, 2); }
        }

        public static implicit operator decimal(AmountType amount)
        {
            // A null AmountType converts to 0.
            return amount?.Value ?? 0;
        }

        public static implicit operator AmountType(decimal value)
        {
            return new AmountType(value);
        }

        public override string ToString()
        {
            return Value.ToString("F2");
        }
    }
}
