namespace DevExpress.MailClient.Win
{
    /// <summary>
    /// View options of the invoice tree (navigation pane): whether a voucher-type node shows the
    /// number of its draft invoices (red) and of all its invoices. Both are on, as the tree
    /// shipped; they last for the session.
    /// </summary>
    public static class DataHelper
    {
        public static bool ShowDraftInvoicesCount { get; set; } = true;
        public static bool ShowAllInvoicesCount { get; set; } = true;
    }
}
