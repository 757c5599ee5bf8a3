/*
 * Where a country lies relative to Greece and the EU: Greece is 0, another EU country is 1,
 * outside the EU is 2.
 */
namespace tornevo.Core.ORM.Model;

public enum CountryRegionKind
{
    Greece = 0,
    InEuropeanUnionExceptGreece = 1,
    NotInEuropeanUnion = 2
}
