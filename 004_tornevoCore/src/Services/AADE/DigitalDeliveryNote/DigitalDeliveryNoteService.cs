/*
 * Wraps an injected delivery-note API client behind validated, Result-returning operations.
 * Register, confirm, reject and group-QR each follow the same path: a private validator fills a
 * Result, errors return it with no Object, a false tryToSync returns an unsynced success without
 * calling the API, and otherwise a private Sync helper builds the request whose response fields
 * are copied into a result marked IsSyncedWithAADE. The two read operations check their input
 * inline and call the client directly, with no skip flag. Exceptions are caught and stored on the
 * Result instead of propagating.
 */
using System;
using System.Threading.Tasks;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.External.AADE.DDN;
using tornevo.Core.Services.AADE.DigitalClient.Validation;
using tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration;
using TransportDetailType = tornevo.Core.ORM.Model.External.AADE.DDN.TransportDetailType;

namespace tornevo.Core.Services.AADE.DigitalDeliveryNote {
    /// <summary>
    /// Digital Delivery Note Service - implementation for AADE Digital Delivery Note integration
    /// Implements CRUD-like operations: Register (Create) and Confirm (Update)
    /// </summary>
    public class DigitalDeliveryNoteService : IDigitalDeliveryNoteService {
        /// <summary>
        /// The only state the service holds; it is set once in the constructor and shared by every
        /// call.
        /// </summary>
        private readonly Integration.IAADEDigitalDeliveryNoteAPI _aadeAPI;


        public DigitalDeliveryNoteService(Integration.IAADEDigitalDeliveryNoteAPI aadeAPI) {
            // Rejecting null here is what lets every operation and Sync helper call the client
            // without its own null check.
            _aadeAPI = aadeAPI ?? throw new ArgumentNullException(nameof(aadeAPI));
        }

        // ==================== CREATE (Register) ====================

        #region RegisterTransfer

        public async Task<Result<DDNRegisterTransferResult>> RegisterTransfer(RegisterTransferData data, UserInfo userInfo = null, bool tryToSync = true) {
            // The Result is the single return channel: validation errors, API errors and caught
            // exceptions all end up in it, so callers must inspect it rather than rely on
            // exceptions.
            var r = new Result<DDNRegisterTransferResult>();

            try {
                var validation = ValidateRegisterInput(data);
                // Check merges the validator's errors into r, so on invalid input the caller gets
                // errors with Object still null, unlike an API failure, which also sets an
                // unsynced Object.
                if (r.Check(validation).HasErrors) return r;

                // Starting as unsynced means every early return below reports IsSyncedWithAADE
                // false unless the final block runs.
                var result = new DDNRegisterTransferResult { IsSyncedWithAADE = false };

                // With tryToSync false the call succeeds with no errors but leaves TransferMark
                // and StatusCode unset, so a caller cannot treat success as registration.
                if (!tryToSync) {
                    result.Message = "Validation passed (AADE sync skipped)";
                    r.Object = result;
                    return r;
                }

                var res_aade = await SyncWithAADE(data);
                if (r.Check(res_aade).HasErrors) {
                    // ErrorsToString is read after Check has copied the API errors into r, so the
                    // message contains them.
                    result.Message = $"RegisterTransfer failed: {r.ErrorsToString}";
                    r.Object = result;
                    return r;
                }

                // If the API result has no Object or Response, this dereference throws and the
                // catch below records it, leaving r.Object unset.
                var response = res_aade.Object.Response;
                result.TransferMark = response.TransferMark;
                // The null-conditional keeps a missing status code as null rather than throwing.
                result.StatusCode = response.StatusCode?.ToString();
                result.IsSyncedWithAADE = true;
                result.Message = "RegisterTransfer completed successfully";
                r.Object = result;
            }
            catch (Exception ex) {
                // Anything thrown by validation, request building or the awaited API call lands
                // here as an error on r instead of escaping the task.
                r.AddException("Unexpected error in RegisterTransfer", ex);
            }

            return r;
        }

