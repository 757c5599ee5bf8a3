/*
 * Manages one fiscal box connection through a wrapped AlgoBox device object: connecting, pairing
 * EFTPOS terminals with the box, and issuing, closing, listing and cancelling payment tokens.
 * ConnectDevice has to succeed first, because nearly every other call takes the box address from
 * the stored connection, and Validate rejects calls while there is none. Pairing finds or claims
 * an EFTPOS slot on the box and checks its configuration. On a forced init it exchanges keys, and
 * the resulting MAC key and check value are kept as "MacKey:Checksum" in the environment secret
 * store and in the in-memory MacKeyKcv cache. Most token methods wrap each box call in a Result
 * and turn exceptions into result errors, and a nested helper computes a Triple DES CBC MAC over a
 * message.
 */
#nullable disable warnings
using System.Security.Cryptography;
using System.Text;
using System.ArrayExtensions;
using Tlk.API.Security.Storage;
using tornevo.Core.API;
using tornevo.Core.API.External.FiscalBox;
using tornevo.Core.ProviderService.NSPs.Raiffeisen.Box;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.Networking;
using tornevo.Core.Model.POS;
using static tornevo.Core.Configuration;

namespace tornevo.Core.SignBox.AlgoBox
{
    /// <summary>
    /// AlgoBox fiscal device manager implementation.
    /// </summary>
    public class AlgoBoxManager : IFiscalBoxManager
    {
        ///<summary>Underlying AlgoBox device instance</summary>
        private readonly AlgoBox _box;

        ///<summary>Endpoint of the connected fiscal box</summary>
        public NetworkEndPoint FiscalBoxEndpoint { get => Connected?.NetIP; }

        /// <summary>Current connection attempt to a fiscal box</summary>
        private BoxAttempt Connected { get; set; }

        /// <summary>MAC keys and their key check values (KCV) for each Terminal ID</summary>
        public Dict<string> MacKeyKcv { get; private set; }

        ///<summary>Primary console output for fiscal box operations</summary>
        public static AnsiConsoleOut Out { get => Configuration.ConsoleOut; }

        /// <summary>
        /// The device object can be passed in, for example a prepared or substitute instance;
        /// otherwise a fresh AlgoBox is created. MacKeyKcv always starts empty, so a new manager
        /// has no cached session keys until EnsureSessionKey loads or stores one.
        /// </summary>
        public AlgoBoxManager(AlgoBox box = null)
        {
            _box = box ?? new AlgoBox();
            MacKeyKcv = new Dict<string>();
        }

        #region Network API Methods
        /// <summary>Try to connect to a specific fiscal box and get a Connected result</summary>
        public Result<BoxAttempt> ConnectDevice(string fiscalBoxIp = null)
        {
            Result<BoxAttempt> result = new Result<BoxAttempt>();
            // With no argument the address of the current connection is reused, so calling
            // ConnectDevice() again reconnects to the same box. If nothing is connected yet and no
            // IP is given, the method reports an error instead.
            fiscalBoxIp ??= FiscalBoxEndpoint?.ToString(); // use already connected IP if exists and no other is set
            if (fiscalBoxIp != null)
            {
                _box.ActivateDebug(false);
                Result<BoxAttempt> res_connect = _box.ConnectDevice(fiscalBoxIp);
                // On failure the method returns before assigning Connected, so an earlier
                // successful connection stays in place and FiscalBoxEndpoint keeps pointing at it.
                if (result.Check(res_connect).HasErrors) return result;
                // This assignment is what every later Validate call depends on, since it checks
                // both Connected and the endpoint derived from it.
                Connected = res_connect.Object;
            }
            else if (fiscalBoxIp == null) result.AddError("Fiscal box IP address is not set.");
            return result;
        }
        #endregion


