/*
 * Activity codes: None, Sales and Purchases are fixed at 0 to 2. The rest take implicit values 3
 * through 15, in declaration order.
 */
namespace tornevo.Core
{
    public enum ActivityEnum : int
    {
        None = 0,
        Sales = 1,
        Purchases = 2,
        Activity_Empty,
        All,
        B2B,
        Create,
        NON_EXISTING,
        NoActivity,
        Normal,
        Read,
        SellOnly,
        ShowAllInChoise,
        Update,
        VIEW,
        provider,
    }
}
