/*
 * Reads `ERPInvoice` records from a JSON file through the inherited list loader, with this mapper
 * as the source.
 */
using tornevo.Core.ORM.Model;
using System.Collections.Generic;
using tornevo.Core.API;

namespace tornevo.Core.ORM
{
    public class ERPJsonMapper : JsonMapper
    {
        public Result<IEnumerable<ERPInvoice>> GetInvoices(string jsonfilename)
        {
            var res = ORMListObject<ERPInvoice, JsonMapper>(jsonfilename, this);
            return res;
        }
    }
}
