// Stand-in for the wyDay TurboActivate licence library (not served here). It always refuses:
// nothing is ever activated or genuine, no product key is kept or accepted, no trial is granted,
// and every call that would reach the activation server fails with an error. The program's own
// unlicensed path is what runs.
namespace wyDay.TurboActivate
{
    [Flags]
    public enum TA_Flags : uint
    {
        TA_SYSTEM = 1,
        TA_USER = 2,
        TA_VERIFIED_TRIAL = 16,
        TA_UNVERIFIED_TRIAL = 32,
    }

    public enum IsGenuineResult
    {
        Genuine,
        GenuineFeaturesChanged,
        NotGenuine,
        NotGenuineInVM,
        NotGenuineLockingSoda,
        InternetError,
        ServerCommunicationError,
        FailedMissingProductKey,
        NotActivated,
    }

    public class TurboActivateException : Exception
    {
        public TurboActivateException(string message) : base(message) { }
    }

    public class InternetException : TurboActivateException
    {
        public InternetException() : base("The activation server can't be reached.") { }
        public InternetException(string message) : base(message) { }
    }

    public class NotActivatedException : TurboActivateException
    {
        public NotActivatedException() : base("The product is not activated.") { }
    }

    public class InvalidHandleException : TurboActivateException
    {
        public InvalidHandleException() : base("The TurboActivate handle is not valid.") { }
    }

    public class AccountCanceledException : TurboActivateException
    {
        public AccountCanceledException() : base("The account is canceled.") { }
    }

    public class EnableNetworkAdaptersException : TurboActivateException
    {
        public EnableNetworkAdaptersException() : base("The network adapters must be enabled.") { }
    }

    public class PkeyMaxUsedException : TurboActivateException
    {
        public PkeyMaxUsedException() : base("The product key has been used the maximum number of times.") { }
    }

    public class TurboActivate
    {
        /// <summary>
        /// The constructor only stores its arguments and reads no file, whereas the library loads
        /// the product details from the dat file here.
        /// </summary>
        public TurboActivate(string versionGuid, string datFile = null)
        {
            VersionGuid = versionGuid;
            DatFile = datFile;
        }

        public string VersionGuid { get; }
        public string DatFile { get; }

        static InternetException Unreachable(string what) => new InternetException($"The activation server can't be reached: {what} failed.");

        public bool IsActivated() => false;
        public IsGenuineResult IsGenuine() => IsGenuineResult.NotGenuine;
        public bool IsProductKeyValid() => false;
        public string GetPKey() => throw new NotActivatedException();
        public string GetFeatureValue(string featureName) => throw new NotActivatedException();
        /// <summary>
        /// This stub returns the default for any feature, whereas the library returns the activated
        /// product's value for that feature when it has one.
        /// </summary>
        public string GetFeatureValue(string featureName, string defaultValue) => defaultValue;
        public bool CheckAndSavePKey(string productKey, TA_Flags flags = TA_Flags.TA_SYSTEM) => false;
        public void Activate(string extraData = null) => throw Unreachable("activation");
        public void ActivationRequestToFile(string filename, string extraData) => throw new TurboActivateException("No product key to request an activation for.");
        public void ActivateFromFile(string filename) => throw new TurboActivateException("The activation response is not valid.");
        public void Deactivate(bool eraseProductKey = false) => throw new NotActivatedException();
        public void UseTrial(TA_Flags flags = TA_Flags.TA_SYSTEM | TA_Flags.TA_VERIFIED_TRIAL, string extraData = null) => throw Unreachable("starting the trial");
        public uint TrialDaysRemaining(TA_Flags useTrialFlags = TA_Flags.TA_SYSTEM | TA_Flags.TA_VERIFIED_TRIAL) => 0;
        public void ExtendTrial(string trialExtension, TA_Flags useTrialFlags = TA_Flags.TA_SYSTEM | TA_Flags.TA_VERIFIED_TRIAL) => throw Unreachable("extending the trial");

        public static void Cleanup() { }
        /// <summary>
        /// The proxy is ignored here, while the library uses it for its calls to the activation
        /// server.
        /// </summary>
        public static void SetCustomProxy(string proxy) { }
    }
}
