/*
 * Reads a payment provider's user id and API key from configuration, builds credentials from them
 * and registers them in the application credentials store. Later lookups find them again by stage
 * and service kind. GetProviderCredentialsFromDb registers under service kind API, which is the
 * kind GetAPICredsAuthFromStore searches for. ValidateCredentials uses both store lookups to give
 * a POS transaction manager active credentials, and otherwise asks the manager to authenticate.
 */
using System;
using System.Threading.Tasks;
using tornevo.Core.API;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using Tlk.API.Licensing;

namespace tornevo.Core.WebRequests.Provider {
    public class PaymentsProviderCredentials : ProviderCredentials<PaymentsNSPsEnum> {
        public PaymentsProviderCredentials(PaymentsNSPsEnum providerNSP, string friendlyname, string userid, (string, string) env_var, StageEnum? stage, ServiceKindEnum? serviceKind) : base(providerNSP, friendlyname, userid, env_var, stage, serviceKind) {}
        public PaymentsProviderCredentials(PaymentsNSPsEnum providerNSP, string friendlyname, string userid, string apikey, StageEnum? stage, ServiceKindEnum? serviceKind) : base(providerNSP, friendlyname, userid, apikey, stage, serviceKind) {}

        /// <summary>
        /// The provider's address setting (its credentials url option, e.g. app.cardlink.credentials.url);
        /// null when it is not set.
        /// </summary>
        public static string GetPaymentProviderAPIUrl<T>(T entity) where T : Enum {
            // The null-conditional access makes a missing options object yield null instead of
            // throwing.
            var res = Configuration2.options?.GetItemValue(entity, OptCommonItems.Credentials_Url, false);
            return res;
        }

        public static Result<ProviderCredentials<PaymentsNSPsEnum>> GetProviderCredentialsFromDb(PaymentsNSPsEnum providerNSP, bool setOnlyOnSuccess) {
            var res = new Result<ProviderCredentials<PaymentsNSPsEnum>>();

            var userid = Configuration2.options.GetItemValue(providerNSP, OptCommonItems.Credentials_UserId, false);
            var apikey = Configuration2.options.GetItemValue(providerNSP, OptCommonItems.Credentials_ApiKey, false);
            var url = GetPaymentProviderAPIUrl(providerNSP);

            // Whitespace-only values count as missing, just like null or empty ones.
            if (string.IsNullOrWhiteSpace(userid) || string.IsNullOrWhiteSpace(apikey)) { 
                var msg = $"Provider credentials missing ({providerNSP.ToString()}).";
                // setOnlyOnSuccess picks whether missing values are recorded as an error or only
                // as a warning. The Finished check below then decides whether credentials are
                // still built and stored.
                if (setOnlyOnSuccess) res.AddError(msg);
                else res.AddWarning(msg);
            }

            if (res.Finished) { 
                // The friendly name joins provider and user id with a hyphen: provider P with user
                // 42 gives P-42. The stage is Testing when the testing-endpoint switch is on and
                // Production otherwise.
                var creds = new PaymentsProviderCredentials(
                    providerNSP: providerNSP,
                    friendlyname: $"{providerNSP}-{userid}",
                    userid: userid,
                    apikey: apikey,
                    stage: Configuration.APIClientTestingEndpoint ? StageEnum.Testing : StageEnum.Production,
                    serviceKind: ServiceKindEnum.API
                );

                res.Object = creds;

                Log.WriteLine($"Adding credentials for API Authentication for provider {providerNSP.ToString()}.");

                // Registering in the shared store is what lets the store lookups below find these
                // credentials later.
                Configuration.AppCredentialsStore.Set(creds);
            }

            return res;
        }

        /// <summary>
        /// A manager with no credentials, or with a token that is set but inactive, is first given
        /// a stored entry whose token is active. If the manager is then active, the returned result
        /// carries no object. Otherwise API-kind credentials are looked up, with an error when none
        /// exist, before the manager is asked to authenticate.
        /// </summary>
        internal static async Task<Result<PaymentsProviderCredentials>> ValidateCredentials(AppCredentialsStore credsStore, IPosTransactionManager manager, PaymentsNSPsEnum providerNSP, StageEnum stage, bool useLoginIfNeeded = true) {
            var res = new Result<PaymentsProviderCredentials>();

            if (manager.Credentials == null || (manager.Credentials.Token != null && !manager.Credentials.Token.IsActiveOrNotSet)) {
                var res2 = GetAPICredsFromStore(credsStore, providerNSP, stage);

                // A failed lookup ends the method, returning the API-kind lookup's result instead
                // of this method's own.
                if (res.Check(res2).HasErrors) return res2 = GetAPICredsAuthFromStore(credsStore, providerNSP, stage);
                var data = res2.Object;

                // Only an entry with an active token is passed on; otherwise the manager is left
                // unchanged and the checks below decide.
                if (data?.Token?.IsActive == true) {
                    manager.SetCredentials(data, stage);
                }
            }

            if (manager?.HasActiveCredentials == true) {
                Log.WriteLineDebug("Active credentials found for provider `" + providerNSP.ToString() + "`.");
                return res;
            }

            Log.WriteLineDebug("API credentials are missing or inactive.");

            var res3 = GetAPICredsAuthFromStore(credsStore, providerNSP, stage);
            if (res.Check(res3).HasErrors) return res;
            var data2 = res3.Object;

            if (data2 == null) { 
                res.AddError($"No credentials for API authentication found for provider `{providerNSP.ToString()}` found.");
                return res;
            }

            Log.WriteLineDebug($"Credentials for API Authentication found for provider `{providerNSP.ToString()}`.");

            var res2_2 = await manager.EnsureAuthentication();

            res.AddError($"Credentials for API Authentication not found for provider `{providerNSP.ToString()}`.");
            return res;
        }
        
        public static Result<PaymentsProviderCredentials> GetAPICredsAuthFromStore(AppCredentialsStore credsStore, PaymentsNSPsEnum providerNSP, StageEnum stage) => GetAPICredsFromStore(credsStore, providerNSP, stage, ServiceKindEnum.API);

        /// <summary>
        /// Asks the store for one entry of the given stage and service kind whose Provider equals
        /// providerNSP. serviceKind defaults to None.
        /// </summary>
        public static Result<PaymentsProviderCredentials> GetAPICredsFromStore(AppCredentialsStore credsStore, PaymentsNSPsEnum providerNSP, StageEnum stage, ServiceKindEnum serviceKind = ServiceKindEnum.None) {
            return credsStore.GetOne<PaymentsProviderCredentials>(stage, serviceKind, (x) => x.Provider == providerNSP);
        }
    }
}
