/*
 * Builds the RequestGroupQRDetails query for one group id and models its response. The response
 * lists the grouped QR URLs and their count, with optional creator VAT, expiry and status.
 */
using System;
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration
{
    public class RequestGroupQRDetailsRequest
    {
        public string GroupId { get; set; }

        public string GetEndpointPath()
        {
            return "RequestGroupQRDetails";
        }

        /// <summary>
        /// Uri.EscapeDataString percent-encodes the id, so "a b" gives "groupId=a%20b". A null id
        /// becomes empty and gives "groupId=", with no exception.
        /// </summary>
        public string GetQueryString()
        {
            return $"groupId={Uri.EscapeDataString(GroupId ?? "")}";
        }
    }

    [APIClassAttributes("aade_ddn_requestgroupqrdetails", "RequestGroupQRDetailsResponse", APISchemaKind.ResponseModel, true, SerializationOptions.OutputXML | SerializationOptions.OutputJSON)]
    public class RequestGroupQRDetailsAadeResponse
    {
        /// <summary>
        /// An array despite the singular name. It is OnlyIfPresent, so it may be null while
        /// QrUrlsCount is still set.
        /// </summary>
        [ModelPropertyAPI("qrUrl", DataProvision.OnlyIfPresent, 10)]
        public string[] QrUrl { get; set; }

        [ModelPropertyAPI("qrUrlsCount", DataProvision.Generated, 20)]
        public int QrUrlsCount { get; set; }

        [ModelPropertyAPI("creatorVat", DataProvision.OnlyIfPresent, 30)]
        public string CreatorVat { get; set; }

        [ModelPropertyAPI("expiresAt", DataProvision.OnlyIfPresent, 40)]
        public string ExpiresAt { get; set; }

        [ModelPropertyAPI("statusCode", DataProvision.OnlyIfPresent, 50)]
        public string StatusCode { get; set; }
    }
}
