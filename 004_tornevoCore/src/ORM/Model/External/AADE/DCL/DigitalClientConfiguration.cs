/*
 * Holds settings for calling the AADE digital client service: credentials, timeout, retry and
 * logging switches, and a production and a development endpoint. The constructor chooses between
 * the two endpoints from the API stage.
 */
using tornevo.Core;
using tornevo.Core.API;
using System.Text.Json;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    public class DigitalClientConfiguration
    {
        public string AADEEndpoint { get; set; } = "https://mydatapi.aade.gr";
        public string AADEDevelopmentEndpoint { get; set; } = "https://mydataapidev.aade.gr";
        public bool UseDevelopmentEnvironment { get; set; } = false;
        public DigitalClientConfiguration(string username, string subscriptionKey, StageEnum apiStage)
        {
            AADEUsername = username;
            AADESubscriptionKey = subscriptionKey;
            // Only Production selects the main endpoint; Testing and every other stage use the
            // development endpoint.
            if(apiStage == StageEnum.Production)
                UseDevelopmentEnvironment = false;
            else if(apiStage == StageEnum.Testing)
                UseDevelopmentEnvironment = true;
            else
                UseDevelopmentEnvironment = true;
        }

        public string AADEUsername { get; set; }
        public string AADESubscriptionKey { get; set; }
        public bool EnableLocalStorage { get; set; } = true;


        public int HttpTimeoutSeconds { get; set; } = 30;
        public bool EnableLogging { get; set; } = true;
        public int RetryCount { get; set; } = 3;
        public string? DatabaseConnection { get; set; }


        /// <summary>
        /// Chooses the address on each call, so later changes to the flag or to either endpoint
        /// property take effect.
        /// </summary>
        public string GetAADEEndpoint()
        {
            return UseDevelopmentEnvironment ? AADEDevelopmentEndpoint : AADEEndpoint;
        }
    }
}
