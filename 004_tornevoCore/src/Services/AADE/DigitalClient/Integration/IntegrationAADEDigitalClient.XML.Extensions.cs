/*
 * Declares the send and update requests for digital client records, the response bodies returned
 * for them, and the shared response base and error type. Each request class extends its data model
 * and, through IXmlApiRequest, reports the namespace, prefix, schema location, element names and
 * endpoint path used to build and route it. Neither request class adds custom elements. Responses
 * derive from AADEResponseBase, which supplies the index, status code and error list, and
 * ResponseDoc<T> wraps a response inside a Result.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.WebRequests.MyData;
using System;
using System.Xml.Linq;

namespace tornevo.Core.Services.AADE.DigitalClient.Integration
{
    public class AADESendClientRequest : DigitalClientCreate, IXmlApiRequest
    {
        public string GetXmlNamespace() => "http://www.aade.gr/myDATA/dcrnew/v1.0";
        public string GetNamespacePrefix() => "dcrnew";
        public string GetSchemaLocation() => "http://www.aade.gr/myDATA/dcrnew/v1.0 SendClient-v1.0.xsd";
        public string GetRootElementName() => "NewDigitalClientDoc";
        public string GetDataElementName() => "newDigitalClient";
        public XElement[] CreateCustomElements(XNamespace ns) => Array.Empty<XElement>();
        public string GetEndpointPath() => "DCL/SendClient";
    }

    public class AADEUpdateClientRequest : DigitalClientUpdate, IXmlApiRequest
    {
        /// <summary>
        /// The private setter means code outside the class can only read this, and the shown
        /// constructor leaves it null.
        /// </summary>
        public AADEEntryCompletionData EntryCompletionData { get; private set; }

        public AADEUpdateClientRequest() { }

        /// <summary>
        /// The update envelope uses its own namespace and prefix, separate from the send request's,
        /// and these must stay consistent with the schema location below.
        /// </summary>
        public string GetXmlNamespace() => "https://www.aade.gr/myDATA/dcrudt/v1.0";
        public string GetNamespacePrefix() => "dcrudt";
        public string GetSchemaLocation() => "https://www.aade.gr/myDATA/dcrudt/v1.0 updateClient-v1.0.xsd";
        public string GetRootElementName() => "UpdateClientDoc";
        public string GetDataElementName() => "updateClient";
        public XElement[] CreateCustomElements(XNamespace ns) => Array.Empty<XElement>();
        public string GetEndpointPath() => "DCL/UpdateClient";
    }

    public class AADEUpdateClientResponse : AADEResponseBase
    {
        /// <summary>
        /// Non-nullable, so an instance in which it is never set holds 0.
        /// </summary>
        [ModelPropertyAPI("updatedClientDclID", DataProvision.OrganizationMandatoryValue, order: 0)]
        public long UpdatedClientDclID { get; set; }

        /// <summary>
        /// Has no wire name and is marked Hidden, unlike the identifier above; the same pattern
        /// appears on CreationDateTime in the send response.
        /// </summary>
        [ModelPropertyAPI(null, DataProvision.Hidden, order: 0)]
        public DateTime? UpdateDateTime { get; set; }
    }

    public class AADEUseCaseData
    {
        /// <summary>
        /// All three arguments are optional, so new AADEUseCaseData() yields an instance with every
        /// slot null. Nothing here limits how many of the three slots are set.
        /// </summary>
        public AADEUseCaseData(AADERentalData rental = null, AADEParkingCarWashData parkingCarWash = null, AADEGarageData garage = null)
        {
            Rental = rental;
            ParkingCarWash = parkingCarWash;
            Garage = garage;
        }

        [ModelPropertyAPI("rental", DataProvision.Display, order: 0)]
        public AADERentalData Rental { get; set; }

        [ModelPropertyAPI("parkingcarwash", DataProvision.Display, order: 0)]
        public AADEParkingCarWashData ParkingCarWash { get; set; }

        [ModelPropertyAPI("garage", DataProvision.Display, order: 0)]
        public AADEGarageData Garage { get; set; }
    }

    /// <summary>
    /// The constraint admits any IAADEClientResponse, which includes every class that derives from
    /// AADEResponseBase.
    /// </summary>
    public class ResponseDoc<T> : Result where T : IAADEClientResponse
    {
        [ModelPropertyAPI("response", DataProvision.OrganizationMandatoryValue, order: 0)]
        public T Response { get; set; }
    }

    public class AADESendClientResponse : AADEResponseBase
    {
        [ModelPropertyAPI("newClientDclID", DataProvision.OrganizationMandatoryValue, order: 0)]
        public long IdDcl { get; set; }

        [ModelPropertyAPI(null, DataProvision.Hidden, order: 0)]
        public DateTime? CreationDateTime { get; set; }
    }

    public class AADEResponseBase : IAADEClientResponse
    {
        [ModelPropertyAPI("index", DataProvision.OrganizationMandatoryValue, order: 0)]
        public int Index { get; set; }

        /// <summary>
        /// Nullable, so IsSuccess in the derived responses is false whenever no status was set.
        /// </summary>
        [ModelPropertyAPI("statusCode", DataProvision.Display, order: 0)]
        public ResponseTypeStatusCodeEnum? StatusCode { get; set; }

        /// <summary>
        /// Defaults to null rather than an empty array, so readers must handle null;
        /// GetFirstErrorMessage does.
        /// </summary>
        [ModelPropertyAPI("errors", DataProvision.Display, order: 0)]
        public AADEClientResponseError[] Errors { get; set; } = null;
    }

    public class AADEClientResponseError
    {
        public AADEClientResponseError(string message, int code)
        {
            Message = message;
            Code = code;
        }

        [ModelPropertyAPI("message", DataProvision.OrganizationMandatoryValue)]
        public string Message { get; set; }

        [ModelPropertyAPI("code", DataProvision.OrganizationMandatoryValue)]
        public int Code { get; set; }

        /// <summary>
        /// Allows an empty instance whose Message is null and Code is 0.
        /// </summary>
        public AADEClientResponseError() { }
    }
}
