/*
 * Extension methods that look up the provider attribute info for a single provider value or for
 * each value in a sequence.
 */
namespace tornevo.Core.ORM.Model;

using tornevo.Core;
using System.Collections.Generic;

public static class MyDATAProvidersExtensions
{
    public static myDATA.ProviderAttribute ToProvider(this MyDATAProviders provider)
    {
        return myDATA.ProviderAttribute.GetInfo(provider);
    }

    public static IEnumerable<myDATA.ProviderAttribute> ToProviders(this IEnumerable<MyDATAProviders> providers)
    {
        // Lazy: GetInfo runs for each provider only when the sequence is enumerated.
        return providers.Select(x => myDATA.ProviderAttribute.GetInfo(x));
    }
}