        #region Eftpos Retail API Methods
        /// <summary>Associates a POSTerminal with a fiscal box</summary>
        /// <param name="forceInit">Should be set only on the first call to this method, when pairing POS terminal with the fiscal box</param>
        /// <param name="fiscalBoxEndpoint">IP address of the fiscal box</param>
        public async Task<Result<FiscalBoxBindingInfo>> BindEftposTerminal(POSTerminal posterminal, bool forceInit, bool initializeKeys = false, NetworkEndPoint fiscalBoxEndpoint = null)
        {
            Result<FiscalBoxBindingInfo> result = new Result<FiscalBoxBindingInfo>();
            // A non-positive ExternalSystemIndex means the terminal has no EFTPOS slot number yet.
            // The lookup writes the found slot number into the terminal object, so Validate below
            // then sees a positive number.
            if (posterminal.ExternalSystemIndex <= 0)
                if (result.Check(FindTheIndexInFHMAS(posterminal)).HasErrors) return result;
            // With requirePosIp false, Validate only checks that a box is connected and that the
            // EFTPOS number is positive; a missing POS IP does not stop binding here.
            var res_val = await Validate(posterminal, false, true); if (!result.Check(res_val)) return result;

            // Validate has already confirmed a connection, so the endpoint is not null at this
            // point.
            string boxIp = FiscalBoxEndpoint.ToString();
            string terminalId = posterminal.TerminalId;
            short eftposNumber = posterminal.ExternalSystemIndex;
            NetworkEndPoint eftposip = posterminal.IPAddress ?? new NetworkEndPoint("0.0.0.0", 4000);

            // The box serial is read with force set to true, and it becomes the FiscalSerialNumber
            // of the binding info built below.
            Result<string> res_boxsernum = GetEcrId(true, boxIp);
            if (result.Check(res_boxsernum).HasErrors) return result;

            string boxSerialNumber = res_boxsernum.Object;

            // When nothing is cached and no forced init was asked for, the stored MAC key for this
            // terminal is loaded from the secret store into the cache first.
            if (MacKeyKcv is not null && !MacKeyKcv.Any() && !forceInit) // lookup by terminalId in the environment store
                await EnsureSessionKey(terminalId, false);
            // Because && binds tighter than ||, the user is asked about a master key init only
            // when the cache is empty; answering Yes turns this call into a forced pairing.
            if (MacKeyKcv is null || !MacKeyKcv.Any() && Configuration.Out.ShowQuestion("Init Master Key?", OutChoices.YesNo) == OutResult.Yes)
                forceInit = true;

            try
            {
                // The expected binding has ConnectionType 0 and status Unpaired, and the box's
                // slot configuration is compared against it.
                FiscalBoxBindingInfo expected = GetFiscalBoxBinding(boxSerialNumber, terminalId, eftposNumber);
                Result<AlgoBox.GetInfoEsend> res_esend = _box.get_esend(boxIp);
                if (!forceInit)
                {
                    // The box's current settings for this slot are read to decide whether the
                    // terminal is already bound.
                    Result<EftposInfo> res_getposerp = _box.GetEftposTID(boxIp, eftposNumber);
                    if (result.Check(res_getposerp).HasErrors) return result;

                    var eftposinfo = res_getposerp.Object;
                    // All four fields must match, namely connection type 0, the exact "ip:port"
                    // string, the TID as description, and IsActive equal to 1; any difference
                    // falls through to reconfiguring the slot.
                    if (eftposinfo is not null
                        && eftposinfo.ConnectionType == expected.ConnectionType
                        && eftposinfo.IpAddressPort == eftposip.ToString()
                        && eftposinfo.Description == expected.TerminalId
                        && eftposinfo.IsActive == 1)
                    {
                        // A matching slot alone is not enough: a stored session key must also be
                        // readable, otherwise the terminal is treated as unverified.
                        Result<string> res_sesskey = await EnsureSessionKey(terminalId, false);

                        if (res_sesskey.Finished && res_sesskey.Object is not null)
                        {
                            // An already bound terminal is reported as a warning with status
                            // Paired, and the method returns early without touching the box
                            // configuration.
                            ResultItem resultitem = result.AddWarning("EFTPOS terminal is already bound.");
                            Out.LogInfo(resultitem.Message, "AlgoBox GetEftposTID results", OutBase.FromResultKind(resultitem.Kind));
                            expected.BindingStatus = BindingStatus.Paired;
                            result.Object = expected;
                            return result;
                        }
                    }

                    // From here the slot is rewritten with this terminal's address, TCP connection
                    // type, the TID as description and active flag 1, so the next verification can
                    // match.
                    expected.BindingStatus = BindingStatus.VerificationFailed;

                    EftposConfigRequest config = new EftposConfigRequest(boxIp)
                    {
                        BoxIp = boxIp,
                        IpAddressPort = eftposip.ToString(),
                        EftposNumber = eftposNumber,
                        ConnectionType = POLType.TCP,
                        IsActive = 1,
                        Description = terminalId
                    };
                    Result res_update = _box.UpdateEftposConfig(config);
                }

                /*** INITIAL EXCHANGE ***/
                if (forceInit &&  // fiscal message only on pairing
                    posterminal.IsPOSProtocol(tornevo.Core.ORM.Enums.POSProtocolType.EFTPOSRetail))
                {
                    Result<BindingStatus> res_pair = await PairECR_EFTPOS(boxIp, expected);
                    if (result.Check(res_pair).HasErrors) return result;
                    result.Object = expected;
                    // The binding status itself was set inside PairECR_EFTPOS on the same expected
                    // object, which is why expected is returned here.
                    result.Object.SessionKeyExchanged = true;
                }

            }
            catch (Exception exc)
            {
                // Exceptions from any box call are logged and added to the result, so callers
                // receive a failed result instead of an exception.
                tornevo.Core.Log.Exc(exc);
                result.AddException(exc);
            }
            return result;
        }
        #endregion

