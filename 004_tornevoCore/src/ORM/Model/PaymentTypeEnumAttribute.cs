/*
 * Enum attributes for payment types that add an IsPOSPaymentType flag to EnumAttribute. The plain
 * form passes the English and Greek descriptions and false to the base constructor. The generic
 * form also links the value to another enum, or passes just the two descriptions as an array.
 */
using tornevo.Core.API.Utils;
using System;

#pragma warning disable CS1591
namespace tornevo.Core.ORM.Model
{
    public class PaymentTypeEnumAttribute : EnumAttribute
    {
        public bool IsPOSPaymentType { get; set; }
        public PaymentTypeEnumAttribute(string descriptionEN, string descriptionGR) : base(descriptionEN, descriptionGR, false) { }
    }

    public class PaymentTypeEnumAttribute<TEnumOther> : EnumAttribute<TEnumOther>
    where TEnumOther : struct, Enum
    {
        public bool IsPOSPaymentType { get; set; }
        public PaymentTypeEnumAttribute(TEnumOther otherEnumValue, string descriptionEN, string descriptionGR) : base(otherEnumValue, descriptionEN, descriptionGR, false) { }

        public PaymentTypeEnumAttribute(string descriptionEN, string descriptionGR) : base(new string[] { descriptionEN, descriptionGR }) { }
    }

}
#pragma warning restore
