/*
 * Declares an empty internal marker attribute that carries no data.
 */
using System;

namespace tornevo.Core.ORM.Model
{
    internal class IsSelfpricingAttribute : Attribute
    {
    }
}
