/*
 * Records the outcome of an upload on its MYF list row, and shows the returned error to the user
 * when the upload failed.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.WebRequests;
using tornevo.External.API.Parochos;
using System.Resources;
using System.Xml.Serialization;

namespace tornevo.Core.WebRequests
{
	public class UploadMYFResponse
	{
		public WebRequestStatusEnum Status { get; set; }
		public string Error { get; set; }
		public string UploadId { get; set; }
	}

	public class MYFWebRequest
    {
		public static void ProcessResult(MYFList myflistrow, UploadMYFResponse resp)
        {
			// True for Fail, NotAuthorized or XMLError; for example, Fail shows the error under
			// the translation key WebRequestStatusEnumFail.
			if (!(resp.Status != WebRequestStatusEnum.Fail && resp.Status != WebRequestStatusEnum.NotAuthorized)|| resp.Status == WebRequestStatusEnum.XMLError)
			{
				if (!string.IsNullOrEmpty(resp.Error))
				{
					Configuration.Out.RestoreApp();
					Configuration.Out.ShowError(API.Resource1.Common_ErrorMessageResponse + ":\n" + resp.Error, OutChoices.OK, Translations.S("WebRequestStatusEnum" + resp.Status.ToString()));
				}
			}

			// Status, upload id and timestamp are stored and saved for every status, whether the
			// upload succeeded or not.
			myflistrow.myfl_status = resp.Status;
			myflistrow.myfl_uploadid = resp.UploadId;
			myflistrow.myfl_uploaded = Configuration.Now;
			myflistrow.Save(false);
		}
	}
}
