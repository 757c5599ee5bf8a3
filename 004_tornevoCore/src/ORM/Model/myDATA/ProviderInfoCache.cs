/*
 * Caches provider attribute lookups for two provider enums in static dictionaries, filling each
 * entry on its first request. The invoicing lookup converts its value by integer to the other
 * enum, reuses that lookup, and caches null when there is no match or the attribute is not the
 * other type.
 */
using tornevo.Core.API.External;
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;

namespace tornevo.Core.ORM.Model.myDATA
{
    public static class ProviderInfoCache
    {
        private static readonly Dictionary<MyDATAProviders, ProviderAttribute> _providerCache = new();
        private static readonly Dictionary<ProvidersInvoicingEnum, OtherProviderAttribute> _invoicingProviderCache = new();

        public static ProviderAttribute GetInfo(this MyDATAProviders provider)
        {
            if (!_providerCache.TryGetValue(provider, out var info))
            {
                info = provider.GetEnumAttr<ProviderAttribute, MyDATAProviders>(false);
                _providerCache[provider] = info;
            }
            return info;
        }

        internal static OtherProviderAttribute GetInfo(this ProvidersInvoicingEnum provider)
        {
            if (!_invoicingProviderCache.TryGetValue(provider, out var info))
            {
                var int_val = (int)provider;

                // The lookup only goes ahead when the same integer is a defined member; otherwise
                // info keeps its null default.
                if (Enum.IsDefined(typeof(MyDATAProviders), int_val))
                {
                    info = ((MyDATAProviders)int_val).GetInfo() as OtherProviderAttribute;
                }
                // Null results are stored too, so a later miss returns null from the cache instead
                // of repeating the lookup.
                _invoicingProviderCache[provider] = info;
            }
            return info;
        }

    }

}