        #endregion

        // ==================== UPDATE (Confirm) ====================

        #region ConfirmDeliveryOutcome

        public async Task<Result<DDNConfirmDeliveryOutcomeResult>> ConfirmDeliveryOutcome(ConfirmDeliveryOutcomeData data, UserInfo userInfo = null, bool tryToSync = true) {
            // Same flow as RegisterTransfer, but validated by ValidateConfirmInput and yielding a
            // DeliveryOutcomeMark.
            var r = new Result<DDNConfirmDeliveryOutcomeResult>();

            try {
                var validation = ValidateConfirmInput(data);
                if (r.Check(validation).HasErrors) return r;

                // Left unsynced so the skip and failure returns both report no AADE confirmation.
                var result = new DDNConfirmDeliveryOutcomeResult { IsSyncedWithAADE = false };

                if (!tryToSync) {
                    result.Message = "Validation passed (AADE sync skipped)";
                    r.Object = result;
                    return r;
                }

                // The helper forwards the outcome and packaging unchanged, so only what
                // ValidateConfirmInput checked is guaranteed.
                var res_aade = await SyncConfirmWithAADE(data);
                if (r.Check(res_aade).HasErrors) {
                    result.Message = $"ConfirmDeliveryOutcome failed: {r.ErrorsToString}";
                    r.Object = result;
                    return r;
                }

                var response = res_aade.Object.Response;
                result.DeliveryOutcomeMark = response.DeliveryOutcomeMark;
                result.StatusCode = response.StatusCode?.ToString();
                result.IsSyncedWithAADE = true;
                result.Message = "ConfirmDeliveryOutcome completed successfully";
                r.Object = result;
            }
            catch (Exception ex) {
                r.AddException("Unexpected error in ConfirmDeliveryOutcome", ex);
            }

            return r;
        }

        #endregion

        // ==================== REJECT ====================

        #region RejectDeliveryNote

        public async Task<Result<DDNRejectDeliveryNoteResult>> RejectDeliveryNote(RejectDeliveryNoteData data, UserInfo userInfo = null, bool tryToSync = true) {
            // Same flow again, using the QrUrl-or-InvoiceMark rule in ValidateRejectInput and
            // yielding a RejectMark.
            var r = new Result<DDNRejectDeliveryNoteResult>();

            try {
                var validation = ValidateRejectInput(data);
                if (r.Check(validation).HasErrors) return r;

                var result = new DDNRejectDeliveryNoteResult { IsSyncedWithAADE = false };

                if (!tryToSync) {
                    result.Message = "Validation passed (AADE sync skipped)";
                    r.Object = result;
                    return r;
                }

                // Reaches the API only after exactly one of QrUrl or InvoiceMark passed
                // validation.
                var res_aade = await SyncRejectWithAADE(data);
                if (r.Check(res_aade).HasErrors) {
                    result.Message = $"RejectDeliveryNote failed: {r.ErrorsToString}";
                    r.Object = result;
                    return r;
                }

                var response = res_aade.Object.Response;
                result.RejectMark = response.RejectMark;
                result.StatusCode = response.StatusCode?.ToString();
                result.IsSyncedWithAADE = true;
                result.Message = "RejectDeliveryNote completed successfully";
                r.Object = result;
            }
            catch (Exception ex) {
                r.AddException("Unexpected error in RejectDeliveryNote", ex);
            }

            return r;
        }

        #endregion

        // ==================== GROUP QR CODE ====================

        #region GenerateGroupQRCode

