/*
 * FlowResult plus the path of the backup file that an operation produced or targeted.
 */
namespace DaltaVio.DBMaintenance
{
    using DaltaVio;

    public class Result : FlowResult
    {
        public string Filename { get; set; }
    }
}
