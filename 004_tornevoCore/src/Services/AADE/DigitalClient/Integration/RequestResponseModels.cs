/*
 * Holds the models for listing digital client records and for reporting the outcome of an update.
 * A listing request carries DclId, an optional MaxDclId, a VAT number and a continuation token.
 * The listing response returns the matching records and a continuation token. Each record keeps
 * its use-case data in an AADEUseCaseData that the constructors always create.
 * DigitalClientUpdateResult extends the update request with the identifiers, timing and messages
 * of a completed update.
 */
using System;
using System.Xml.Serialization;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.ORM.Model.External.AADE.DCL;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.API.Utils.Serialization;

namespace tornevo.Core.Services.AADE.DigitalClient.Integration
{  
    public class AADERequestClientsRequest : DigitalClientBase
    {
        public AADERequestClientsRequest() { }

        /// <summary>
        /// Only dclId is required; the other three arguments default to null. EntityVatNumber is
        /// inherited from DigitalClientBase.
        /// </summary>
        public AADERequestClientsRequest(long dclId, long? maxDclId = null, string entityVatNumber = null, string continuationToken = null)
        {
            DclId = dclId;
            MaxDclId = maxDclId;
            EntityVatNumber = entityVatNumber;
            ContinuationToken = continuationToken;
        }

        public long DclId { get; set; }

        public long? MaxDclId { get; set; }

        public string ContinuationToken { get; set; }
    }

    public class AADERequestClientsResponse : DigitalClientBase
    {
        /// <summary>
        /// Starts with an empty ClientsDoc, so it can be enumerated without a null check.
        /// </summary>
        public AADERequestClientsResponse()
        {
            ClientsDoc = Array.Empty<AADEClientRecord>();
        }

        public AADERequestClientsResponse(string entityVatNumber, AADEClientRecord[] clientsDoc, string continuationToken = null)
        {
            EntityVatNumber = entityVatNumber;
            // A null array argument becomes an empty one. Only the constructors give this
            // guarantee, because the property setter accepts null.
            ClientsDoc = clientsDoc ?? Array.Empty<AADEClientRecord>();
            ContinuationToken = continuationToken;
        }

        public AADEClientRecord[] ClientsDoc { get; set; }

        public string ContinuationToken { get; set; }
    }

    public class AADEClientRecord : DigitalClientBase
    {
        public AADEClientRecord()
        {
            // The parameterless constructor sets UseCase to an AADEUseCaseData with all three
            // slots null.
            UseCase = new AADEUseCaseData();
        }

        public AADEClientRecord(long idDcl, ClientServiceType clientServiceType, DateTime creationDateTime, string entityVatNumber, int branch, string comments = null, AADEUseCaseData useCase = null)
        {
            IdDcl = idDcl;
            ClientServiceType = clientServiceType;
            CreationDateTime = creationDateTime;
            EntityVatNumber = entityVatNumber;
            Comments = comments;
            // A missing useCase is replaced the same way, so UseCase is non-null after either
            // constructor.
            UseCase = useCase ?? new AADEUseCaseData();
        }
    }

    [Serializable]
    public class DigitalClientUpdateResult : AADEUpdateClientRequest
    {
        [ModelPropertyAPI("dclId", DataProvision.OrganizationMandatoryValue)]
        public long DclId { get; set; }

        [ModelPropertyAPI("localRecordId", DataProvision.OrganizationMandatoryValue)]
        public int LocalRecordId { get; set; }

        [ModelPropertyAPI("updateDateTime", DataProvision.OrganizationMandatoryValue)]
        public DateTime UpdateDateTime { get; set; }

        [ModelPropertyAPI("previousPhase", DataProvision.OnlyIfPresent)]
        public WorkflowPhase? PreviousPhase { get; set; }

        [ModelPropertyAPI("message", DataProvision.OnlyIfPresent)]
        public string Message { get; set; }

        [ModelPropertyAPI("statusCode", DataProvision.OnlyIfPresent)]
        public string StatusCode { get; set; }

        [ModelPropertyAPI("transactionId", DataProvision.OnlyIfPresent)]
        public string TransactionId { get; set; }

        /// <summary>
        /// A plain long, so an absent duration reads as 0 rather than null, even though the
        /// property is marked OnlyIfPresent.
        /// </summary>
        [ModelPropertyAPI("processingDurationMs", DataProvision.OnlyIfPresent)]
        public long ProcessingDurationMs { get; set; }

        /// <summary>
        /// UpdatedFields and Warnings both start as empty arrays, so a result with none holds an
        /// empty array rather than null.
        /// </summary>
        [ModelPropertyAPI("updatedFields", DataProvision.OnlyIfPresent)]
        public string[] UpdatedFields { get; set; } = Array.Empty<string>();

        [ModelPropertyAPI("warnings", DataProvision.OnlyIfPresent)]
        public string[] Warnings { get; set; } = Array.Empty<string>();
    }

}
