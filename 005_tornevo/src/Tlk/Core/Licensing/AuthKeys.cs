/*
 * Wraps a TurboActivate licensing instance in one class, logging each call when query logging is
 * configured, and writing any exception to the log before rethrowing it. When the constructor has
 * loaded local owner data into the static AuthKeyLocalData, most members forward to their _Local
 * counterparts instead of TurboActivate. UseTrial, ExtendTrial and TrialDaysRemaining always call
 * TurboActivate. The two-argument GetFeatureValue re-creates the instance from the startup folder
 * and retries once when it gets an invalid-handle error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using wyDay.TurboActivate;

namespace Tlk.Core.Licensing
{
    public partial class AuthKeys
    {
        /// <summary>
        /// The instance used by every call that does not go to local data; ReInitialize replaces
        /// it.
        /// </summary>
        TurboActivate turboctivate;

        private const string TurboActivateVersionGuid = "<TURBOACTIVATE_VERSION_GUID>";

        /// <summary>
        /// Default trial flags, system-wide and unverified. The trialFlags parameter of UseTrial
        /// and TrialDaysRemaining hides this field inside those methods.
        /// </summary>
        public static readonly TA_Flags trialFlags = TA_Flags.TA_SYSTEM | TA_Flags.TA_UNVERIFIED_TRIAL;

        public static bool log { get { return Configuration.LogQueries; } }

        /// <summary>
        /// Puts a class tag in front of the arguments and hands them to the log in one call; it
        /// does nothing unless LogQueries is on.
        /// </summary>
        static void L(params object[] p) 
        { 
            if (log)
            {
                var c = new List<object>() { "AuthKeys: " };
                c.AddRange(p);
                Log.WriteArgs(c.ToArray());
            }
        }

        /// <summary>
        /// Local data is read before TurboActivate is created. The TurboActivate instance is
        /// created even when local data was found.
        /// </summary>
        public AuthKeys(string filename)
        {
            try
            {
                AuthKeys_Local();
                L("AuthKeys()", "<>", filename);
                turboctivate = new TurboActivate(TurboActivateVersionGuid, filename);
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        public void Deactivate(bool eraseProductKey)
        {
            try
            {
                if (AuthKeyLocalData != null) { Deactivate_Local(eraseProductKey); return; }
                L("Deactivate", eraseProductKey);
                turboctivate.Deactivate(eraseProductKey);
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        public bool IsActivated()
        {
            try
            {
                if (AuthKeyLocalData != null) return IsActivated_Local();
                L("IsActivated");
                var res = turboctivate.IsActivated();
                L("res:", res);
                return res;
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        public string GetPKey()
        {
            try
            {
                if (AuthKeyLocalData != null) return GetPKey_Local();
                L("GetPKey");
                var res = turboctivate.GetPKey();
                L("<>");
                return res;
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        public string GetFeatureValue(string featureName)
        {
            try
            {
                if (AuthKeyLocalData != null) return GetFeatureValue_Local(featureName);
                L("GetFeatureValue", featureName);
                var res = turboctivate.GetFeatureValue(featureName);
                L("<>");
                return res;
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        /// <summary>
        /// Builds the path &lt;startup folder&gt;/TurboActivate/TurboActivate.dat, taking the
        /// folder as the startup filename up to its last directory separator. With no separator, or
        /// one at position 0, the folder stays empty and the path is relative:
        /// TurboActivate/TurboActivate.dat.
        /// </summary>
        public void ReInitialize()
        {
            var folderpath = "";
            var pp = Configuration.startup_filename.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            if (pp > 0) folderpath = Configuration.startup_filename.Substring(0, pp);
            var FilenameToUseForActivation = System.IO.Path.Combine(folderpath, "TurboActivate", "TurboActivate.dat");
            turboctivate = new TurboActivate(TurboActivateVersionGuid, FilenameToUseForActivation);
        }
        /// <summary>
        /// Loops until it returns a value or rethrows an exception. retries carries the attempt
        /// count from one pass of the loop to the next.
        /// </summary>
        public string GetFeatureValue(string featureName, string defaultValue)
        {
            int retries = 0;
            while (true)
                try
                {
                    if (AuthKeyLocalData != null) return GetFeatureValue_Local(featureName, defaultValue);
                    L("GetFeatureValue");
                    var res = turboctivate.GetFeatureValue(featureName, defaultValue);
                    L("<>");
                    return res;
                }
                catch (Exception e)
                {
                    Log.Exc(e);
                    var invalidhandle = HandleInvalidHandle(e, retries);
                    // Retries only for an invalid-handle exception whose result reports Finished.
                    // Any other exception gets null from HandleInvalidHandle and is rethrown.
                    if (invalidhandle != null && invalidhandle.Finished) { retries = invalidhandle.Number; continue; }
                    else throw;
                }
        }
        /// <summary>
        /// Returns null for any exception that is not an InvalidHandleException. On the first such
        /// failure (retries 0) it re-creates the TurboActivate instance and sets Number to 1. On a
        /// later failure it adds an error and does not re-initialize; the caller retries only when
        /// Finished is reported.
        /// </summary>
        Result HandleInvalidHandle(Exception e, int retries)
        {
            var invalidhandle = e as InvalidHandleException;
            if (invalidhandle != null)
            {      
                var r_invalidhandle = new Result();
                if (retries > 0)
                {
                    r_invalidhandle.AddError("Already tried once");
                    return r_invalidhandle;
                }
                else
                {                    
                    ReInitialize();
                    r_invalidhandle.Number = retries + 1;
                    return r_invalidhandle;
                }
            }
            return null;
        }
        public IsGenuineResult IsGenuine()
        {
            try
            {
                if (AuthKeyLocalData != null) return IsGenuine_Local();
                L("IsGenuine");
                var res = turboctivate.IsGenuine();
                L("res:", res);
                return res;
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        
        public void Activate(string extradata)
        {
            try
            {
                if (AuthKeyLocalData != null) { Activate_Local(extradata); return; }
                L("Activate", extradata);
                turboctivate.Activate(extradata);
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        public void Activate()
        {
            try
            {
                if (AuthKeyLocalData != null) { Activate_Local(); return; }
                L("Activate");
                // Passes null as the extra data, where the other overload passes the caller's
                // string.
                turboctivate.Activate(null);
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        public bool IsProductKeyValid()
        {
            try
            {
                if (AuthKeyLocalData != null) return IsProductKeyValid_Local();
                L("IsProductKeyValid");
                var res = turboctivate.IsProductKeyValid();
                L("res:", res);
                return res;
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        /// <summary>
        /// The local branch ignores both productKey and flags.
        /// </summary>
        public bool CheckAndSavePKey(string productKey, TA_Flags flags = TA_Flags.TA_SYSTEM)
        {
            try
            {
                if (AuthKeyLocalData != null) return CheckAndSavePKey_Local();
                L("CheckAndSavePKey");
                var res = turboctivate.CheckAndSavePKey(productKey, flags);
                L("res:", res);
                return res;
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        /// <summary>
        /// Never consults local data. The default flags ask for a system-wide, verified trial.
        /// </summary>
        public void ExtendTrial(string trialExtension, TA_Flags useTrialFlags = TA_Flags.TA_SYSTEM | TA_Flags.TA_VERIFIED_TRIAL)
        {
            try
            {
                L("ExtendTrial", trialExtension, useTrialFlags);
                turboctivate.ExtendTrial(trialExtension, useTrialFlags);
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        /// <summary>
        /// Static, so it relies only on the shared local data. Exceptions are logged here but not
        /// rethrown, whereas every other member rethrows them.
        /// </summary>
        public static void CleanUp()
        {
            try
            {
                if (AuthKeyLocalData != null) { CleanUp_Local(); return; }
                TurboActivate.Cleanup();
            }
            catch (Exception e) { Log.Exc(e);}
        }
        internal static void SetCustomProxy(string proxy)
        {
            try
            {
                if (AuthKeyLocalData != null) { SetCustomProxy_Local(proxy); return; }
                L("SetCustomProxy", proxy);
                TurboActivate.SetCustomProxy(proxy);
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        /// <summary>
        /// Passes null as the second argument. Like ExtendTrial and TrialDaysRemaining, it ignores
        /// local data.
        /// </summary>
        public void UseTrial(TA_Flags trialFlags)
        {
            try
            {
                L("UseTrial", trialFlags);
                turboctivate.UseTrial(trialFlags, null);
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
        public uint TrialDaysRemaining(TA_Flags trialFlags)
        {
            try
            {
                L("TrialDaysRemaining", trialFlags);
                var res = turboctivate.TrialDaysRemaining(trialFlags);
                L("res:", res);
                return res;
            }
            catch (Exception e) { Log.Exc(e); throw; }
        }
    }
}