        #region ERP Protocol
        /// <summary>Env vars (secret) store</summary>
        private EnvironmentVariableStore EnvStore { get => Configuration.EnvironmentStore; }

        ///<param name="sessionValue">MacKey and KCV</param>
        ///<param name="remove">TRUE to force remove the value, also in secure store (EnvStore)</param>
        private async Task<Result<string>> EnsureSessionKey(string terminalId, bool remove, string sessionValue = null)
        {
            // The method works in three modes. With a session value and no remove flag it stores
            // the value. With remove it deletes the value. With neither it reads the value. Only
            // the read mode sets r.Object.
            Result<string> r = new Result<string>();
            // The secret store variable name is derived per terminal ID, so each terminal has its
            // own stored MAC key.
            string mackeyVarname = FiscalBoxPaymentOrchestrator.GetMacKeyStoreName(terminalId);
            if (sessionValue is not null && !remove) // see: PairECR_EFTPOS
            {
                // The value is "MacKey:Checksum" as built by PairECR_EFTPOS, and it is written to
                // the environment store as well as to the in-memory cache.
                Configuration.EnvironmentStore.Add(mackeyVarname, sessionValue, true, true);
                MacKeyKcv[terminalId] = sessionValue;
            }
            else if (remove) // <exchange key error>
            {
                // Removal deletes the value from the secure store as well, so a later read mode
                // returns whatever the store then yields for this name.
                await EnvStore.Delete(mackeyVarname, true);
                if (MacKeyKcv.ContainsKey(mackeyVarname))
                    MacKeyKcv.Remove(mackeyVarname);
            }
            else
            {
                // The value read from the secure store is cached and also returned, which
                // BindEftposTerminal uses to decide whether a terminal counts as already paired.
                r.Object = MacKeyKcv[mackeyVarname] = EnvStore.GetSecureValue(mackeyVarname);
            }
            return r;
        }

        /// <summary>Get constant Fiscal Box binding options</summary>
        /// <param name="boxSerialNumber">Returned by GetBoxSerialNumber method call</param>
        public FiscalBoxBindingInfo GetFiscalBoxBinding(string boxSerialNumber, string terminalId, short? eftposNumber = null)
        {
            // EftposNumber falls back to 0 when none is given, and ConnectionType is fixed at 0.
            // Every binding therefore starts as Unpaired and is compared against slot
            // configurations with connection type 0.
            return new FiscalBoxBindingInfo
            {
                FiscalSerialNumber = boxSerialNumber,
                TerminalId = terminalId,
                EftposNumber = eftposNumber ?? 0,
                ConnectionType = 0,
                BindingStatus = BindingStatus.Unpaired
            };
        }

