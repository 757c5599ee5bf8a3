/*
 * Country enums: an extra code, and region grouping relative to Greece and the EU.
 */
using System.Web.UI.WebControls;

namespace tornevo.Core.ORM.Model
{
    public enum CountryTypeExtra
    {
        XI
    }

    public enum CountryRegionKind
    {
        Greece = 0,
        InEuropeanUnionExceptGreece = 1,
        NotInEuropeanUnion = 2
    }
}
