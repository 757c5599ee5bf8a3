/*
 * Chooses Row or Column; Row is value 0 and so the default.
 */
namespace tornevo.Core.API.Reports;

public enum PopulateMode
{
    Row,
    Column
}
