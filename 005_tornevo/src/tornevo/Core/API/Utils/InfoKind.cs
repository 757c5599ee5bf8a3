/*
 * All is zero and carries no bit; Culture is 1.
 */
namespace tornevo.Core.API.Utils
{
    using System;

    [Flags]
    public enum InfoKind
    {
        All = 0,
        Culture = 1
    }
}
