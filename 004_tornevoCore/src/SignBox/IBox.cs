/*
 * Declares the full set of operations a fiscal signing box implementation must provide: connection
 * and version checks, header and footer setup, VAT and payment types, EFTPOS configuration and
 * payments, token handling, Z reports and e-file access. Most members return Result or Result<T>.
 * A group of older-style members return data through ref parameters instead, with a short status
 * code and a text result. The three token reads and issues are asynchronous, while the other token
 * operations are synchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using tornevo.Core.API;
using tornevo.Core.API.External.FiscalBox;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;

namespace tornevo.Core.SignBox;

public interface IBox
{
	public bool DetailsOnPopup { get; }
	/// <summary>
	/// A pair of strings; which element means what is set by each implementation.
	/// </summary>
	public (string, string) ExpectedVersion { get; }

	public bool CheckModelVersion(string versioninfo);
	public VersionsCheck CheckDllVersion(string foundVersionInfo);
	public Result<BoxAttempt> ConnectDevice(string Port);
	public Result<string> GetBoxSerialNumber(bool forceget, string boxIp);
	/// <summary>
	/// Both paths come back through the ref parameters rather than a return value.
	/// </summary>
	public void GetDllPath(ref string DllPath, ref string boxfiles);
	public Result<string> GetVersionInfo(string Port);
	/// <summary>
	/// The outcome comes back in Result and Exresult, not in a return value. CmdString and Port are
	/// ref as well, so an implementation may rewrite them.
	/// </summary>
	public void SendCommand_(ref string Port, ref string CmdString, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass);
	public Result<HeaderResponse> GetHeaderInfo(HeaderRequest request);
	public Result UpdateHeader(HeaderRequest request);
	public Result<FooterResponse> GetFooterInfo(FooterRequest request);
	public Result UpdateFooter(FooterRequest request);
	public Result<EftposInfo> GetEftposTID(string boxIp, short eftposNumber);
	public Result<string> GetBoxVatRate(short vatCategory);
	public Result<VatCategoriesInfo> GetVatCategories(BoxBaseRequest request);
	public Result UpdateVatCategories(VatCategoryRequest request);
	public Result<PaymentTypeInfo> GetPaymentTypeInfo(BoxBaseRequest request, short paymentNumber);
	public Result UpdatePaymentType(PaymentTypeRequest request);
	public Result DeletePaymentType(BoxBaseRequest request, short paymentNumber);
	/// <summary>
	/// Issue, read and list are the only asynchronous token members. Close, cancel and clear-all
	/// run synchronously.
	/// </summary>
	public Task<Result<EcrToken>> IssueToken(TokenRequest request);
	public Task<Result<FiscalBoxToken>> ReadToken(string boxIp, string documentGuid);
	public Task<Result<List<FiscalBoxToken>>> ListTokens(string boxIp, string termainalId, string documentGuid);
	public Result CloseToken(CloseTokenRequest request);
	public Result CancelToken(TokenRequest request);
	public Result ClearAllTokens(BoxBaseRequest request);
	public Result<EftposInfo> GetEftposConfig(EftposRequest request);
	public Result UpdateEftposConfig(EftposConfigRequest request);
	public Result DeleteEftpos(BoxBaseRequest request, short eftposNumber);
	/// <summary>
	/// The init byte is passed straight to the implementation, and the text result is wrapped in
	/// Result&lt;string&gt;.
	/// </summary>
	public Result<string> CheckEftpos(BoxBaseRequest request, short eftposNumber, byte init);
	public Result<string> ProcessEftPayment(EftPaymentRequest request);
	public Result UpdateEftposErp(EftposErpRequest request);
	/// <summary>
	/// Ref-parameter form of the Z report. clearPendingTOKEN is a short here, while the overload
	/// below takes a bool and returns Result.
	/// </summary>
	public void MakeZReport(ref string Port, ref short Result, ref string Exresult, ref bool SupressError_, ref string Pass, ref short clearPendingTOKEN);
	public Result MakeZReport(BoxBaseRequest request, bool clearPendingTOKEN);
	public Result<ZStatus> GetZStatus(string serialNumber);
	public Result ViewEFiles(string serialNumber);
	public eFilesHeader get_eRecord();
	public void set_webServer(ref string webserver);
	public void set_setMinistryKey(ref string serialno, string key);
	public void set_QRServer(ref string qrserver);
	/// <summary>
	/// Returns a Result and also fills Result, Exresult, qrcodeurl and the other ref parameters, so
	/// callers can read either.
	/// </summary>
	public Result<string> Sign_(ref string Port, string Filename_, ref short Result, ref string Exresult, ref string qrcodeurl, ref bool dos, ref string sPayments);
	public void InvokePopupDetails(ref string port, ref short result, ref string exresult);
	public Result<short> UpdateEsend(string port, string boxsn, ref bool supresserror);
	/// <summary>
	/// The remaining-changes count comes back through changesleft alongside the ref status pair.
	/// </summary>
	public Result<string> GetDetails(string port, ref short result2, ref string exresult2, ref int changesleft, bool supresserror2, string pass2);
}