        /// <summary>
        /// PAIR ECR & EFTPOS
        /// 1) initiates the exchange of keys between the EFTPOS payment terminal and the fiscal device.
        /// 2) refreshes the added EftposNumber config in the fiscal box
        /// </summary>
        /// <param name="boxIp">Fiscal box IP address, null to use the connected one</param>
        public async Task<Result<BindingStatus>> PairECR_EFTPOS(string boxIp, FiscalBoxBindingInfo expected)
        {
            FiscalMessage fiscalKeys = null;
            boxIp ??= FiscalBoxEndpoint?.ToString();
            // The result starts as Unkown and keeps that value when the box returns no message or
            // fails with an error other than a duplicate EFTPOS ID.
            Result<BindingStatus> result = new Result<BindingStatus>() { Object = BindingStatus.Unkown };
            string terminalId = expected.TerminalId;
            short eftposNumber = expected.EftposNumber;

            EftposErpRequest eftposreq = new EftposErpRequest()
            {
                BoxIp = boxIp,
                EftposNumber = eftposNumber,
                RequestType = POLType.TCP,
                PrintSummary = 0,
                TerminalId = terminalId
            };
            // One box call does both things: it registers the slot's ERP settings and returns the
            // fiscal message that carries the exchanged keys.
            Result<string> res_setposerp = _box.setEFTPOS_ERP(eftposreq);

            if (result.Check(res_setposerp).HasErrors)
            {
                // Known error: duplicate eftpos id
                if (FiscalBoxPaymentOrchestrator.GetErrorCategory(res_setposerp) == FiscalBoxError.DuplicateEftposId)
                {
                    // Duplicate: we likely already paired and have the token
                    result.Object = expected.BindingStatus = BindingStatus.AlreadyPaired;
                }
                return result;
            }

            string message = res_setposerp.Object;
            if (message is not null)
            {
                Result<FiscalMessage> res_keys = FiscalMessageParser.Parse(message);
                // The message is parsed into a FiscalMessage, and its MacKey and Checksum fields
                // are taken only when parsing finished and produced an object.
                if (result.Check(res_keys).Finished && (fiscalKeys = res_keys.Object) is not null)
                {
                    // The list patterns require both fields to be non-null and non-empty. A
                    // message with only one of them is recorded as KeysExchangeFailed, and nothing
                    // is stored.
                    if (fiscalKeys.MacKey is not null and not [] && fiscalKeys.Checksum is not null and not [])
                    {
                        // MacKey "K1" and Checksum "C1" give the stored value "K1:C1", which is
                        // the format EnsureSessionKey keeps per terminal.
                        var sessionValue = fiscalKeys.MacKey + ":" + fiscalKeys.Checksum;
                        await EnsureSessionKey(terminalId, false, sessionValue);
                        expected.BindingStatus = BindingStatus.Paired;
                    }
                    else expected.BindingStatus = BindingStatus.KeysExchangeFailed;
                }
                else
                {
                    result.AddError("Failed to parse fiscal message.");
                    expected.BindingStatus = BindingStatus.KeysExchangeFailed;
                }
                // The returned status always mirrors expected.BindingStatus, so callers can read
                // it from either place.
                result.Object = expected.BindingStatus;
            }

            return result;
        }
        #endregion


        #region Token Management Methods (Issue/Close/Cancel Eftpos Retail Token)
        ///<summary>Retreives the global box serial, used as internal legacy PUBK ID</summary>
        ///<param name="boxIp">Fiscal box IP address; the connected one is used if NULL</param>
        public Result<string> GetEcrId(bool force, string boxIp = null)
        {
            boxIp ??= FiscalBoxEndpoint?.ToString();
            // Without an explicit or connected address the device is never queried; a result built
            // from the message is returned.
            return boxIp is null ? new("Fiscal box IP address is not set.") : _box.GetBoxSerialNumber(force, boxIp);
        }

