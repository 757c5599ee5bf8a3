/*
 * Supplies the local-file counterparts that AuthKeys uses once an owner file has been accepted.
 * ReadAuthKeyLocalData reads authkey.json from the app data folder and takes its "data" string. It
 * passes that string through AESThenHMAC.SimpleDecryptWithPassword, parses the result as
 * OwnerData, and accepts it only if its pkey is in the allow list. The replacement methods only
 * log, then answer from that data or from AuthKeyLocalActivated.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Licensing;
using System;
using System.IO;
using System.Linq;
using wyDay.TurboActivate;

namespace Tlk.Core.Licensing
{
    partial class AuthKeys
    {
        /// <summary>
        /// Product keys a local file may carry; a file with any other pkey is rejected.
        /// </summary>
        static string[] AuthKeyLocalAllow = new string[] { "<LOCAL_PRODUCT_KEY>" };
        /// <summary>
        /// Static, so all instances and the static members share it. Null means calls go to
        /// TurboActivate.
        /// </summary>
        static OwnerData AuthKeyLocalData = null;
        /// <summary>
        /// The answer given by each local status check: activation, genuineness, key validity and
        /// key saving.
        /// </summary>
        static bool AuthKeyLocalActivated = true;
        static string AuthKeyLocalFilename = "authkey.json";
        
        /// <summary>
        /// Sets AuthKeyLocalData only when the read finished with an object. Otherwise the field
        /// keeps its current value, and a failed read is also written to the log.
        /// </summary>
        void AuthKeys_Local()
        {
            var r = ReadAuthKeyLocalData();
            if (!r.Finished)
            {
                L("AuthKeys()-forced", "data file failed");
                Log.WriteResult(r);
            }
            else if (r.Object != null)
            {
                L("AuthKeys()-forced", "use data from file");
                AuthKeyLocalData = r.Object;
            }
        }
        void Deactivate_Local(bool eraseProductKey)
        {
            L("Deactivate-forced", eraseProductKey);
        }

        bool IsActivated_Local()
        {
            L("IsActivated-forced");
            return AuthKeyLocalActivated;
        }

        string GetPKey_Local()
        {
            L("GetPKey-forced");
            return AuthKeyLocalData.pkey;
        }

        string GetFeatureValue_Local(string featureName)
        {
            L("GetPKey-forced", featureName);
            return AuthKeyLocalData.GetByName(featureName);
        }

        /// <summary>
        /// Falls back to defaultValue when GetByName returns null for the name.
        /// </summary>
        string GetFeatureValue_Local(string featureName, string defaultValue)
        {
            L("GetFeatureValue-forced", featureName);
            return AuthKeyLocalData.GetByName(featureName) ?? defaultValue;
        }

        IsGenuineResult IsGenuine_Local()
        {
            L("IsGenuine-forced");
            return AuthKeyLocalActivated ? IsGenuineResult.Genuine : IsGenuineResult.NotActivated;
        }

        void Activate_Local(string extradata)
        {
            L("Activate-forced", extradata);
        }

        void Activate_Local()
        {
            L("Activate-forced");
        }

        bool IsProductKeyValid_Local()
        {
            L("IsProductKeyValid-forced");
            return AuthKeyLocalActivated;
        }

        bool CheckAndSavePKey_Local()
        {
            L("CheckAndSavePKey-forced");
            return AuthKeyLocalActivated;
        }

        static void CleanUp_Local()
        {
            L("CleanUp-forced");
        }

        static void SetCustomProxy_Local(string proxy)
        {
            L("SetCustomProxy-forced");
        }
        /// <summary>
        /// Returns an empty result when either folder or the file is missing. With encrypted true
        /// it first decrypts the data string. If decryption throws, it calls itself with encrypted
        /// false, which parses the string as plain JSON and cannot recurse again. A parse failure,
        /// an object without pkey, or a pkey outside the allow list each add an error.
        /// </summary>
        Result<OwnerData> ReadAuthKeyLocalData(bool encrypted = true)
        {
            var r = new Result<OwnerData>();
            if (Directory.Exists(Configuration.app_dir) && Directory.Exists(Configuration.app_data_dir))

            {
                var f = Path.Combine(Configuration.app_data_dir, AuthKeyLocalFilename);
                if (File.Exists(f))
                {
                    // Reads by file name and folder; the combined path f serves only the existence
                    // check.
                    var data_read = CommonAPI.ReadJsonSettings(AuthKeyLocalFilename, Configuration.app_data_dir);
                    if (!data_read.Finished) { r.MergeItems(data_read); return r; }
                    var d = data_read.Object;
                    // The file must hold a JSON object whose "data" entry is a string.
                    if (d != null && d.ContainsKey("data") && d["data"] is string)
                    {
                        OwnerData o = null;
                        var s = d["data"] as string;
                        if (encrypted) 
                        {
                            try
                            {
                                s = alneria.API.DBTasks.Encryption.AESThenHMAC.SimpleDecryptWithPassword(s);
                            }
                            catch (Exception e) { Log.Exc(e); return ReadAuthKeyLocalData(false); } //try without encryption
                        }
                        if (Text.TryParseJson(s, out o))
                        {
                            if (o != null && o.pkey != null)
                            {
                                if (AuthKeyLocalAllow.Contains(o.pkey)) { r.Object = o; return r; }
                                else r.AddError("Cannot use auth key file: pkey is not allowed.");
                            }
                            else { r.AddError("Cannot use auth key file: invalid data."); }
                        }
                        else
                        {
                            r.AddError(string.Format("Cannot use auth key file: serialization failed (encryption: {0}).", encrypted));
                        }
                    }
                    else { r.AddError("Cannot read auth key file."); }
                }
            }
            return r;
        }
    }
}
