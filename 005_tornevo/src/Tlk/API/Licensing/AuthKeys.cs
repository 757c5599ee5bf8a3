using tornevo.Core.API;
using alneria.API.DBTasks.Encryption;
using tornevo.Core.API.Utils;
using tornevo.Core.Licensing;
using Newtonsoft.Json;
using wyDay.TurboActivate;
using tornevo.Core;

namespace Tlk.API.Licensing {
    public class AuthKeys {
        public static readonly TA_Flags trialFlags = TA_Flags.TA_SYSTEM | TA_Flags.TA_UNVERIFIED_TRIAL;

        private TurboActivate turboactivate;
        private const string TurboActivateVersionGuid = "YOUR-TURBOACTIVATE-VERSION-GUID";

        public static bool log { get => Configuration.DebugLevel >= tornevo.Core.ORM.Model.Logging.DebugLevel.Debug; }

        private static void L(params object[] p) {
            if (log) {
                List<object> l = new List<object>() { "AuthKeys: " };
                l.AddRange(p);
                Log.WriteArgs(l.ToArray());
            }
        }

        bool error_logged = false;

        public AuthKeys(string filename)
        {
            try {
                L("AuthKeys()", "<>", filename);

                AuthKeys_Local();
                if (AuthKeyLocalData != null) {
                    L("AuthKeys()", "AuthKeyLocalData is used");
                    return;
                }

                this.turboactivate = new TurboActivate(TurboActivateVersionGuid, filename);
            } catch (Exception exc) { Log.Exc(exc); throw; }
        }

        public void Deactivate(bool eraseProductKey) {
            try {
                if (AuthKeyLocalData != null) {
                    Deactivate_Local(eraseProductKey);
                    return;
                }

                L(nameof(Deactivate), eraseProductKey);
                turboactivate.Deactivate(eraseProductKey);
            }
            catch (Exception ex) { Log.Exc(ex); throw; }
        }

        public bool IsActivated() {
            try {
                if (AuthKeyLocalData != null) return IsActivated_Local();

                L(nameof(IsActivated));
                if (error_logged) ReInitialize();
                bool res = turboactivate.IsActivated();
                L("res:", res);
                error_logged = false;
                return res;
            }
            catch (Exception ex) { error_logged = true; Log.Exc(ex); throw; }
        }

        public string GetPKey() {
            int retries = 0;
            while (true) {
                try {
                    if (AuthKeyLocalData != null) return GetPKey_Local();

                    L(nameof(GetPKey));
                    var pk = turboactivate.GetPKey();
                    L("<>");
                    return pk;
                } catch (Exception ex) {
                    Log.Exc(ex);
                    var res = HandleInvalidHandle(ex, retries);
                    if (res?.Finished == true) {
                        retries = res.Number;
                        continue;
                    }
                    throw;
                }
            }
        }

        public string GetFeatureValue(string featureName) {
            return GetFeatureValue(featureName, null);
        }

        public void ReInitialize() {

            var startup_dir = "";
            int i = Configuration.startup_filename.LastIndexOf(Path.DirectorySeparatorChar);
            if (i > 0) startup_dir = Configuration.startup_filename.Substring(0, i);

            var filename = Path.Combine(startup_dir, "TurboActivate", "TurboActivate.dat");
            filename = TurboActivateDatFile;
            this.turboactivate = new TurboActivate(TurboActivateVersionGuid, filename);
        }

        public static string TurboActivateDatFile => FileSystem.CombineAndNormalize(Configuration.startup_dir, "TurboActivate", "TurboActivate.dat");

        public string GetFeatureValue(string featureName, string defaultValue) {
            int retries = 0;
            while (true) {
                try {
                    if (AuthKeyLocalData != null) return GetFeatureValue_Local(featureName, defaultValue);

                    L(nameof(GetFeatureValue));
                    var value = turboactivate.GetFeatureValue(featureName, defaultValue);
                    L("<>");
                    return value;
                }
                catch (Exception ex) {
                    Log.Exc(ex);
                    var res = HandleInvalidHandle(ex, retries);
                    if (res?.Finished == true) {
                        retries = res.Number;
                        continue;
                    }
                    throw;
                }
            }
        }

        private Result? HandleInvalidHandle(Exception ex, int retries) {
            if (ex is InvalidHandleException exih) {
                var res = new Result();
                if (retries > 0) {
                    res.AddError("Already tried once");
                    return res;
                }
                else {
                    ReInitialize();
                    res.Number = retries + 1;
                    return res;
                }
            } else return null;
        }

        public IsGenuineResult IsGenuine() {
            try {
                if (AuthKeyLocalData != null) return IsGenuine_Local();

                L(nameof(IsGenuine));
                var res = turboactivate.IsGenuine();
                L("res:", res);
                return res;
            } catch (Exception ex) { Log.Exc(ex); throw; }
        }