        public async Task<Result<DDNGenerateGroupQRCodeResult>> GenerateGroupQRCode(GenerateGroupQRCodeData data, UserInfo userInfo = null, bool tryToSync = true) {
            var r = new Result<DDNGenerateGroupQRCodeResult>();

            try {
                var validation = ValidateGenerateGroupQRCodeInput(data);
                if (r.Check(validation).HasErrors) return r;

                var result = new DDNGenerateGroupQRCodeResult { IsSyncedWithAADE = false };

                if (!tryToSync) {
                    result.Message = "Validation passed (AADE sync skipped)";
                    r.Object = result;
                    return r;
                }

                var res_aade = await SyncGenerateGroupQRCodeWithAADE(data);
                if (r.Check(res_aade).HasErrors) {
                    result.Message = $"GenerateGroupQRCode failed: {r.ErrorsToString}";
                    r.Object = result;
                    return r;
                }

                // This response is not wrapped in a Response document, so fields are read straight
                // from Object and StatusCode is copied without conversion.
                var resp = res_aade.Object;
                result.GroupQrUrl = resp.GroupQrUrl;
                result.QrUrlsCount = resp.QrUrlsCount;
                result.ExpiresAt = resp.ExpiresAt;
                result.StatusCode = resp.StatusCode;
                result.IsSyncedWithAADE = true;
                result.Message = "GenerateGroupQRCode completed successfully";
                r.Object = result;
            }
            catch (Exception ex) {
                r.AddException("Unexpected error in GenerateGroupQRCode", ex);
            }
            return r;
        }

        #endregion
        // ==================== READ (GET) ====================

        #region RequestGroupQRDetails

        public async Task<Result<DDNRequestGroupQRDetailsResult>> RequestGroupQRDetails(RequestGroupQRDetailsData data, UserInfo userInfo = null) {
            var r = new Result<DDNRequestGroupQRDetailsResult>();

            try {
                // Unlike the validators, which use IsNullOrEmpty, a whitespace-only GroupId is
                // rejected here too.
                if (data == null || string.IsNullOrWhiteSpace(data.GroupId)) {
                    r.AddError("GroupId is required");
                    return r;
                }
                var request = new RequestGroupQRDetailsRequest { GroupId = data.GroupId };
                // No tryToSync switch exists on this read, so valid input always calls the API.
                var res_aade = await _aadeAPI.RequestGroupQRDetails(request);
                if (r.Check(res_aade).HasErrors) {
                    // On API failure the caller gets errors plus an unsynced result with no
                    // Message.
                    r.Object = new DDNRequestGroupQRDetailsResult { IsSyncedWithAADE = false };
                    return r;
                }
                var resp = res_aade.Object;
                // The response's QrUrl member feeds the result's QrUrls.
                r.Object = new DDNRequestGroupQRDetailsResult {
                    QrUrls = resp.QrUrl,
                    QrUrlsCount = resp.QrUrlsCount,
                    CreatorVat = resp.CreatorVat,
                    ExpiresAt = resp.ExpiresAt,
                    StatusCode = resp.StatusCode,
                    IsSyncedWithAADE = true,
                    Message = "RequestGroupQRDetails completed successfully"
                };
            }
            catch (Exception ex) {
                r.AddException("Unexpected error in RequestGroupQRDetails", ex);
            }
            return r;
        }

        #endregion
        // ==================== STATUS (GET) ====================

        #region GetDeliveryNoteStatus

        public async Task<Result<DDNGetStatusResult>> GetDeliveryNoteStatus(long mark, string issuerVatNumber = null, UserInfo userInfo = null) {
            var r = new Result<DDNGetStatusResult>();

            try {
                // A mark of 0 or below, for example 0 or -5, returns an error without calling the
                // API.
                if (mark <= 0) {
                    r.AddError("Mark must be a positive number");
                    return r;
                }

                // issuerVatNumber is passed through as given, including null.
                var request = new GetDeliveryNoteStatusRequest {
                    Mark = mark,
                    IssuerVatNumber = issuerVatNumber
                };

                // As with the group-QR read, there is no sync switch here.
                var res_aade = await _aadeAPI.GetDeliveryNoteStatus(request);
                if (r.Check(res_aade).HasErrors) {
                    r.Object = new DDNGetStatusResult { IsSyncedWithAADE = false };
                    return r;
                }

                var resp = res_aade.Object;
                r.Object = new DDNGetStatusResult {
                    InvoiceMark = resp.InvoiceMark,
                    Status = resp.Status,
                    DispatchTimestamp = resp.DispatchTimestamp,
                    LifecycleHistory = resp.LifecycleHistory,
                    IsSyncedWithAADE = true,
                    Message = "GetDeliveryNoteStatus completed successfully"
                };
            }
            catch (Exception ex) {
                r.AddException("Unexpected error in GetDeliveryNoteStatus", ex);
            }

            return r;
        }

