/*
 * Translates between two payment enums, PaymentTypesEnum and PaymentMethodTypesEnum, using a
 * PaymentTypeEnumAttribute on each member whose MapTo names the counterpart member. Two static
 * arrays cache the (member, attribute) pairs for each enum. Each method fills the array it reads
 * on first use, so the methods can be called in any order. Lookups are linear FirstOrDefault
 * scans, and a miss yields the default tuple: a null attribute, or the enum's zero value.
 */
using tornevo.Core.API.Utils;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    public static class POSPaymentTypes
    {
        /// <summary>
        /// Pairs each PaymentMethodTypesEnum member with its attribute; stays null until the first
        /// lookup that reads it.
        /// </summary>
        static (PaymentMethodTypesEnum, PaymentTypeEnumAttribute<PaymentTypesEnum>)[] allPaymentMethodTypesAttrs;
        static (PaymentTypesEnum, PaymentTypeEnumAttribute<PaymentMethodTypesEnum>)[] allPaymentTypesAttrs;

        public static PaymentTypeEnumAttribute<PaymentMethodTypesEnum> GetPaymentTypeEnumAttr(PaymentTypesEnum paymentMethodType)
        {
            if (allPaymentTypesAttrs == null)
                allPaymentTypesAttrs = EnumUtils.GetAllEnumAttrs<PaymentTypesEnum, PaymentTypeEnumAttribute<PaymentMethodTypesEnum>>();
            var e = allPaymentTypesAttrs.FirstOrDefault(x => x.Item1 == paymentMethodType).Item2;
            return e;
        }

        public static PaymentTypeEnumAttribute<PaymentTypesEnum> GetPaymentMethodTypeEnumAttr(PaymentMethodTypesEnum paymentMethodType)
        {
            if (allPaymentMethodTypesAttrs == null)
                allPaymentMethodTypesAttrs = EnumUtils.GetAllEnumAttrs<PaymentMethodTypesEnum, PaymentTypeEnumAttribute<PaymentTypesEnum>>();
            var e = allPaymentMethodTypesAttrs.FirstOrDefault(x => x.Item1 == paymentMethodType).Item2;
            return e;
        }

        /// <summary>
        /// Reverse lookup: finds the method-type member whose attribute maps to the given payment
        /// type, and returns the zero value of PaymentMethodTypesEnum when none does.
        /// </summary>
        public static PaymentMethodTypesEnum ToPaymentMethodType(PaymentTypesEnum paymentType)
        {
            if (allPaymentMethodTypesAttrs == null)
                allPaymentMethodTypesAttrs = EnumUtils.GetAllEnumAttrs<PaymentMethodTypesEnum, PaymentTypeEnumAttribute<PaymentTypesEnum>>();
            var e = allPaymentMethodTypesAttrs.FirstOrDefault(x => x.Item2.MapTo == paymentType).Item1;
            return e;
        }

        public static PaymentTypesEnum ToPaymentType(PaymentMethodTypesEnum paymentMethodType)
        {
            if (allPaymentTypesAttrs == null)
                allPaymentTypesAttrs = EnumUtils.GetAllEnumAttrs<PaymentTypesEnum, PaymentTypeEnumAttribute<PaymentMethodTypesEnum>>();
            var e = allPaymentTypesAttrs.FirstOrDefault(x => x.Item2.MapTo == paymentMethodType).Item1;
            return e;
        }

        public static bool IsPOSPayment(PaymentMethodTypesEnum method, bool cardPaymentOnly = false)
        {
            if (cardPaymentOnly && method == PaymentMethodTypesEnum.PAYMENT_TYPE_CASH)
                return true;
            // With cardPaymentOnly false, the answer is the attribute's IsPOSPaymentType flag, so
            // method must carry the attribute; a missing one gives null here and the property
            // access throws.
            if (cardPaymentOnly == false && GetPaymentMethodTypeEnumAttr(method).IsPOSPaymentType) return true;

            return false;
        }

    }
}
