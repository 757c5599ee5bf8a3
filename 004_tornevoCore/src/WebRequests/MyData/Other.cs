/*
 * Standalone signing result built on Result<T> rather than MyDataResultCommon, so it defines its
 * own batch id, URL, request kind, compression and logging. Requests and responses are logged as
 * the base URL plus the payload text into the monthly mydata log under the app data directory.
 * SaveResponseData stores a compressed response with its status on an InvoiceSigning.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.IO;
using System.Net.Http;
using System.Xml.Serialization;

namespace tornevo.Core.WebRequests.MyData
{
    public class Other<T> : Result<T>, ISigningResult<T>
    {
        public string BatchId { get; set; }
        public string BaseUrl { get; set; }
        public virtual void Merge(ISigningResult mydata_other)
        {
            this.RequestKind = mydata_other.RequestKind;
            this.BaseUrl = mydata_other.BaseUrl;
            this.BatchId = mydata_other.BatchId;
            this.TimeStamp = mydata_other.TimeStamp;
            this.UserId = mydata_other.UserId;
        }

        public InvRequestKind? RequestKind { get; set; }

        /// <summary>
        /// The batch id is the request kind's name, or nothing when null, followed by the text of
        /// GetRandomHexNumber(5).
        /// </summary>
        public Other(InvRequestKind? requestkind)
        {
            this.RequestKind = requestkind;
            this.BatchId = this.RequestKind + Crypto.GetRandomHexNumber(5);
        }


        public void LogRequest<K>(RequestDetails<K> req)
        {
            // GetPostContent runs before PostContentText is read, and only PostContentText is
            // logged.
            var str = req.GetPostContent();
            var msg = GetLogMessage(req.PostContentText);
            Log.WriteLine(msg, Path.Combine(Configuration.app_data_dir, GetFilename()));
        }

        private string GetLogMessage(string message)
        {
            // The base URL becomes the first line and the message follows, so each entry shows
            // where the call went.
            return new string[] { this.BaseUrl, message }.ToTextLines();
        }

        public void LogResponse(string message)
        {
            var msg = GetLogMessage(message);
            Log.WriteLine(msg, Path.Combine(Configuration.app_data_dir, GetFilename()));
        }

        public void LogResponse<K>(K obj)
        {
            // Objects are logged as their XML serialization.
            var txt = XML.SerializeObject<K>(obj);
            this.LogResponse(txt);
        }


        private string GetFilename()
        {
            var provider = MyDataUtils.GetProvider(this.RequestKind.Value);
            return Log.GetMonthlyFilename("mydata");
        }

        /// <summary>
        /// No-op here; overriding types supply request persistence.
        /// </summary>
        public virtual void SaveRequestData<T1>(InvoiceSigning invsign, AadeBookInvoiceType invdoc, T1 resptype)
        {

        }

        public virtual void SaveResponseData<K>(InvoiceSigning invsign, K resptype) where K : IResponseType
        {
            invsign.ResponseSchemaVersion = InvoiceSigning.GetSchemaVersion<K>(this.RequestKind.Value);
            var serialtype = InvoiceSigning.GetFromSchemaVersion(invsign.ResponseSchemaVersion);
            invsign.ResponseText = this.CompressToBase64<K>(resptype, serialtype);

            // Status changes only when statusCode parses as a ResponseTypeStatusCodeEnum member.
            if (Enum.TryParse(resptype.statusCode, out ResponseTypeStatusCodeEnum status))
                invsign.Status = (int)status;
        }

        public virtual string CompressToBase64<T1>(T1 obj, SerializationType serialtype) => Compress.CompressToBase64(obj, serialtype);

        /// <summary>
        /// Inverse of CompressToBase64 for the same SerializationType; static, so it needs no
        /// instance.
        /// </summary>
        public static K DecompressFromBase64<K>(string zippedtext, SerializationType stype) where K : class => Compress.DecompressFromBase64<K>(zippedtext, stype);

        public virtual object GetActualResponse(InvoiceSigning invsign) => invsign.MyDataResponse;

        public virtual object GetActualRequest(InvoiceSigning invsign) => invsign.GetAadeBookInvoiceType().Object;


        DateTime ISigningResult.TimeStamp => this.TimeStamp;

    }

}