        #endregion

        // ==================== VALIDATION HELPERS ====================

        #region RegisterTransfer Validation

        private Result ValidateRegisterInput(RegisterTransferData data) {
            // Only a null argument stops early; otherwise every failed rule adds its own error, so
            // one call can report several problems at once.
            var r = new Result();

            if (data == null) {
                r.AddError("RegisterTransferData cannot be null");
                return r;
            }

            if (string.IsNullOrEmpty(data.QrUrl))
                r.AddError("QrUrl is required");

            if (string.IsNullOrEmpty(data.VehicleNumber))
                r.AddError("VehicleNumber is required");

            // Accepts the inclusive range 1 to 7: 1 and 7 pass, 0 and 8 each add an error quoting
            // the value.
            if (data.TransportType < 1 || data.TransportType > 7)
                r.AddError($"TransportType must be 1–7 (got {data.TransportType})");

            if (string.IsNullOrEmpty(data.CarrierVatNumber))
                r.AddError("CarrierVatNumber is required");

            return r;
        }

        #endregion

        #region ConfirmDeliveryOutcome Validation

        /// <summary>
        /// The outcome itself is not range-checked; only PARTIAL changes which packaging is
        /// required.
        /// </summary>
        private Result ValidateConfirmInput(ConfirmDeliveryOutcomeData data) {
            var r = new Result();

            if (data == null) {
                r.AddError("ConfirmDeliveryOutcomeData cannot be null");
                return r;
            }

            if (string.IsNullOrEmpty(data.QrUrl))
                r.AddError("QrUrl is required");

            // For PARTIAL, a null or empty packaging array fails; other outcomes may omit
            // packaging entirely.
            if (data.Outcome == DeliveryOutcomeType.PARTIAL) {
                if (data.DeliveredPackaging == null || data.DeliveredPackaging.Length == 0)
                    r.AddError("DeliveredPackaging is required when Outcome is PARTIAL");
            }

            // Entries are checked whenever packaging is present, whatever the outcome; an entry
            // with type 9 and quantity 0 adds two errors.
            if (data.DeliveredPackaging != null) {
                foreach (var pkg in data.DeliveredPackaging) {
                    if (pkg.PackagingType < 1 || pkg.PackagingType > 6)
                        r.AddError($"PackagingType must be 1–6 (got {pkg.PackagingType})");

                    if (pkg.Quantity <= 0)
                        r.AddError($"Quantity must be greater than 0 (got {pkg.Quantity})");
                }
            }

            return r;
        }

        #endregion

        #region Group QR Validation

        /// <summary>
        /// Returns an error list only; the URLs themselves are forwarded unchanged by
        /// SyncGenerateGroupQRCodeWithAADE.
        /// </summary>
        private Result ValidateGenerateGroupQRCodeInput(GenerateGroupQRCodeData data) {
            var r = new Result();

            if (data == null) {
                r.AddError("GenerateGroupQRCodeData cannot be null");
                return r;
            }

            // A single URL or an empty array adds one error and skips the per-entry check, because
            // the else branch is not reached.
            if (data.QrUrls == null || data.QrUrls.Length < 2)
                r.AddError("At least two QR URLs are required");
            else {
                foreach (var qr in data.QrUrls) {
                    // Each blank entry adds its own copy of this message, so three blanks give
                    // three identical errors.
                    if (string.IsNullOrWhiteSpace(qr)) r.AddError("QR URL entries must not be empty");
                }
            }

            return r;
        }

