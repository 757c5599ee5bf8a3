/*
 * Declares an empty public class named Shared, with no members.
 */
using tornevo.Core.API.Utils;
using static tornevo.Core.API.Utils.TextUtils;

namespace tornevo.Core.API
{
    public class Shared
    {
        
    }
}
