/*
 * Describes how this client reaches a remote invoicing and payment service: where its endpoints
 * are and what its JSON requests and responses look like. ParochosDeploymentInfo keeps an editable
 * table of URLs per service kind and stage, and picks the stage from the client testing flag.
 * Every request type derives from CommonRequest, which carries the external system id, process id
 * and publish type and takes its JSON settings from the configured client; response types derive
 * from CommonResponse. A few request constructors fill the payload from local data: an invoice
 * document serialized into Source, payment totals and terminal codes, or a local file's name and
 * size.
 */
using Newtonsoft.Json;
using Spectre.Console;
using Tlk.API.Licensing;

using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.External.Parochos;
using tornevo.Core.API.mydata;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.ORM.Model.Parochos;


namespace tornevo.External.API.Parochos;

public static class ParochosDeploymentInfo
{
	/// <summary>
	/// Declared before the endpoint table because static initializers run in textual order; placed
	/// after it, the table entries would get a null name.
	/// </summary>
	static string DefaultName = "parochos";

	/// <summary>
	/// Testing when the client testing flag is set, otherwise Production. It is re-read on every
	/// access, so flipping the flag redirects every lookup that defaults its stage.
	/// </summary>
	public static StageEnum DeploymentStage => Core.Configuration.APIClientTestingEndpoint
		? StageEnum.Testing
		: StageEnum.Production;

	/// <summary>
	/// One authentication URL and one API URL for each of Testing and Production, all under the
	/// default name.
	/// </summary>
	static EndpointInfo[] all =
	[
		new(
			"https://beta-account.parochos.gr",
			ServiceKindEnum.APIAuthentication,
			StageEnum.Testing,
			DefaultName),

		new(
			"https://beta-srv.parochos.gr",
			ServiceKindEnum.API,
			StageEnum.Testing,
			DefaultName),

		new(
			"https://account.parochos.gr",
			ServiceKindEnum.APIAuthentication,
			StageEnum.Production,
			DefaultName),

		new(
			"https://srv.parochos.gr",
			ServiceKindEnum.API,
			StageEnum.Production,
			DefaultName)
	];

	/// <summary>
	/// Replaceable as a whole; SetEndpoint grows it by building a new array rather than changing
	/// this one in place.
	/// </summary>
	public static EndpointInfo[] All { get; set; } = all;

	/// <summary>
	/// Filled once during type initialization, after All is assigned, with the entries resolved for
	/// the stage current at that moment. It does not follow later flag changes or entries appended
	/// by SetEndpoint.
	/// </summary>
	public static EndpointInfo[] DefaultEndpoints { get; set; } =
	[
		Default_API_Endpoint,
		Default_APIAuth_Endpoint
	];

	/// <summary>
	/// Changes the URL of the entry GetEndpoint finds for the service and stage, with the stage
	/// defaulting to the current deployment stage. When nothing is found, it appends a new entry
	/// with a null name and returns that.
	/// </summary>
	public static EndpointInfo? SetEndpoint(string url, ServiceKindEnum service, StageEnum? stage = null)
	{
		stage ??= DeploymentStage;

		var endpoint = GetEndpoint(service, stage);

		if (endpoint != null)
		{
			endpoint.Url = url;
			return endpoint;
		}

		var endpoint2 = new EndpointInfo(url, service, stage.Value, null);
		// Any reference taken to the earlier array keeps its old contents.
		All = All.Append(endpoint2).ToArray();
		return endpoint2;
	}

	/// <summary>
	/// The lookup itself is shared code; this only supplies the table, the default name and the
	/// stage fallback.
	/// </summary>
	public static EndpointInfo? GetEndpoint(ServiceKindEnum service, StageEnum? stage = null) =>
		Core.WebRequests.Provider.DeploymentInfo.GetEndpoint(
			All,
			service,
			stage ?? DeploymentStage,
			DefaultName);

	/// <summary>
	/// Computed on every access from the current table and stage, unlike the DefaultEndpoints
	/// snapshot.
	/// </summary>
	public static EndpointInfo? Default_API_Endpoint =>
		Core.WebRequests.Provider.DeploymentInfo.GetServiceByStageOrDefault(
			All,
			ServiceKindEnum.API,
			DeploymentStage);

	public static EndpointInfo? Default_APIAuth_Endpoint =>
		Core.WebRequests.Provider.DeploymentInfo.GetServiceByStageOrDefault(
			All,
			ServiceKindEnum.APIAuthentication,
			DeploymentStage);
}

public class LoginRequest : CommonRequest
{
	[ModelAttributes(SensitiveInfo = true)]
	public string subscriptionKey { get; set; }

	public string Email { get; set; }

	[ModelAttributes(SensitiveInfo = true)]
	public string password { get; set; }
}

