using DaltaVio.Model;
using DevExpress.XtraEditors;

namespace DaltaVio.WebRequests {
	/// <summary>
    /// Αποτελέσμα web request ...
	/// </summary>
	class UploadMYFResponse {

		/// <summary>
		/// Κατάσταση
		/// </summary>
		public WebRequestStatusEnum Status { get; set; }

		/// <summary>
		/// Error στη περίπτωση επιστροφής WebRequestStatusEnum.Fail.
		/// </summary>
		public string Error { get; set; }

		/// <summary>
		/// Id του upload
		/// </summary>
		public string UploadId { get; set; }

	}

	class MYFWebRequest {

		/// <summary>
		/// Επεξεργασία αποτελέσματος ...
		/// </summary>
		/// <param name="myflistrow"></param>
		/// <param name="resp"></param>
		internal static void ProcessResult(MYFList myflistrow, UploadMYFResponse resp) {

			// Only these three statuses can show a message, and only when the error text is not
			// empty; Ok and Processing results are stored without any prompt.
			if (resp.Status == WebRequestStatusEnum.Fail || resp.Status == WebRequestStatusEnum.NotAuthorized || resp.Status == WebRequestStatusEnum.XMLError) {
				if (!string.IsNullOrEmpty(resp.Error)) {
					// Brings the application window back before the message box, so the error is
					// not hidden behind it.
					MetaData.RestoreApp();
					XtraMessageBox.Show(Resource1.ErrorMessageResponse + ":\n" + resp.Error, MetaData.S("WebRequestStatusEnum" + resp.Status, null));
				}
			}

			// The row is updated and saved whatever the status, so a failed upload still records
			// its status, upload id and time.
			myflistrow.myfl_status = resp.Status;
			myflistrow.myfl_uploadid = resp.UploadId;
			myflistrow.myfl_uploaded = MetaData.Now;

			myflistrow.Save(false, false);

		}

	}

}