        #endregion
        #region ConfirmDeliveryOutcome AADE Sync
        /// <summary>
        /// The packaging array is assigned by reference, so the request shares the caller's array
        /// rather than a copy.
        /// </summary>
        private async Task<Result<DDNResponseDoc<ConfirmDeliveryOutcomeResponse>>> SyncConfirmWithAADE(ConfirmDeliveryOutcomeData data) {
            var request = new ConfirmDeliveryOutcomeRequest {
                QrUrl = data.QrUrl,
                Outcome = data.Outcome,
                DeliveredWithoutRecipient = data.DeliveredWithoutRecipient,
                DeliveredPackaging = data.DeliveredPackaging
            };

            return await _aadeAPI.ConfirmDeliveryOutcome(request);
        }
        #endregion

        #region RejectDeliveryNote Validation

        /// <summary>
        /// RejectionReason is not checked, so any value, including null, reaches the API.
        /// </summary>
        private Result ValidateRejectInput(RejectDeliveryNoteData data) {
            var r = new Result();

            if (data == null) {
                r.AddError("RejectDeliveryNoteData cannot be null");
                return r;
            }

            // Either QrUrl or InvoiceMark is required (mutually exclusive)
            if (string.IsNullOrEmpty(data.QrUrl) && !data.InvoiceMark.HasValue)
                r.AddError("Either QrUrl or InvoiceMark is required");

            // Both present fails: a non-empty QrUrl together with InvoiceMark 5 gives this error.
            if (!string.IsNullOrEmpty(data.QrUrl) && data.InvoiceMark.HasValue)
                r.AddError("Provide either QrUrl or InvoiceMark, not both");

            // The lifted comparison only applies when a mark is present; InvoiceMark 0 with no
            // QrUrl passes the first rule but fails here.
            if (data.InvoiceMark.HasValue && data.InvoiceMark <= 0)
                r.AddError("InvoiceMark must be a positive number");

            return r;
        }

        #endregion
        /// <summary>
        /// Both identifiers are copied even though validation allows only one; the unset one
        /// travels as empty or null.
        /// </summary>
        private async Task<Result<DDNResponseDoc<RejectDeliveryNoteResponse>>> SyncRejectWithAADE(RejectDeliveryNoteData data) {
            var request = new RejectDeliveryNoteRequest {
                QrUrl = data.QrUrl,
                InvoiceMark = data.InvoiceMark,
                RejectionReason = data.RejectionReason
            };

            return await _aadeAPI.RejectDeliveryNote(request);
        }

        /// <summary>
        /// Receives only input that passed ValidateGenerateGroupQRCodeInput, so the array has at
        /// least two non-blank entries.
        /// </summary>
        private async Task<Result<GenerateGroupQRCodeAadeResponse>> SyncGenerateGroupQRCodeWithAADE(GenerateGroupQRCodeData data) {
            var request = new GenerateGroupQRCodeRequest {
                QrUrls = data.QrUrls
            };

            return await _aadeAPI.GenerateGroupQRCode(request);
        }

        private async Task<Result<DDNResponseDoc<RegisterTransferResponse>>> SyncWithAADE(RegisterTransferData data) {
            // Location stays null unless both coordinates are present; a latitude without a
            // longitude is dropped rather than reported as an error.
            LocationType location = null;
            if (data.Latitude.HasValue && data.Longitude.HasValue)
                location = new LocationType {
                    Latitude = data.Latitude,
                    Longitude = data.Longitude
                };

            // PNumber and TimeStamp are not validated, so they are sent exactly as supplied.
            var request = new RegisterTransferRequest {
                QrUrl = data.QrUrl,
                TransportDetail = new TransportDetailType {
                    VehicleNumber = data.VehicleNumber,
                    TransportType = data.TransportType,
                    CarrierVatNumber = data.CarrierVatNumber,
                    PNumber = data.PNumber,
                    TimeStamp = data.TimeStamp,
                    Location = location
                }
            };

            // The awaited Result is returned as is; RegisterTransfer decides what counts as
            // failure from its errors.
            return await _aadeAPI.RegisterTransfer(request);
        }
    }
}