public class LoginResponse : CommonResponse
{
	[ModelAttributes(SensitiveInfo = true)]
	public string Jwt { get; set; }

	public DateTime JwtExpiration { get; set; }

	[ModelAttributes(SensitiveInfo = true)]
	public string JwtRefreshToken { get; set; }

	public DateTime JwtRefreshTokenExpiration { get; set; }

	public string Url1 { get; set; }

	public string ItemIdentifier { get; set; }

	public string ItemFamilyIdentifier { get; set; }

	public string ItemFamilyName { get; set; }

	public string AppIdentifier { get; set; }

	public string Url2 { get; set; }
}

public class RefreshTokenRequest : CommonRequest
{
	public string Token { get; set; }

	public string RefreshToken { get; set; }
}

public class RefreshTokenResponse : CommonResponse
{
	public string Jwt { get; set; }

	public DateTime JwtExpiration { get; set; }

	public string JwtRefreshToken { get; set; }

	public DateTime JwtRefreshTokenExpiration { get; set; }
}

public class CancelPaymentRequest : CommonRequest
{
	public long Mark { get; set; }

	public string Reason { get; set; }
}

public class CancelPaymentResponse : CommonResponse
{
	public string ExternalSystemId { get; set; }

	public Guid? ProcessId { get; set; }

	public long PaymentMark { get; set; }
}

public class CommonRequest
{
	/// <summary>
	/// Runs before any constructor body, so derived constructors can serialize with it. It requires
	/// Configuration.APIClient to be a ParochosInvoicingClient; otherwise the as-cast gives null
	/// and reading JsonSettings throws while the request is being constructed.
	/// </summary>
	protected JsonSettings jSettings = (Core.Configuration.APIClient as ParochosInvoicingClient).JsonSettings;

	public CommonRequest()
	{
	}

	public CommonRequest(string externalsystemid) =>
		externalSystemId = externalsystemid;

	[JsonConverter(typeof(EnumToIntConverter<PublishTypeEnum>))]
	public PublishTypeEnum? PublishType { get; set; }

	public string externalSystemId { get; set; }

	public string ProcessId { get; set; }
}

public class Finalize : CommonRequest
{
	public Finalize() { }
	public Finalize(string externalsystemid) : base(externalsystemid) { }

	public long Mark { get; set; }

	public string Reason { get; set; }
}

public class FinalizeResponse : CommonResponse
{
	public string ExternalSystemId { get; set; }

	public Guid ProcessId { get; set; }

	public long Mark { get; set; }
}

public class GetFileRequest : CommonRequest
{
	public GetFileRequest(string externalsystemid) : base(externalsystemid) { }
}

public class GetFilesRequest : CommonRequest
{
	public GetFilesRequest(string externalsystemid) : base(externalsystemid) { }

	public List<string> FileIdentifiers { get; set; }
}

public class GetFilesResponse : CommonResponse
{
	public List<FileDetails> Files { get; set; }
}

public class InvoiceCancellationRequest : CommonRequest
{
	public long Mark { get; set; }

	public string Reason { get; set; }
}

public class InvoiceCancellationResponse : CommonResponse
{
	public string ExternalSystemId { get; set; }

	public Guid? ProcessId { get; set; }

	public long Mark { get; set; }
}

public class InvoiceTransmissionRequest : CommonRequest
{
	public string Identifier { get; set; } = "Parochos";

	public InvoiceTransmissionRequest()
	{
	}

	/// <summary>
	/// A null identifier argument keeps the "Parochos" default; every other argument is copied as
	/// given, with attachments defaulting to null.
	/// </summary>
	public InvoiceTransmissionRequest(
		InvoiceDoc invoiceDoc,
		TransmissionType transmissionType,
		string externalSystemId,
		string identifier,
		PublishTypeEnum? publishType,
		string attachments = null) : this()
	{
		_TransmissionType = transmissionType;

		this.externalSystemId = externalSystemId;

		if (identifier != null)
			Identifier = identifier;

		PublishType = publishType;

		Attachments = attachments;

		// The invoice document travels as a JSON string, produced with the client's settings from
		// jSettings.
		Source = invoiceDoc.JSON(null, jSettings);

		// Only at Debug level is the serialized document also written to the log.
		if (Core.Configuration.DebugLevel == DebugLevel.Debug)
		{
			Source.AnsiJSON();
			Log.WriteLine(Source);
		}
	}

	public string Source { get; set; }

	public TransmissionType _TransmissionType { get; set; }

	/// <summary>
	/// Numeric form of _TransmissionType, read on each access, so setting the enum property is
	/// enough.
	/// </summary>
	public int TransmissionType => (int)_TransmissionType;

	public string Attachments { get; set; }
}

public class SendResponse : CommonResponse
{
	public string ProcessId { get; set; }

