/*
 * Restore step result that carries a BackupInstance and an optional file name.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.DBTasks;

public class FlowDBResult : FlowResult<BackupInstance>
{
    public string? Filename { get; set; }
}
