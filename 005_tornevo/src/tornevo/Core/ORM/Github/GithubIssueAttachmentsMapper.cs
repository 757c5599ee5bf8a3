/*
 * Uploads issue attachments: CreateAttachment posts the request to the uploads endpoint and
 * returns the parsed result as is, errors included. The mapper is built from a base URL instead of
 * an owner, repository and branch.
 */
using tornevo.Core.API;
using tornevo.Core.WebRequests;
using System.Threading.Tasks;

namespace tornevo.Core.ORM.Github
{
    public class GithubIssueAttachmentsMapper : GithubMapper
    {
        public GithubIssueAttachmentsMapper(string baseUrl, RequestDetails commonReq) : base(baseUrl, commonReq) { }

        public Result<IssueAttachment> CreateAttachment(CreateIssueAttachment request)
        {
            var url = GetUrl(GithubEndpoint.uploads);            
            RequestDetailsAPI<CreateIssueAttachment> req_attachment = common_req.GetNewAPI<CreateIssueAttachment>(url, HttpMethods.POST, request);
           
            Result<IssueAttachment> res_attachment = Json.ORMObject<IssueAttachment, GithubIssueAttachmentsMapper>(req_attachment, this);
            
            return res_attachment;
        }

        /// <summary>
        /// Returns null, so no global data is preloaded.
        /// </summary>
        protected override Task<Result>? GetGlobalData()
        {
            return null;
        }
    }
}
