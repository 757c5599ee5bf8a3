/*
 * Looks up service endpoints in an EndpointInfo array by service kind, stage and optional flavour,
 * logging the search and its outcome at debug level.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Logging;
using System;
using System.Linq;
using Tlk.API.Licensing;

namespace tornevo.Core.WebRequests.Provider
{
    public static class DeploymentInfo
    {
        public static EndpointInfo GetEndpoint(EndpointInfo[] endpoints, ServiceKindEnum service, StageEnum stage, string flavour)
        {
            // The log lists the flavours present with counts, e.g. three entries of one flavour
            // appear as 3 x and that flavour in backticks.
            tornevo.Core.API.__.LogWeb((endpoints != null ? endpoints.Select(x => x.Flavour).GroupBy(x => x).Select(x => $"{x.Count()} x `{x.Key}`").ToText("/") : null) + " with " +
                $"{service} {stage} {flavour}", "Looking for endpoint", DebugLevel.Debug);

            // A null flavour matches any entry; otherwise the entry needs a non-null flavour equal
            // by EqNoCase, and the first match in array order wins, or null.
            var res = endpoints.FirstOrDefault(x => x.ServiceKind == service && x.Stage == stage && (flavour == null || (x.Flavour != null && x.Flavour.EqNoCase(flavour))));

            tornevo.Core.API.__.LogWeb(res?.Url ?? "None!", "Found endpoint: ", DebugLevel.Debug);

            return res;
        }

        /// <summary>
        /// Keeps only endpoints of the given service, ordered by descending stage, before taking
        /// one.
        /// </summary>
        public static EndpointInfo GetServiceByStageOrDefault(EndpointInfo[] all, ServiceKindEnum service, StageEnum? stage = null) =>
            all.Where(x => x.ServiceKind == service)
            .OrderByDescending(x => x.Stage)
            .FirstOrDefault(x => x.Stage == stage.Value || true);
    }
}