        /// <summary>Determine the EFTPOS number from the Terminal ID</summary>
        ///<param name="posTerminal">Needs: StoreCode, OperatingUnitCode, TerminalId(=TID), ExternalSystemIndex=EftPos number in FHMAS</param>
        private Result<EftposInfo> FindTheIndexInFHMAS(POSTerminal posTerminal)
        {
            string tid = posTerminal.TerminalId;
            Out.LogInfo($"Looking for an EFTPOS number in FHMAS for TID {tid}.", "AlgoBox GetEftposTID results", DialogType.Information);

            Result<EftposInfo> res = new Result<EftposInfo>();

            // Search for EFTPosID by Description
            for (short i = 1; i <= 10; i++)
            {
                // This dereferences the connected endpoint, so a connection must exist before
                // BindEftposTerminal calls this lookup.
                Result<EftposInfo> res_getposerp = _box.GetEftposTID(FiscalBoxEndpoint.ToString(), i);
                var info = res_getposerp.Object;
                if (info is not null)
                {
                    if (info.Description == tid)
                    {
                        res.Object = info;
                        break;
                    }
                    else if (string.IsNullOrEmpty(info.Description) || info.IsActive == 0)
                    {
                        // A claimed free slot only gets the TID in the local copy; the box itself
                        // is reconfigured later by UpdateEftposConfig in BindEftposTerminal.
                        info.Description = tid;
                        res.Object = info;
                        break;
                    }
                }
                if (res.Object is not null) break;
            }

            var eftposInfo = res.Object;
            if (eftposInfo is not null)
            {
                // The slot number is written back into the caller's terminal object, which later
                // steps read as the EFTPOS number.
                posTerminal.ExternalSystemIndex = eftposInfo.EftposNumber;
                Out.LogInfo($"EFTPOS number assigned to {eftposInfo.EftposNumber} " + $"for TID {tid}.", "AlgoBox GetEftposTID results", DialogType.Success);
            }
            else res.AddError($"Failed to find an EFTPOS number for TID {tid}.");
            return res;
        }

        ///<summary>Performs the ECR Z-Report on the fiscal box</summary>
        public Result CloseDay()
        {
            // The Z-report is sent to the current connection's endpoint with no Validate step
            // first.
            Result result = _box.MakeZReport(new BoxBaseRequest(FiscalBoxEndpoint), true);
            return result;
        }


        /// <summary>Ensure min POSTerminal ERP config is set for the fiscal box operation</summary>
        ///<param name="posterminal">Needs: StoreCode, OperatingUnitCode, TerminalId(=TID), ExternalSystemIndex=EftPos number in FHMAS</param>
        private async Task<ResultItem> Validate(POSTerminal posterminal = null, bool requirePosIp = false, bool askifmissing = false)
        {
            // Validate returns null when every check passes, and an error ResultItem otherwise.
            // Callers hand that item to Result.Check.
            NetworkEndPoint newPosIp_validated = null;
            short? eftposNumber = posterminal?.ExternalSystemIndex;
            string msg = null;
            // Without a connection the method stops here, before any terminal checks, and
            // askifmissing has no effect.
            if (Connected is null || FiscalBoxEndpoint is null)
            {
                msg = "Fiscal box IP address is not set. Try to connect first (ConnectDevice) ...";
            }
            if (msg is not null)
            {
                Log.WriteLine(msg);
                return new ResultItem(msg, kind: ResultItemKindEnum.Error); 
            }

            if (posterminal is not null)
            {
                if (requirePosIp && posterminal.IPAddress is null)
                {
                    msg = "POS terminal IP address is not set.";
                    if (askifmissing)
                    {
                        var res_input_ip = await Configuration.Out.ShowInputBox(new[] { "Set POS terminal IP address for `" + posterminal.CashRegisterId + "`", "Terminal Id: " + posterminal.TerminalId }.ToTextLines(), "0.0.0.0:0");
                        // The input is stored on the terminal only if it parses as an IP and port;
                        // an unparsable or cancelled entry leaves IPAddress null.
                        if (res_input_ip is not null and var newPosIp && (newPosIp_validated = NetworkEndPoint.ParseIP_Port(newPosIp)) is not null)
                        {
                            posterminal.IPAddress = newPosIp_validated;
                        }
                    }
                }
                else if (eftposNumber <= 0) msg = "EFTPOS number is not set. ";
            }
            if (msg is not null)
            {
                Out.LogInfo(msg);
                Log.WriteLine(msg);
                return new ResultItem(msg, kind: ResultItemKindEnum.Error);
            }
            return null;
        }

