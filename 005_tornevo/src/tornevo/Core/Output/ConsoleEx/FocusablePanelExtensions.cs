/*
 * Installs a table key handler on a panel. When the TableAdv accepts a paging key, the handler
 * rebuilds the table, puts it back into the panel and returns true. UpdateContent then creates a
 * new FocusableTable that reuses this same handler.
 */
using Spectre.Console;
using Table = Spectre.Console.Table;

namespace tornevo.Core.Output.ConsoleEx;

public static class FocusablePanelExtensions
{
    public static void SetupTablePaging<T>(this FocusablePanel panel, TableAdv<T> tableAdv, string baseTitle = null)
    {
        panel.SetTableKeyHandler(key =>
        {
            if (tableAdv.HandlePagingInput(key) && tableAdv.GetTable() is Table updatedTable)
            {
                tableAdv.UpdateTable(updatedTable, null, baseTitle);
                panel.UpdateContent(updatedTable);
                return true;
            }
            return false;
        });
    }
}
