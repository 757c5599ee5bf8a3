namespace DaltaVio.DX.Modules.Reports
{
    /// <summary>
    /// Tags of the main ribbon's items that the report modules bind their FormButtons to.
    /// </summary>
    public static class BarButtonItem_tag
    {
        public const string exportedcolumns = "exportedcolumns";
        public const string bbiEkMetaforas = "bbiEkMetaforas";
        public const string bbiCustomerBalancesEkMetaforas = "bbiCustomerBalancesEkMetaforas";
        public const string bbiZeroBalances = "bbiZeroBalances";
    }
}