	public string ExternalSystemId { get; set; }

	/// <summary>
	/// Bound to the JSON field "timestamp" and read through TimeZoneAwareIsoConverter in its
	/// UtcToLondon mode.
	/// </summary>
	[JsonConverter(typeof(TimeZoneAwareIsoConverter), TimeZoneHelper.TimeZoneType.UtcToLondon)]
	[JsonProperty("timestamp")]
	public DateTime UtcTimestamp { get; set; }

	public SigningResponse Signing { get; set; }

	public List<AttachmentResponse> Attachments { get; set; }
}

public class InvoiceTransmissionResponse : SendResponse, IPublishStatusA
{
	public string SigningUid { get; set; }

	public long Mark { get; set; }

	public string AuthenticationCode { get; set; }

	public string QrCode { get; set; }

	public bool PdfUploaded { get; set; }

	public string PdfFileUrl { get; set; }

	public B2GPublishStatus? PublishStatus { get; set; }

	public List<Core.Model.POS.PaymentToken> PaymentTokens { get; set; }

	public string Signature { get; set; }

	public decimal Amount { get; set; }

	public string TerminalId { get; set; }

	public string Uid { get; set; }
}

public class SigningResponse
{
	public string Uid { get; set; }

	public long? Mark { get; set; }

	public string AuthenticationCode { get; set; }

	public string QrCode { get; set; }

	public bool PdfUploaded { get; set; }

	public string PdfFileUrl { get; set; }

	public B2GPublishStatus? PublishStatus { get; set; }

	public List<RequestPaymentResponse> PaymentTokens { get; set; }
}

public class AttachmentResponse
{
	public string Identifier { get; set; }

	public int InstanceNumber { get; set; }

	public FileStatus Status { get; set; }

	public string ErrorMessage { get; set; }

	public string UploadUrl { get; set; }

	public string DownloadUrl { get; set; }
}

public class PaymentResponseBase
{
}

public class PublishLogsRequest : CommonRequest
{
	public DateTime FromDate { get; set; }

	public DateTime ToDate { get; set; }

	public string[] Statuses { get; set; }
}

public class PublishLogs : IPublishStatusB
{
	public string Message { get; set; }

	public B2GPublishStatus Status { get; set; }

	public DateTime Timestamp { get; set; }
}

public class PublishLogsResponse : CommonResponse
{
	public PublishLogs[] PublishLogs { get; set; }

	/// <summary>
	/// True only when the array is present and every entry is Paid, Rejected, UnderQuery or Failed.
	/// Example: statuses Paid and Failed give true; adding one entry with any other status gives
	/// false. An empty array gives true and a null array gives false.
	/// </summary>
	public bool StatusNotCompleted =>
		PublishLogs != null &&
		!PublishLogs.Any(x => x.Status != B2GPublishStatus.Paid && x.Status != B2GPublishStatus.Rejected && x.Status != B2GPublishStatus.UnderQuery && x.Status != B2GPublishStatus.Failed);
}

public class RequestPaymentRequest : CommonRequest
{
	public RequestPaymentRequest()
	{
	}

	/// <summary>
	/// Nothing sets externalSystemId before the check at the end, so this constructor always
	/// generates it from the invoice header.
	/// </summary>
	public RequestPaymentRequest(InvoiceSource invoice, Core.Model.POS.POSTerminal posTerminal)
	{
		string terminalId = posTerminal.TerminalId;

		// The four amounts come from the provider signature data computed for this terminal, while
		// date, type, series, number and issuer come straight from the invoice.
		var pSignData = invoice.GetProviderSignatureData(null, terminalId);

		InvoiceIssueDate = invoice.invoiceHeader.issueDate;
		InvoiceType = invoice.invoiceHeader.invoiceType;
		InvoiceSeries = invoice.invoiceHeader.series;
		InvoiceAA = invoice.invoiceHeader.aa.ToString();
		NetValue = pSignData.InvoiceNetValue;
		VatAmount = pSignData.InvoiceVAT;
		TotalValue = pSignData.InvoiceTotalValue;
		PaymentAmount = pSignData.PaymentAmount;
		IssuerVatNumber = invoice.issuer.vatNumber;
		// A missing branch is sent as "0".
		CompanyBranch = invoice.issuer.branch?.ToString() ?? "0";
		TerminalId = posTerminal.TerminalId;

		// HackNspCode comes from ProviderParochosCode and is the property written as nspCode. Both
		// codes fall back to "0" when null or empty.
		var hack = posTerminal.ProviderParochosCode;
		if (hack != null && !string.IsNullOrEmpty(hack))
			HackNspCode = hack.ToString();
		else
			HackNspCode = "0";

		// NspCode holds ExpectedProviderParochosCode, kept apart from HackNspCode.
		var nsp = posTerminal.ExpectedProviderParochosCode;
		if (nsp != null && !string.IsNullOrEmpty(nsp))
			NspCode = nsp.ToString();
		else
			NspCode = "0";

		if (externalSystemId == null)
			externalSystemId = invoice.invoiceHeader.CreateExternalSystemId();
	}

