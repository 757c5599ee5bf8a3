/*
 * Shared base for myDATA results: it carries the request kind and a batch id, copies metadata
 * between results, and writes compressed responses onto an InvoiceSigning record. The constructor
 * tags each instance with a batch id, SaveResponseData stores the response and its status, and
 * Merge or MergeItemsOrObject fold another result's data into this one. SaveRequestData does
 * nothing here and is left for subclasses to override.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Net.Http;
using System.Net.Http.Headers;


namespace tornevo.Core.WebRequests.MyData
{
    public class MyDataResultCommon<T> : APIResultCommon<T>, ISigningResult<T>
    {
        public bool IsTechnicalError() => GetTechnicalError() != null;

        public virtual HttpResponseResultItem GetTechnicalError()
        {
            return MyDataRequest.GetTechnicalError(this);
        }

        /// <summary>
        /// Items or object are merged first, then Merge overwrites this result's kind, URL, batch
        /// id, timestamp and user with the other's.
        /// </summary>
        public virtual void MergeItemsOrObject(MyDataResultCommon<T> other)
        {
            this.MergeItemsOrObject(other, false);
            this.Merge(other);
        }

        public virtual void Merge(ISigningResult mydata_other)
        {
            this.RequestKind = mydata_other.RequestKind;
            this.BaseUrl = mydata_other.BaseUrl;
            this.BatchId = mydata_other.BatchId;
            this.TimeStamp = mydata_other.TimeStamp;
            this.UserId = mydata_other.UserId;
        }

        public InvRequestKind? RequestKind { get; set; }



        public MyDataResultCommon(InvRequestKind? requestkind, string baseUrl = null)
        {
            this.RequestKind = requestkind;
            // Concatenating a nullable enum gives its name, or nothing when null; e.g.
            // myDATA_SendInvoices yields that name followed by the text from
            // GetRandomHexNumber(5).
            this.BatchId = this.RequestKind + Crypto.GetRandomHexNumber(5);
            // Without a URL the base class value is kept.
            if (baseUrl != null)
                this.BaseUrl = baseUrl;
        }

        protected override string GetFilename()
        {
            var provider = MyDataUtils.GetProvider(this.RequestKind.Value);
            return Log.GetMonthlyFilename("mydata");
        }

        public virtual void SaveRequestData<T1>(InvoiceSigning invsign, AadeBookInvoiceType invdoc, T1 resptype)
        {

        }

        public virtual void SaveResponseData<K>(InvoiceSigning invsign, K resptype) where K : IResponseType
        {
            invsign.ResponseSchemaVersion = InvoiceSigning.GetSchemaVersion<K>(this.RequestKind.Value);
            var serialtype = InvoiceSigning.GetFromSchemaVersion(invsign.ResponseSchemaVersion);
            invsign.ResponseText = this.CompressToBase64<K>(resptype, serialtype);

            // Status is written only when statusCode parses as a member name or number of
            // ResponseTypeStatusCodeEnum; otherwise the record keeps its previous status.
            if (Enum.TryParse(resptype.statusCode, out ResponseTypeStatusCodeEnum status))
                invsign.Status = (int)status;
        }


        public virtual object GetActualResponse(InvoiceSigning invsign) => invsign.MyDataResponse;

        public virtual object GetActualRequest(InvoiceSigning invsign) => invsign.GetAadeBookInvoiceType().Object;


        /// <summary>
        /// Explicit members expose the base BaseUrl and BatchId to ISigningResult callers, while
        /// TimeStamp is read-only through that interface.
        /// </summary>
        string ISigningResult.BaseUrl { get => this.BaseUrl; set => this.BaseUrl = value; }
        string ISigningResult.BatchId { get => this.BatchId; set => this.BatchId = value; }

        DateTime ISigningResult.TimeStamp => this.TimeStamp;
    }

    
    
}
