/*
 * Holds the models for the GenerateGroupQRCode call: a plain request listing the QR URLs to group,
 * and a response model with the group URL, the count, and optional expiry and status. The request
 * has no API attributes and does not implement IXmlApiRequest.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration
{
    public class GenerateGroupQRCodeRequest
    {
        /// <summary>
        /// The URLs of the notes to combine under one group code.
        /// </summary>
        public string[] QrUrls { get; set; }

        public string GetEndpointPath()
        {
            return "GenerateGroupQRCode";
        }
    }

    [APIClassAttributes("aade_ddn_generategroup", "GenerateGroupQRCodeResponse", APISchemaKind.ResponseModel, true, SerializationOptions.OutputXML | SerializationOptions.OutputJSON)]
    public class GenerateGroupQRCodeAadeResponse
    {
        [ModelPropertyAPI("groupQrUrl", DataProvision.Generated, 10)]
        public string GroupQrUrl { get; set; }

        [ModelPropertyAPI("qrUrlsCount", DataProvision.Generated, 20)]
        public int QrUrlsCount { get; set; }

        /// <summary>
        /// ExpiresAt and StatusCode are plain strings, so they are not parsed into dates or enums.
        /// </summary>
        [ModelPropertyAPI("expiresAt", DataProvision.OnlyIfPresent, 30)]
        public string ExpiresAt { get; set; }

        [ModelPropertyAPI("statusCode", DataProvision.OnlyIfPresent, 40)]
        public string StatusCode { get; set; }
    }
}
