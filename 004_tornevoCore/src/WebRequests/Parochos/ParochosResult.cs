/*
 * Carries the outcome of a Parochos invoicing call, extending the provider myDATA result with the
 * publish type, file URLs and the parsed invoices document. After a call, Proccess turns an error
 * on a CommonResponse payload into a result item and tags the errors as coming from the invoicing
 * provider. SetFiles walks the returned file list and downloads and deserializes the myDATA XML
 * into InvoicesDoc. GetTaggedInvoices later expands that document into invoices paired with the
 * external system id. GetCredentials loads the stored credentials and records the user id on the
 * result.
 */
using System.Runtime.CompilerServices;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Entities.Interfaces;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests.Provider;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.API.mydata.Providers;

namespace tornevo.Core.WebRequests.Parochos {
    /// <summary>
    /// Response for MyDATA requests
    /// </summary>
    public class ParochosResult<T>:ProviderMyDataResult<T> where T:class {
        private HttpResponseResult resp_execute;

        public PublishTypeEnum? PublishType { get; set; }

        public string myDataXMLUrl { get; set; }
        public string eInvoiceXMLUrl { get; set; }
        public string otherFileUrl { get; private set; }

        public int TotalExecutions { get; set; }

        /// <summary>
        /// Here default means a null request kind, which the main constructor turns into
        /// myDATAParochos_SendInvoices.
        /// </summary>
        public ParochosResult() : this(default) { }
        public TaggedItem<InvoicesDoc, string> InvoicesDoc { get; set; }

        /// <summary>
        /// Get Technical Error (transmission errors
        /// </summary>
        public override HttpResponseResultItem GetTechnicalError() {
            return base.GetTechnicalError();
        }



        internal Result<ParochosCredentials> GetCredentials() {
            var getres = ParochosCredentials.GetParochosSettingsFromDb();
            // UserId is set before the failure check, so it ends up null when loading fails.
            this.UserId = getres.Object?.UserId;
            if(!getres.Finished)
                return getres;
            string url = getres.Object?.BaseUrl;
            string secretKey = getres.Object?.SecretKey;
            // Rebuilt through the three-argument constructor, which also fills the production and
            // testing URLs from the deployment info.
            getres.Object = new ParochosCredentials(UserId, secretKey, url);
            return getres;
        }

        internal void Proccess(PublishTypeEnum? publishType = null) {
            PublishType = publishType;
            // Only a CommonResponse payload is checked for an error; other payload types add
            // nothing before the errors are tagged with their origin.
            if(Object is CommonResponse resGDIS) {
                var error = GetError(resGDIS);
                if(error != null) Items.Add(error);
            }
            SetErrorsOrigin(ErrorOrigin.InvoicingProvider);
        }

        private ParochosResultItem GetError(CommonResponse res) {
            string message = res.ErrorMessage;
            // A null error message means there is no error, whatever the code or status.
            if(message!=null)
                return new ParochosResultItem(message, res.ErrorCode, res.ErrorCategory, res.ErrorSeverity, res.Status);
            return null;
        }


        internal async Task SetFiles(List<FileDetails> files,string externalSystemId) {
            foreach(FileDetails f in files) {
                // File names are matched exactly and case-sensitively. Any name other than the two
                // XML files overwrites otherFileUrl, so with several such files the last one wins.
                if(f.FileName=="myDataXML.xml")
                    await SetMyDataXML(f.DownloadUrl,externalSystemId);
                else if(f.FileName=="eInvoiceXML.xml")
                    eInvoiceXMLUrl = f.DownloadUrl;
                else 
                    otherFileUrl = f.DownloadUrl;
            }
        }

        private async Task<Result> SetMyDataXML(string downloadUrl, string externalSystemId) {
            Result r = new Result();
            // The URL is recorded before downloading, so it is kept even when the download or the
            // parsing fails.
            myDataXMLUrl = downloadUrl;
            var tres = await GetTextContaints(downloadUrl,FileExt.xml);
            r.Merge(tres);
            InvoicesDoc doc = null;
            // Deserialization is tried only when the download succeeded and returned text.
            bool success = tres.Finished && (tres.Object!=null) && XML.TryDeserialize(tres.Object, ref doc);
            if(success) {
                InvoicesDoc = new TaggedItem<InvoicesDoc, string>(doc, externalSystemId);
            } else {
                r.AddError("Cannot deserialize XML from '"+downloadUrl+"'");
            }
            return r;
        }

        private async Task<Result<string>> GetTextContaints(string DownloadUrl,FileExt ext) {
            Result<string> r = new Result<string>();
            // The content is downloaded into a temporary file with the given extension and then
            // read back.
            var tempfilename = TextUtils.GetTempFile(null, null, ext);
            Result res_download = await WebUtils.DownloadFile(DownloadUrl,tempfilename, null);
            r.Merge(res_download);
            if(res_download.Finished) {
                try {
                    FileInfo fi = new FileInfo(tempfilename);
                    if(fi.Exists)
                        r.Object = System.IO.File.ReadAllText(tempfilename);
                    else
                        r.AddError("Cannot find downloaded file '" + tempfilename + "'");
                } catch(IOException ex) {
                    // Only IOException becomes an error item; other exceptions propagate to the
                    // caller.
                    r.AddError("Cannot read downloaded file '" + tempfilename + "': " + ex.Message);
                }
            }
            return r;
        }

        public Tagged<AadeBookInvoiceType> GetTaggedInvoices() {
            // InvoicesDoc must have been set by SetMyDataXML first; every invoice in it is paired
            // with the same tag.
            string externalSystemId=InvoicesDoc.Tag;
            Tagged<AadeBookInvoiceType> x = new Tagged<AadeBookInvoiceType>(InvoicesDoc.Item.invoice.Select(x=>(x,externalSystemId)));
            return x;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ParochosResult(InvRequestKind? requestkind=null) : base(requestkind ?? InvRequestKind.myDATAParochos_SendInvoices) {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public ParochosResult(HttpResponseResult resp_execute, InvRequestKind? kind) : this(kind) {
        }
    }

}
