/*
 * A list of terminals that doubles as a POS response with an optional Message.
 */
using Newtonsoft.Json;
using tornevo.Core.API;
using tornevo.Core.API.POS;
using tornevo.Core.Model.External.POS;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.Model.POS
{
    public class PosDeviceListResponse<T> : List<T>, IPosResponse where T : IPOSTerminal
    {
        public string? Message { get; set; }

        /// <summary>
        /// The 'as' cast turns every element that is not a POSTerminal into null, so the count is
        /// kept but entries may be null.
        /// </summary>
        internal IEnumerable<IPOSTerminal> ToPosTerminals()
        {
            List<POSTerminal> r = this.Select(x=>x as POSTerminal).ToList();
            return r;
        }
    }
}
