/*
 * Decides whether this installation has a usable TurboActivate activation, caches that answer in a
 * static field, and gates the licence feature values (owner, awsiam, verifiedemail) on it. AFM,
 * AWSIAM and VerifiedEmail each read ValidKeyInstalled first, so any of them can start the
 * activation and internet check.
 */
using DaltaVio.API;
using tornevo.Core;
using wyDay.TurboActivate;

namespace DaltaVio.Mod.Registration
{
    public static class UserRegistrationInfo
    {
        /// <summary>
        /// Is a valid version of TurboActivate
        /// installed? Could be demo version.
        /// Could also be a licence for a different user
        /// </summary>
        public enum ValidKeyInstalledEnum
        {
            Yes,
            No,
            InternetError
        }
        static ValidKeyInstalledEnum? ValidKeyInstalledCached = null;
        public static ValidKeyInstalledEnum ValidKeyInstalled
        {
            get
            {
                // Recomputes when nothing is cached, when the cached value is InternetError, or
                // when Conn.RemoteDB is set and the last answer was No. A cached Yes, or a No
                // without RemoteDB, is reused for the rest of the process.
                if (!ValidKeyInstalledCached.HasValue || (Conn.RemoteDB && ValidKeyInstalledCached == ValidKeyInstalledEnum.No) || ValidKeyInstalledCached == ValidKeyInstalledEnum.InternetError)
                {
                    var internet = RegistrationPanel.CheckInternet(Conn.RemoteDB);

                    // Yes needs both an activation and an OK internet result, so an activated copy
                    // that fails the internet check is cached as No.
                    ValidKeyInstalledCached = TurboActivate.IsActivated() && internet.InternetResult == MetaData.InternetResultEnum.OK ? ValidKeyInstalledEnum.Yes : ValidKeyInstalledEnum.No;
                }

                return ValidKeyInstalledCached.Value;
            }
        }
        public static string AFM
        {
            get
            {
                if (ValidKeyInstalled == ValidKeyInstalledEnum.Yes)
                {
                    // Without a valid key, AFM yields null, while AWSIAM and VerifiedEmail fall
                    // back to an empty string.
                    return TurboActivate.GetFeatureValue("owner");
                }
                else
                    return null;
            }
        }
        public static string AWSIAM
        {
            get
            {
                if (ValidKeyInstalled == ValidKeyInstalledEnum.Yes)
                {
                    return TurboActivate.GetFeatureValue("awsiam", "");
                }
                else
                    return "";
            }
        }
        public static string VerifiedEmail
        {
            get
            {
                if (ValidKeyInstalled == ValidKeyInstalledEnum.Yes)
                {
                    return TurboActivate.GetFeatureValue("verifiedemail", "");
                }
                else
                    return "";
            }
        }
    }
}
