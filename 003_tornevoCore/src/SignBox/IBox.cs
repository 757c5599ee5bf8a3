/*
 * Declares what a box driver offers: version checks, connecting, reading serial number, details
 * and version info, sending commands, making Z reports, signing a file, and setting servers, keys
 * and tax-file options. Many calls take the port, a short result code and an extra result string
 * by ref rather than returning values.
 */
using tornevo.Core.API;

namespace tornevo.Core.SignBox
{
	public interface IBox
	{
		bool CheckModelVersion(string versioninfo);
		VersionsCheck CheckDllVersion(string versioninfo);
		void GetBoxSerialNumber(bool forceget, ref string Port, ref short Result, ref string Exresult);
		void GetDetails(ref string Port, ref short Result, ref string boxdetails,
			ref int changesleft, ref bool SupressError, ref string Pass);
		void eFilesView(string eafdssSerialNumber);
		bool DetailsOnPopup { get; }
		short InvokePopupDetails(ref string port, ref short result, ref string exresult);
		bool PromptForMinistryKey { get; }
		void setActivationKey(string serialkey);
		/// <summary>
		/// Unlike the ref-style calls, returns its outcome in a Result wrapper while still taking
		/// the port by ref.
		/// </summary>
		Result<BoxAttempt> ConnectDevice(ref string Port);
		eFilesHeader get_eRecord();
		string get_webServer();
		void GetDllPath(ref string DllPath, ref string boxfiles);
		void GetVersionInfo(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass);
		void MakeZReport(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass);
		void SendCommand_(ref string Port, ref string CmdString, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass);
		void set_createTaxFiles(bool value);
		void set_eRecord(eFilesHeader value);
		void set_sendTaxFiles(bool? value);
		void set_setMinistryKey(ref string eafdssSerialNumber, string value);
		void set_QRServer(ref string value);
		void set_webServer(ref string value);
		/// <summary>
		/// Besides the port, result code and extra result string, also hands back a QR code URL
		/// through qrcodeurl.
		/// </summary>
		void Sign_(ref string Port, string Filename_, ref short Result, ref string Exresult, ref string qrcodeurl);
		Result<short> updateServer(string BSN, ref bool SupressError_);
		void zStatusView(string eafdssSerialNumber);
	}
}
