/*
 * Bundles what one provider call needs into one object: API stage, service kind, the PaymentsNSPs
 * and POSAcquirers values, two AppCredentials and a key pair. The constructor fixes every value,
 * and each is exposed through a get-only property.
 */
using tornevo.Core.API;
using Tlk.API.Licensing;

namespace tornevo.Core.ORM.Model.POS
{
    public class ProviderContext
    {
        public ProviderContext(StageEnum apiStage, ServiceKindEnum serviceKind, Enums.PaymentsNSPsEnum paymentsNSPs, Enums.POSAcquirersEnum pOSAcquirers, AppCredentials credsAuth, AppCredentials creds, (string backOffice, string store) keys)
        {
            ApiStage = apiStage;
            ServiceKind = serviceKind;
            PaymentsNSPs = paymentsNSPs;
            POSAcquirers = pOSAcquirers;
            CredsAuth = credsAuth;
            Creds = creds;
            Keys = keys;
        }

        public StageEnum ApiStage { get; }

        public ServiceKindEnum ServiceKind { get; }

        public Enums.PaymentsNSPsEnum PaymentsNSPs { get; }

        public Enums.POSAcquirersEnum POSAcquirers { get; }

        public AppCredentials CredsAuth { get; }

        public AppCredentials Creds { get; }

        /// <summary>
        /// The tuple element names only document order: the first string is backOffice and the
        /// second is store.
        /// </summary>
        public  (string backOffice, string store) Keys { get; }
    }
}