        public void Activate(string extradata) {
            try {
                if (AuthKeyLocalData != null) {
                    Activate_Local(extradata);
                    return;
                }

                L(nameof(Activate), extradata);
                turboactivate.Activate(extradata);
            } catch (Exception ex) { Log.Exc(ex); throw; }
        }

        public void ActivationRequestToFile(string filenameRequest, string extraData) {
            turboactivate.ActivationRequestToFile(filenameRequest, extraData);
        }

        public void ActivateFromFile(string filenameResponse) {
            turboactivate.ActivateFromFile(filenameResponse);
        }

        public string GetOfflineActivationFilename(bool isResponse) {
            return FileSystem.CombineAndNormalize(Configuration.app_temp_dir, "offline-activation-" + (isResponse ? "response" : "request") + ".xml");
        }

        public void Activate() {
            try {
                if (AuthKeyLocalData != null) {
                    Activate_Local();
                    return;
                }

                L(nameof(Activate));
                turboactivate.Activate(null);
            }
            catch (Exception ex) { Log.Exc(ex); throw; }
        }

        public bool IsProductKeyValid() {
            try {
                if (AuthKeyLocalData != null) return IsProductKeyValid_Local();

                L(nameof(IsProductKeyValid));

                bool res = turboactivate.IsProductKeyValid();
                L("res:", res);
                return res;
            } catch (Exception ex) { Log.Exc(ex); throw; }
        }

        public bool CheckAndSavePKey(string productKey, TA_Flags flags = TA_Flags.TA_SYSTEM) {
            try {
                if (AuthKeyLocalData != null) return CheckAndSavePKey_Local();

                L(nameof(CheckAndSavePKey));

                bool res = turboactivate.CheckAndSavePKey(productKey, flags);
                L("res:", res);
                return res;
            } catch (Exception ex) { Log.Exc(ex); throw; }
        }

        public void ExtendTrial(string trialExtension, TA_Flags useTrialFlags = TA_Flags.TA_SYSTEM | TA_Flags.TA_VERIFIED_TRIAL) {
            try {
                L(nameof(ExtendTrial), trialExtension, useTrialFlags);
                turboactivate.ExtendTrial(trialExtension, useTrialFlags);
            } catch (Exception ex) { Log.Exc(ex); throw; }
        }

        public static void CleanUp() {
            try {
                if (AuthKeyLocalData != null) {
                    CleanUp_Local();
                    return;
                }

                TurboActivate.Cleanup();
            } catch (Exception ex) { Log.Exc(ex); }
        }

        internal static void SetCustomProxy(string proxy) {
            try {
                if (AuthKeyLocalData != null) {
                    SetCustomProxy_Local(proxy);
                    return;
                }

                L(nameof(SetCustomProxy), proxy);
                TurboActivate.SetCustomProxy(proxy);
            } catch (Exception ex) { Log.Exc(ex); throw; }
        }

        public void UseTrial(TA_Flags trialFlags) {
            try {
                L(nameof(UseTrial), trialFlags);
                turboactivate.UseTrial(trialFlags);
            } catch (Exception ex) { Log.Exc(ex); throw; }
        }

        public uint TrialDaysRemaining(TA_Flags trialFlags) {
            try {
                L(nameof(TrialDaysRemaining), trialFlags);
                var res = turboactivate.TrialDaysRemaining(trialFlags);
                L("res:", res);
                return res;
            } catch (Exception ex) { Log.Exc(ex); throw; }
        }

        #region #Auth Keys local data

        static string[] AuthKeyLocalAllow = new string[] {
            "YOUR-PRODUCT-KEY-1",
            "YOUR-PRODUCT-KEY-2",
            "YOUR-PRODUCT-KEY-3",
            "YOUR-PRODUCT-KEY-4",
            "YOUR-PRODUCT-KEY-5",
            "YOUR-PRODUCT-KEY-6",
        };
        static OwnerData AuthKeyLocalData = null;
        static bool AuthKeyLocalActivated = true;
        static string AuthKeyLocalFilename = "authkey.json";

        private void AuthKeys_Local() {
            var res = AuthKeys.ReadAuthKeyLocalData();
            if (!res.Finished) {
                L("AuthKeys()-forced", "data file failed");
                Log.WriteResult(res);
                return;
            }
            if ((res?.Object) != null) {
                L("AuthKeys()-forced", "use data from file");
                AuthKeyLocalData = res.Object;
                Log.WriteLine("Local AuthKey data used");
            }
        }

        private void Deactivate_Local(bool eraseProductKey) {
            L(nameof(Deactivate) + "-forced", eraseProductKey);
        }

