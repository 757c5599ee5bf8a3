/*
 * Each value is a distinct power of two, so members combine bitwise.
 */
using System;

namespace tornevo.Core.ORM.Model
{
    [Flags]
    public enum APIProviderEnum
    {
        Optional = 4,
        Yes = 8,
        No = 1,
        ReadOnly = 2,
        PKey = 16,
        FKey = 32
    }
}