        /// <summary>Cancels the given token if the fiscal box still lists it for the terminal</summary>
        /// <param name="terminalId">TerminalId of a specific POSTerminal (EFTPOS terminal)</param>
        /// <param name="eCRToken">Token to clean up</param>
        public async Task<Result<bool>> CleanUpToken(string terminalId, EcrToken eCRToken)
        {
            Result<bool> result = new Result<bool>();
            // The listing is filtered by this token's DocumentGuid, and cancellation is attempted
            // only when the listing call finished.
            var res_list = await _box.ListTokens(FiscalBoxEndpoint.ToString(), terminalId, eCRToken.DocumentGuid);
            if (result.Check(res_list).HasErrors) return result;
            if (res_list.Finished)
            {
                // Cancellation reuses the full token data through CancelTokenInner, so the box
                // receives the original document fields.
                var res_cancel = CancelTokenInner(terminalId, eCRToken);
                if (result.Check(res_cancel).HasErrors) return result;
            }
            return result;
        }

        public Result<bool> CancelTokenInner(string terminalId, EcrToken eCRToken)
        { 
            Result<bool> result = new Result<bool>();
            // The request is rebuilt from the stored EcrToken. FiscalBoxEndpoint is dereferenced
            // here, so the manager must be connected, because this method runs no Validate step.
            var cancelRes = _box.CancelToken(new TokenRequest
            {
                BoxIp = FiscalBoxEndpoint.ToString(),
                DocumentGuid = eCRToken.DocumentGuid,
                Amount = decimal.Parse(eCRToken.Amount, english_culture) / 100,
                DocumentCode = eCRToken.DocumentCode,
                OperatorNumber = eCRToken.OperatorNumber,
                TerminalId = terminalId,
                TransactionType = eCRToken.TransactionType,
                DocumentNumber = eCRToken.DocumentNumber
            });

            if (result.Check(cancelRes).HasErrors) return result;
            // True is set only when the box call reported no errors.
            result.Object = true;
            return result;
        }


        /// <summary>Cancels all tokens for a specific terminal</summary>
        /// <param name="terminalId">TerminalId of a specific POSTerminal (EFTPOS terminal)</param>
        public async Task<Result<Dict<bool>>> CleanUpTokens(string terminalId)
        {
            Result<Dict<bool>> result = new Result<Dict<bool>>();
            result.Object = new Dict<bool>();

            // ListToken runs Validate, so a missing connection ends the cleanup here with that
            // error.
            Result<List<FiscalBoxToken>> existingTokens = await ListToken(terminalId);
            if (result.Check(existingTokens).HasErrors) return result;
            // An empty or missing token list is a warning rather than an error, and the returned
            // dictionary stays empty.
            if (existingTokens.Object == null || existingTokens.Object.Count == 0)
            {
                result.AddWarning("No tokens found to clean up.");
                return result;
            }

            // Confirm with the user
            if (Configuration.Out.ShowQuestion($"Found {existingTokens.Object.Count} tokens. Do you want to cancel them?", OutChoices.YesNo) == OutResult.No)
            {
                result.UserCancelled = true;
                result.AddWarning("Operation cancelled by user.");
                return result;
            }
            foreach (var token in existingTokens.Object)
            {
                string id = token.ECRToken.DocumentGuid;
                 
                // Each DocumentGuid is recorded as false before the cancel and switched to true
                // only after it succeeds.
                result.Object.Add(id, false);
                var resCancel = CancelTokenInner(terminalId, token.ECRToken);
                // The loop stops at the first failed cancel. With three tokens where the second
                // fails, the dictionary holds {g1: true, g2: false}, and g3 is absent.
                if (result.Check(resCancel).HasErrors) return result;
                
                result.Object[id] = true;
            }
            return result;
        }


