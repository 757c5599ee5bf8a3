/*
 * Holds a VAT rate value together with two integer fields.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.ORM.Model
{
    public class FPARow
    {
        public decimal Value { get; set; }
        public int NetAmount { get; set; }
        public int MyProperty { get; set; }
    }
}
