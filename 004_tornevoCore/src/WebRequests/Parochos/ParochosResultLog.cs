/*
 * Declares a Parochos result log type that has no members.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.WebRequests.Parochos {
    public class ParochosResultLog {
    }
}