        /// <summary>Lists all tokens for a specific terminal and optionally filters by document GUID</summary>
        /// <param name="terminalId">TerminalId of a specific POSTerminal (EFTPOS terminal)</param>
        /// <param name="documentGuid">DocumentGuid of a specific token (optional)</param>
        public async Task<Result<List<FiscalBoxToken>>> ListToken(string terminalId, string documentGuid = null)
        {
            Result<List<FiscalBoxToken>> result = new Result<List<FiscalBoxToken>>();
            // Validate runs without a terminal, so only the connection is checked.
            var res_val = await Validate(); if (!result.Check(res_val)) return result;

            var boxIp = FiscalBoxEndpoint.ToString();

            try
            {
                // With documentGuid null the box is asked for all tokens of the terminal.
                // Otherwise the listing is narrowed to that document.
                Result<List<FiscalBoxToken>> res_listtokens = await _box.ListTokens(boxIp, terminalId, documentGuid);
                if (!result.Check(res_listtokens).Finished) return result;
                result.Object = res_listtokens.Object;
                return result;
            }
            catch (Exception ex)
            {
                // Any exception from the box call is wrapped in a FormatException whose inner
                // exception is the original, and it is logged as well.
                result.AddException(new FormatException($"Failed to list existing fiscal box tokens. ", ex));
                Log.Exc(ex);
                return result;
            }
        }
        #endregion

        #region Issue and Close Eftpos Retail Token
        /// <summary>
        /// Signs an invoice file on the fiscal box
        /// </summary>
        public Result<(string, string)?> SendInvoiceCommon(string filename)
        {
            Result<(string, string)?> result = new();

            short signResultType = 0;
            string dBoxSignResult = "";
            string stringToSign = "";
            bool isMqttmsg = false;
            string laughnumber = "";

            string ip = FiscalBoxEndpoint.ToString();
            _box.ActivateDebug(false);
            // The box call fills its output values through ref parameters, and ip is also passed
            // by ref, so its value after the call comes from the device. Of these outputs only the
            // string to sign is returned; the others are discarded.
            var res_sign = _box.Sign_(ref ip, filename, ref signResultType, ref dBoxSignResult, ref stringToSign, ref isMqttmsg, ref laughnumber);

            // On success the tuple holds the device's returned value first and the string that was
            // signed second; otherwise Object stays null.
            if (result.Check(res_sign).Finished)
                result.Object = (res_sign.Object, stringToSign);

            return result;
        }
        #endregion


        /// <summary>Issue fiscal box token</summary>
        public async Task<Result<FiscalBoxToken>> IssueToken(TokenRequest request)
        {
            Result<FiscalBoxToken> result = new Result<FiscalBoxToken>();
            var res_val = await Validate(); if (!result.Check(res_val)) return result;

            var boxIp = FiscalBoxEndpoint.ToString();

            _box.ActivateDebug(false);

            try
            {
                // Now issue the new token
                Result<EcrToken> tokenResult = await _box.IssueToken(request);
                // On an issue error the box is asked for tokens of this document. If that listing
                // finishes, the same request is sent as a cancellation before the error is
                // returned.
                if (result.Check(tokenResult).HasErrors)
                {
                    Result<List<FiscalBoxToken>> res_list = await _box.ListTokens(request.BoxIp, request.TerminalId, request.DocumentGuid);
                    if (res_list.Finished)
                    {
                        Result res_cancel = _box.CancelToken(request);
                        if (result.Check(res_cancel).HasErrors) return result;
                    }
                    return result;
                }

                // Build token info
                var tokenInfo = tokenResult.Object;
                // ecrToken and tokenInfo point to the same object, so the document code, GUID and
                // transaction type are written onto the token returned by the box.
                var ecrToken = tokenInfo;
                ecrToken.DocumentCode = request.DocumentCode;
                ecrToken.DocumentGuid = request.DocumentGuid;
                ecrToken.TransactionType = request.TransactionType;
                // TotalAmount uses the request's encoded amount, while the document number and
                // issue time come from the box's reply. The status starts as Issued.
                result.Object = new FiscalBoxToken
                {
                    DocumentCode = request.DocumentCode,
                    DocumentGuid = request.DocumentGuid,
                    DocumentNumber = tokenInfo.DocumentNumber,
                    TotalAmount = request.AmountEncoded,
                    TerminalId = request.TerminalId,
                    OperatorNumber = (int)request.OperatorNumber,
                    IssuedAt = tokenInfo.TransactionDateTime,
                    Status = TokenStatus.Issued,
                    ECRToken = ecrToken
                };
                return result;
            }
            catch (Exception ex)
            {
                result.AddException(new FormatException($"Failed to issue fiscal box token:", ex));
                Log.Exc(ex);
                return result;
            }
        }


