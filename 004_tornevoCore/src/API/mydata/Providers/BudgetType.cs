/*
 * Budget kinds numbered from 1, so default(BudgetType), 0, matches no member.
 */
namespace tornevo.Core.API.mydata.Providers;
public enum BudgetType
{
    RegularBudget = 1,
    EPDE,
    OtherBudget
}
