/*
 * Turns one myDATA response entry and its error into a result item, flattening marks and codes
 * into strings, and maps a myDATA provider to the obstruction cause reported on failure.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System;


namespace tornevo.Core.WebRequests.MyData
{
    public class MyDataResultItem : MyDataResultItemCommon
    {
        /// <summary>
        /// Both response and error are dereferenced, so neither may be null; null marks stay null,
        /// and the invoice info goes to Source.
        /// </summary>
        public MyDataResultItem(string invoiceinfo, InvRequestKind invrequest, ResponseType response, ErrorType error)
        {
            this.ApiFuncName = invrequest.ToString();
            this.Index = response.index;
            this.InvoiceUid = response.invoiceUid;
            this.InvoiceMark = response.invoiceMark?.ToString();
            this.AuthenticationCode = response.authenticationCode;
            this.QrUrl = response.qrUrl;
            this.CancellationMark = response.cancellationMark?.ToString();
            this.ClassificationMark = response.classificationMark?.ToString();
            this.Code = error.code.ToString();
            this.Message = error.message?.ClearWhitespace();
            this.Source = invoiceinfo;
        }

        /// <summary>
        /// Settable only by this class, from the response's authentication code.
        /// </summary>
        [ModelAttributesAPI]
        public string AuthenticationCode { get; private set; }


        [ModelAttributesAPI]
        public string QrUrl { get; set; }


        [ModelAttributesAPI]
        public string CancellationMark { get; set; }


        [ModelAttributesAPI]
        public string ClassificationMark { get; set; }

        public override string ToString()
        {
            return $"{this.Message} ({this.Code})";
        }

        /// <summary>
        /// The two client-side providers map to Failure_Client_Provider, Provider_Service to
        /// Failure_Provider_IARP, Provider_IAPR to Failure_Client_IARP, and any other value to
        /// Failure_Unknown.
        /// </summary>
        public static ObstructionCauseEnum GetObstructionCause(MyDATAProviders useMyDATAProvider)
        {
            if (useMyDATAProvider == MyDATAProviders.Provider_Welnevex || useMyDATAProvider == MyDATAProviders.Provider_ParochosGR)
                return ObstructionCauseEnum.Failure_Client_Provider;
            else if (useMyDATAProvider == MyDATAProviders.Provider_Service)
                return ObstructionCauseEnum.Failure_Provider_IARP;
            else
                if (useMyDATAProvider == MyDATAProviders.Provider_IAPR)
                return ObstructionCauseEnum.Failure_Client_IARP;
            else
                return ObstructionCauseEnum.Failure_Unknown;
        }
    }
}
