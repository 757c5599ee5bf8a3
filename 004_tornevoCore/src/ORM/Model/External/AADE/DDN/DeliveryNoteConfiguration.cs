/*
 * Holds the AADE credentials and connection settings for delivery-note calls. It picks the
 * production or development endpoint from the API stage given to the constructor.
 */
using System.Xml.Serialization;
using tornevo.Core.API;

namespace tornevo.Core.ORM.Model.External.AADE.DDN
{
    public class DeliveryNoteConfiguration
    {
        public DeliveryNoteConfiguration(string username, string subscriptionKey, StageEnum apiStage)
        {
            AADEUsername = username;
            AADESubscriptionKey = subscriptionKey;
            // Every stage except Production selects the development endpoint. The flag can still
            // be changed later through its setter, and GetAADEEndpoint reads it again on each
            // call, so such a change takes effect on the next call.
            UseDevelopmentEnvironment = (apiStage != StageEnum.Production);
        }
        public string AADEUsername { get; set; }
        public string AADESubscriptionKey { get; set; }
        public string AADEEndpoint { get; set; } = "https://mydatapi.aade.gr/myDATA";
        public string AADEDevelopmentEndpoint { get; set; } = "https://mydataapidev.aade.gr";
        public bool UseDevelopmentEnvironment { get; set; } = false;
        public bool EnableLogging { get; set; } = true;
        public int HttpTimeoutSeconds { get; set; } = 30;

        /// <summary>
        /// Get the appropriate AADE endpoint based on configuration
        /// </summary>
        public string GetAADEEndpoint()
        {
            return UseDevelopmentEnvironment ? AADEDevelopmentEndpoint : AADEEndpoint;
        }
    }
}
