/*
 * Gives FlowResult over IFilesToUpload its own class name and adds no members.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Admin
{
    public class FlowNotifResult : FlowResult<IFilesToUpload>
    {
    }
}
