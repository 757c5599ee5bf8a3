/*
 * Pagination of items of type T that also carries an optional Message, so a page can be returned
 * as a POS response.
 */
using tornevo.Core.API;
using tornevo.Core.API.POS;
using tornevo.Core.DataTypes.Entities;

namespace tornevo.Core.Model.POS
{
    public class PaginatedPosDeviceListResponse<T> : Pagination<T>, IPosResponse
    {
        public string? Message { get; set; }

        public PaginatedPosDeviceListResponse()
        {
        }
    }
}
