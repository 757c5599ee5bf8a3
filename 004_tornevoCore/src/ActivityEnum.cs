namespace tornevo.Core
{
    public enum ActivityEnum : int
    {
        None = 0,
        Sales = 1,
        Purchases = 2,
    }
}
