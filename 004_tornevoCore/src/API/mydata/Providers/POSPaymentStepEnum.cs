/*
 * POS payment flow: one step, or the first or second of two.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.mydata.Providers;
public enum POSPaymentStepEnum
{
    SingleStep,
    TwoStep_First,
    TwoStep_Second
}
