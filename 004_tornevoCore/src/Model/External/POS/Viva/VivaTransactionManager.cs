/*
 * Adapts the generic POS transaction manager base to the Viva payment provider. Payment requests
 * are first copied into a VivaTransactionRequest and then passed to the base flow. Listing
 * terminals checks authentication before the base device query runs. ECR binding uses two calls:
 * one sends the init message and the other sends the session key and checksum. Each call wraps its
 * message in a Viva request, sends it through ApiService and copies the response object only when
 * the result is finished. Outcomes are reported through Result and PosResult objects, whose Check
 * calls merge the status of inner results.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Threading.Tasks;

using tornevo.Core.API;
using tornevo.Core.API.External;
using tornevo.Core.API.External.POS;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.External.POS.Viva;
using tornevo.Core.API.External.POS.Viva.Models;
using tornevo.Core.API.External.POS.WebECR;
using tornevo.Core.API.POS;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes;
using tornevo.Core.Model.External.POS;
using tornevo.Core.Model.External.POS.Viva;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.AADE;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.PersistentData;
using tornevo.Core.WebRequests;
using Tlk.API.Licensing;

namespace tornevo.Core.Model.External.POS.Viva
{
    public class VivaTransactionManager : PosTransactionManagerBase<VivaPaymentsProvider>
    {
        private const PaymentsNSPsEnum PaymentNSP = PaymentsNSPsEnum.VivaPaymentServices;
        
        // Backwards compatibility Constructor / For AADE sign requests
        public VivaTransactionManager(PosContext posContext, (string TpidUsername, string TpidPassword)? pairKeys = null) :
            this(new VivaSignatureConfig(pairKeys ?? default), new VivaPaymentsProvider(posContext, PaymentsNSPsEnum.VivaPaymentServices.ToString()), posContext)
        {

        }

        /// <summary>
        /// The NSP passed to the base is always Viva payment services, whatever name the given
        /// provider object was built with.
        /// </summary>
        public VivaTransactionManager(VivaSignatureConfig sign, VivaPaymentsProvider paymentProvider, PosContext context) : base
            (
                PaymentsNSPsEnum.VivaPaymentServices,
                paymentProvider,
                sign
            )
        {
        }

        /// <summary>
        /// Builds a manager with a default signature config and a provider made from the
        /// credentials, then runs a terminal lookup through it with the value 116. The lookup
        /// result is checked into r, but r is returned on both branches, so the caller must inspect
        /// r's status to learn whether the lookup succeeded.
        /// </summary>
        public static async Task<Result<IPosTransactionManager>> CreateTransactionManager(AppCredentials credsAuth)
        {
            Result<IPosTransactionManager> r = new();
            var posContext = new PosContext(credsAuth);
            r.Object = new VivaTransactionManager(new VivaSignatureConfig(), new(posContext, PaymentsNSPsEnum.VivaPaymentServices.ToString()), posContext);

            var res_terminals = await r.Object.GetMyConnectedPOSTerminals(116);

            if (r.Check(res_terminals).Handled) return r;
            return r;
        }

        /// <summary>
        /// Authentication runs first. If it has errors, a new empty result is returned without
        /// querying any devices.
        /// </summary>
        public override async Task<Result<IEnumerable<tornevo.Core.API.POS.IPOSTerminalBase>>> GetMyConnectedPOSTerminals(int PaymentsNSPsInt)
        {
            Result<IEnumerable<tornevo.Core.API.POS.IPOSTerminalBase>> r = new();
            var res_creds = await EnsureAuthentication();
            if (res_creds.HasValue().HasErrors) return r;

            // Queries devices as VivaPosDeviceResponse with a null second argument.
            var res_terminals = await this.GetConnectedPOSTerminals<VivaPosDeviceResponse>(PaymentsNSPsInt, null);
            var ___ = r.Check(res_terminals);
            // Object is set only when the merged status is Finished. The 'as' cast leaves it null
            // if the returned sequence does not implement IEnumerable<IPOSTerminal>.
            if (___.Finished)
                r.Object = res_terminals.Object as IEnumerable<tornevo.Core.API.POS.IPOSTerminal>;
            return r;
         }

        /// <summary>
        /// Copies the properties that the generic request shares into a new VivaTransactionRequest,
        /// running the copy through ExecuteMerge on a fresh result.
        /// </summary>
        public Result<VivaTransactionRequest> CopyRequestProperties(PosTransactionRequestBase request)
        {
            var r = new Result<VivaTransactionRequest>().ExecuteMerge(() =>
                PosRequest.CopyProperties<PosTransactionRequestBase, VivaTransactionRequest>(request));

            return r;
        }

        /// <summary>
        /// Returns the Viva copy typed as the base request, so callers get a VivaTransactionRequest
        /// instance. If the copy reports errors, Object stays unset.
        /// </summary>
        public override Result<PosTransactionRequestBase> SerializeRequestProperties(PosTransactionRequestBase request)
        {
            var r = new Result<PosTransactionRequestBase>();
            var r1 = CopyRequestProperties(request);
            if (r.Check(r1).HasErrors)
                return r;
            r.Object = r1.Object;
            return r;
        }

        /// <summary>
        /// The caller's request is replaced by its Viva copy before delegating, so the base flow
        /// works on a VivaTransactionRequest rather than the original object.
        /// </summary>
        public override async Task<PosResult<PosTransactionResponseBase>> InitiatePOSPayment(PosTransactionRequestBase request)
        {
            PosResult<PosTransactionResponseBase> r = new();
            var res_copy = CopyRequestProperties(request);
            var __ = r.Check(res_copy);
            if (__.HasErrors)
                return r;

            var res = await base.InitiatePOSPayment(res_copy.Object);
            var ___ = r.Check(res);
            if (___.Finished)
                r.Object = res.Object;
            return r;
        }

        /// <summary>
        /// Sends the init binding message built from the bind request's EcrId.
        /// </summary>
        public override async Task<PosResult<IPOSECRInit>> BindPOSEcr
        (
           IPOSECRInit bindrequest,
           IPOSTerminal posterminal
        )
        {
            PosResult<IPOSECRInit> r = new();

            // When the terminal has no cash register id, the terminal id stands in for it;
            // terminal "T1" with a null register id sends CashRegisterId "T1".
            var request = new VivaPOSBindWithECRRequest(new ECRMessageInit(bindrequest.EcrId))
            {
                EcrId = bindrequest.EcrId,
                TerminalId = posterminal.TerminalId,
                CashRegisterId = posterminal.CashRegisterId ?? posterminal.TerminalId,
                ActionType = EnumUtils.Description(VivaActionType.aade_fim_control, false)!
            };

            // Errors from the command are merged into r and end the method before any object is
            // copied.
            var res_bindInit = await this.ApiService.ExecuteCommand(request);
            if (r.Check(res_bindInit).HasErrors)
                return r;

            // The pattern binds res to the same command result after the null test, and the
            // response object is copied only when that result is finished.
            if (res_bindInit is not null and
                var res
                && res.Finished)
            {
                r.Object = res.Object;
            }
            return r;
        }

        /// <summary>
        /// Follows the same flow as BindPOSEcr, with the same action type and register-id fallback.
        /// The difference is the message, which carries the bind request's SessionKey and Checksum.
        /// </summary>
        public override async Task<PosResult<IPOSECRExchangeKeys>> BindPOSEcrExhchangeKeys
        (
           IPOSECRExchangeKeys bindrequest,
           IPOSTerminal posterminal
        )
        {
            PosResult<IPOSECRExchangeKeys> r = new();

            var request = new VivaBindExchangeKeysRequest(new ECRMessageBindExchangeKeys(bindrequest.EcrId, bindrequest.SessionKey, bindrequest.Checksum))
            {
                EcrId = bindrequest.EcrId,
                TerminalId = posterminal.TerminalId,
                CashRegisterId = posterminal.CashRegisterId ?? posterminal.TerminalId,
                ActionType = EnumUtils.Description(VivaActionType.aade_fim_control, false)!
            };

            var res_bindInit = await this.ApiService.ExecuteCommand(request);
            if (r.Check(res_bindInit).HasErrors)
                return r;

            if (res_bindInit is not null and
                var res
                && res.Finished)
            {
                r.Object = res.Object;
            }
            return r;
        }
    }
}