        /// <summary>Close fiscal box token</summary>
        /// <param name="tokenId">Token ID to close</param>
        /// <param name="transactionData">String for the MAC calculation</param>
        public async Task<Result<bool>> CloseToken(string tokenId, string transactionData)
        {
            Result<bool> result = new Result<bool>();
            var res_val = await Validate(); if (!result.Check(res_val)) return result;

            var boxIp = FiscalBoxEndpoint.ToString();

            try
            {
                // Only the box address, the token's DocumentGuid and the transaction data for the
                // MAC are sent; no other token fields are needed to close it.
                CloseTokenRequest closeRequest = new CloseTokenRequest
                {
                    BoxIp = boxIp,
                    DocumentGuid = tokenId,
                    EftTransData = transactionData
                };

                Result closeResult = _box.CloseToken(closeRequest);
                // True is set only when the close call finished.
                if (!result.Check(closeResult).Finished) return result;

                result.Object = true;
                return result;
            }
            catch (Exception ex)
            {
                Log.WriteLine($"Failed to close fiscal box token: {ex.Message}");
                Log.Exc(ex);
                result.AddException(ex);
                return result;
            }
        }
        /// <summary>Cancel fiscal box token</summary>
        /// <param name="tokenId">Token ID to cancel</param>
        public async Task<Result<bool>> CancelToken(string tokenId)
        {
            Result<bool> result = new Result<bool>();
            var res_val = await Validate(); if (!result.Check(res_val)) return result;

            var boxIp = FiscalBoxEndpoint.ToString();

            try
            {
                // Create minimal request for cancellation
                TokenRequest cancelRequest = new TokenRequest
                {
                    BoxIp = boxIp,
                    DocumentGuid = tokenId
                };

                Result cancelResult = _box.CancelToken(cancelRequest);
                if (!result.Check(cancelResult).Finished) return result;

                result.Object = true;
                return result;
            }
            catch (Exception ex)
            {
                Log.WriteLine($"Failed to cancel fiscal box token: {ex.Message}");
                Log.Exc(ex);
                result.AddException(ex);
                return result;
            }
        }


        /// <summary>
        /// Computes a MAC as Triple DES in CBC mode with a zero IV over a UTF-8 message that is
        /// zero-padded to a 16-byte boundary, and returns the leading bytes of the ciphertext as
        /// hex.
        /// </summary>
        public class TDecMacCalculator
        {
            public static string CalculateMac(string message, string hexKey)
            {
                // Handle hex key format
                byte[] keyBytes = StringToByteArray(hexKey);
                byte[] messageBytes = Encoding.UTF8.GetBytes(message);

                // Pad to 16-byte boundary
                int paddingNeeded = 16 - (messageBytes.Length % 16);
                if (paddingNeeded < 16)
                {
                    Array.Resize(ref messageBytes, messageBytes.Length + paddingNeeded);
                    // Pad with zeros (TDEA standard padding)
                    for (int i = messageBytes.Length - paddingNeeded; i < messageBytes.Length; i++)
                    {
                        messageBytes[i] = 0x00;
                    }
                }

                using (var des = TripleDES.Create())
                {
                    des.Key = keyBytes;
                    des.IV = new byte[8]; // Zero IV for MAC
                    des.Mode = CipherMode.CBC;
                    // Padding is done by hand above, so the cipher adds none; the input length is
                    // therefore always a multiple of the 8-byte DES block.
                    des.Padding = PaddingMode.None;

                    using (var encryptor = des.CreateEncryptor())
                    {
                        // Zero-byte padding means that messages which differ only in trailing zero
                        // bytes up to the boundary produce the same input.
                        byte[] encrypted = encryptor.TransformFinalBlock(messageBytes, 0, messageBytes.Length);

                        // Keep the first 4 bytes only
                        return BitConverter.ToString(encrypted.Take(4).ToArray()).Replace("-", "");
                    }
                }
            }


            private static byte[] StringToByteArray(string hex)
            {
                // Every even index starts a two-digit pair, so "0A1B" gives {0x0A, 0x1B}. An
                // odd-length string makes the final Substring throw, and a non-hex pair makes
                // Convert.ToByte throw.
                return Enumerable.Range(0, hex.Length)
                    .Where(x => x % 2 == 0)
                    .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                    .ToArray();
            }
        }
    }


}
