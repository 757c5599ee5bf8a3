/*
 * Contract for managing POS transactions. It holds the current terminal and the terminal list,
 * keeps app credentials, looks up sessions under a retry policy and lists connected terminals.
 * Credentials are set through SetCredentials, optionally for a given API stage, or obtained
 * through EnsureAuthentication.
 */
namespace tornevo.Core.API.POS
{
    using tornevo.Core.External.POS;
    using tornevo.Core.Model.Executor;
    using System.Collections.Generic;
    using Tlk.API.Licensing;

    public interface IPosTransactionManagerCore
    {
        IPOSTerminalBase PosTerminal { get; set; }
        IEnumerable<IPOSTerminalBase> PosTerminals { get; set; }
        string CreateUniqueId(string registerName);
        AppCredentials Credentials { get; }
        bool HasActiveCredentials { get; }
        System.Threading.Tasks.Task<Result<ISessionResponse>> GetSessionId(string sessionId, RetryPolicy retryPolicy, bool expectToExist = true);
        System.Threading.Tasks.Task<Result<IEnumerable<IPOSTerminalBase>>> GetMyConnectedPOSTerminals(int PaymentsNSPsInt);
        void SetCredentials(AppCredentials creds, StageEnum? apiStage = null);
        System.Threading.Tasks.Task<Result<AppCredentials>> EnsureAuthentication();
    }
}
