/*
 * Pairs an internet check outcome with an action's result: untyped in the first class, a typed
 * Result in the generic one.
 */
using tornevo.Core.API;

namespace tornevo.Core
{
    public class InternetActionResult
    {
        public InternetResultEnum InternetResult { get; set; }
        public object ActionResult { get; set; }
    }

    public class InternetActionResult<T>
    {
        public InternetResultEnum InternetResult { get; set; }
        public Result<T> Result { get; set; }
    }

}