	public string IssuerVatNumber { get; set; }

	public DateTime InvoiceIssueDate { get; set; }

	public string CompanyBranch { get; set; }

	public string InvoiceType { get; set; }

	public string InvoiceSeries { get; set; }

	public string InvoiceAA { get; set; }

	[JsonProperty("netValue")]
	public decimal NetValue { get; set; }

	[JsonProperty("vatAmount")]
	public decimal VatAmount { get; set; }

	[JsonProperty("totalValue")]
	public decimal TotalValue { get; set; }

	[JsonProperty("paymentAmount")]
	public decimal PaymentAmount { get; set; }

	public string TerminalId { get; set; }

	public string NspCode { get; set; }

	/// <summary>
	/// Null when TextUtils.IsNotEmpty rejects NspCode or it does not parse as an int. The "0"
	/// fallback from the constructor parses to 0, not null.
	/// </summary>
	public int? NspCodeInt
	{
		get
		{
			if (!TextUtils.IsNotEmpty(NspCode))
				return null;

			if (!int.TryParse(NspCode, out var _nspCode))
				return null;

			return _nspCode;
		}
	}

	[JsonProperty("nspCode")]
	public string HackNspCode { get; set; }

	/// <summary>
	/// Same parsing as NspCodeInt, applied to HackNspCode.
	/// </summary>
	public int? HackNspCodeInt
	{
		get
		{
			if (!TextUtils.IsNotEmpty(HackNspCode))
				return null;

			if (!int.TryParse(HackNspCode, out var _nspCode))
				return null;

			return _nspCode;
		}
	}

	public bool USE_NSP_HACK() => true;
}

public class RequestPaymentResponse : CommonResponse, ISignPaymentData
{
	public string ExternalSystemId { get; set; }

	public Guid? ProcessId { get; set; }

	public bool IsPreloadTransaction { get; set; }

	public string Uid { get; set; }

	public Core.Model.POS.PaymentToken PaymentToken { get; set; }

	public ProviderSignatureData ProviderSignatureData { get; set; }
}

public class PaymentStatusResponse : CommonResponse
{
	public string ExternalSystemId { get; set; }

	public Guid? ProcessId { get; set; }

	public long PaymentMark { get; set; }
}

public class PaymentStatusRequest : CommonRequest
{
	public PaymentStatusRequest(string externalsystemid) : base(externalsystemid) { }

	public long Mark { get; set; }
}

public class SubmitPayment : CommonRequest
{
	public long Mark { get; set; }

	public List<PaymentInfo> PaymentInfo { get; set; }
}

public class SubmitPaymentResponse : CommonResponse
{
	public string ExternalSystemId { get; set; }

	public Guid? ProcessId { get; set; }

	public long PaymentMark { get; set; }
}

public class GetPaymentsResponse : CommonResponse
{
	public string ExternalSystemId { get; set; }

	public List<PaymentInfo> Payments { get; set; }
}

public class PaymentInfo
{
	public string Signature { get; set; }

	public DateTime Timestamp { get; set; }

	public decimal Amount { get; set; }

	public PaymentStatus Status { get; set; }

	public string TransactionId { get; set; }

	public decimal? TipAmount { get; set; }

	public long? PaymentMark { get; set; }

	public string TerminalId { get; set; }

	public string Uid { get; set; }
}

public class UploadFileResponse : CommonResponse
{
	public string UploadUrl { get; set; }
}

public class UploadFileRequest : CommonRequest
{
	public UploadFileRequest(string externalsystemid) : base(externalsystemid) { }

	/// <summary>
	/// Reads the local file size at construction; FileIdentifier is the ShortDescription of the
	/// enum attribute on the file's identifier. InstanceNumber and DocumentId are left at their
	/// defaults.
	/// </summary>
	public UploadFileRequest(FileDetails fileDetails, string externalSystemId)
	{
		FileName = fileDetails.LocalFilename;
		FileSize = fileDetails.GetLocalFileSize();
		this.externalSystemId = externalSystemId;

		FileIdentifier =
			fileDetails.Identifier.GetEnumAttrCommon<FileIdentifierEnum>().ShortDescription;
	}

	public string FileIdentifier { get; set; }

	public int InstanceNumber { get; set; }

	public string FileName { get; set; }

	public long FileSize { get; set; }

	public Guid DocumentId { get; set; }

	public string DocumentExternalId { get; set; }
}
