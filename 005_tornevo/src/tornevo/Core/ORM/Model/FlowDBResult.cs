/*
 * A FlowResult over BackupInstance that also carries a Filename.
 */
using tornevo.Core.ORM;

namespace tornevo.Core.ORM.Model
{
    public class FlowDBResult : FlowResult<BackupInstance>
    {
        public string Filename { get; set; }


    }
}