        private bool IsActivated_Local() {
            L(nameof(IsActivated) + "-forced");
            return AuthKeyLocalActivated;
        }

        private string GetPKey_Local() {
            L(nameof(GetPKey) + "-forced");
            return AuthKeyLocalData.pkey;
        }

        private string GetFeatureValue_Local(string featureName) {
            L(nameof(GetPKey) + "-forced", featureName);
            return AuthKeyLocalData.GetByName(featureName);
        }

        private string GetFeatureValue_Local(string featureName, string defaultValue) {
            L(nameof(GetFeatureValue) + "-forced", featureName);
            return AuthKeyLocalData.GetByName(featureName) ?? defaultValue;
        }

        private IsGenuineResult IsGenuine_Local() {
            L(nameof(IsGenuine) + "-forced");
            return AuthKeyLocalActivated ? IsGenuineResult.Genuine : IsGenuineResult.ServerCommunicationError;
        }

        private void Activate_Local(string extradata) {
            L(nameof(Activate) + "-forced", extradata);
        }

        private void Activate_Local() {
            L(nameof(Activate) + "-forced");
        }

        private bool IsProductKeyValid_Local() {
            L(nameof(IsProductKeyValid) + "-forced");
            return AuthKeyLocalActivated;
        }

        private bool CheckAndSavePKey_Local() {
            L(nameof(CheckAndSavePKey) + "-forced");
            return AuthKeyLocalActivated;
        }

        private static void CleanUp_Local() {
            L(nameof(CleanUp) + "-forced");
        }

        private static void SetCustomProxy_Local(string proxy) {
            L(nameof(SetCustomProxy) + "-forced");
        }

        public static Result DeleteAuthKeyLocalData() {
            var res = new Result<FileInfo?>();
            var fn = Path.Combine(Configuration.app_data_dir, AuthKeyLocalFilename);
            var fi = new FileInfo(fn);
            if (fi.Exists) File.Delete(fn);
            else res.AddWarning("Some parts of filename '" + fn + "' are missing");

            return res;
        }

        public static Result<FileInfo?> WriteAuthKeyLocalData(OwnerData data, bool encryptdata = true) {
            var res = new Result<FileInfo?>();
            if (Directory.Exists(Configuration.app_data_dir)) {
                var c = new Dict();
                string s = JsonConvert.SerializeObject(data);
                if (encryptdata) {
                    // Encrypt the secret message using a password
                    s = AESThenHMAC.SimpleEncryptWithPassword(s, App.key1);
                }
                c.Add("data", s);
                CommonAPI.WriteJsonSettings(c, AuthKeyLocalFilename, Configuration.app_data_dir);
                var settingsFilename = CommonAPI.GetJsonSettingsFilename(AuthKeyLocalFilename, Configuration.app_data_dir);
                res.Object = new FileInfo(settingsFilename);
                return res;
            } else {
                res.AddError("Directory doesn't exist: " + Configuration.app_data_dir);
                return res;
            }
        }

        public static Result<OwnerData?> ReadAuthKeyLocalData(bool encrypted = true, string? filename = null) {
            var res = new Result<OwnerData?>();
            if (filename == null) filename = Path.Combine(Configuration.app_data_dir, AuthKeyLocalFilename);
            var fi = new FileInfo(filename);
            if (fi != null && fi.Exists) {
                var l_res = CommonAPI.ReadJsonSettings(AuthKeyLocalFilename, Configuration.app_data_dir);
                if (!l_res.Finished) {
                    res.MergeItems(l_res);
                    return res;
                }
                var l_dict = l_res.Object;
                if (l_dict != null && l_dict.ContainsKey("data") && l_dict["data"] is string) {
                    OwnerData? o = null;
                    string? s = l_dict["data"] as string;
                    if (encrypted) {
                        try {
                            s = AESThenHMAC.SimpleDecryptWithPassword(s, App.key1);
                        }
                        catch (Exception exc) {
                            Log.Exc(exc);
                            return ReadAuthKeyLocalData(encrypted: false);
                        }
                    }
                    if (TextUtils.TryParseJson(s, out o)) {
                        if (o != null && o.pkey != null) {
                            if (AuthKeyLocalAllow.Contains(o.pkey))
                                res.Object = o;
                            else res.AddError("Cannot use auth key file: pkey is not allowed.");
                        } else res.AddError("Cannot use auth key file: invalid data.");
                    }
                    else res.AddError($"Cannot use auth key file: serialization failed (encryption: {encrypted}).");
                } else {
                    res.AddError($"Cannot read auth key file.");
                }
            } else res.AddWarning("Some parts of filename '" + filename + "' are missing.");
            return res;
        }

        #endregion
    }
}
