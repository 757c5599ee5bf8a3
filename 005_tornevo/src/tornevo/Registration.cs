#define USES_DEVEXPOWNER
#define DEX_PUBLIC

#define MOFR

namespace tornevo
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using tornevo.Core;
    using tornevo.Core.API;
    using tornevo.Core.Licensing;
    using tornevo.Core;
    using alneria.Connectivity;
    using Tlk.API;
    using Tlk.API.Licensing;
    using Tlk.API.Utils;
    using tornevo.Core.API.Utils;

#if MOFR
#endif

   

    namespace Core.Registration
    {


        #region Internet

        public static class Internet
        {
            public static InternetResultEnum LastInternetResult = InternetResultEnum.None;

            public static int CheckInternetDaysRegularly = 30;
            public static int CheckInternetDaysWhenRequired = 15;


            public static void PreHandleActivation()
            {
                if (Configuration.AuthKeys == null)
                {
                    string turboActivateDatFile = Tlk.API.Licensing.AuthKeys.TurboActivateDatFile;

                    // We place this here so that we are sure that Defaults.TurboActivateDatFile has finished initalizing.
                    try { Configuration.AuthKeys = new AuthKeys(turboActivateDatFile); }
                    catch (Exception e)
                    {
                        Log.WriteLine("turboactivate filename: " + turboActivateDatFile);
                        Log.Exc(e);
                        if (Configuration.Out != null)
                        {
                            Configuration.Out.ShowError(API.Resource1.Support_CannotLoadRegistrationData, OutChoices.OK, null, true, false, false, e);
                        }
                        Environment.Exit(0);
                    }
                }
            }

            public static InternetActionResult CheckKeyInternet(bool iscomputeractivated, bool forcecheck = false)
            {

                if (!iscomputeractivated)
                {
                    return new InternetActionResult() { ActionResult = iscomputeractivated };
                }
                var settings = Configuration.ApplicationSettings;
                bool? yesNoRequest = null;

                if (forcecheck)
                    yesNoRequest = true;
             
                if (settings.Cast<DateTime>("LWOI") == DateTime.MinValue)
                    settings["LWOI"] = Configuration.Now;

                var dwp = Configuration.Now.Subtract(settings.Cast<DateTime>("LWOI")).TotalDays;
                var confirmedpayment = Configuration.AuthKeys.GetFeatureValue("payment", "0");
                DateTime expires = DateTime.MinValue;
                DateTime.TryParse(Configuration.AuthKeys.GetFeatureValue("expires"), out expires);
                var daystoexpire = expires.Subtract(Configuration.Now).TotalDays;

                Log.WriteLine("dwp: " + dwp.ToString("0.00"));
                Log.WriteLine("daystoexpire: " + daystoexpire.ToString("0.00"));
                Log.WriteLine("confirmedpayment: " + confirmedpayment);

                if (yesNoRequest.GetValueOrDefault()==false && confirmedpayment == "1" && (CheckInternetDaysRegularly <= 0 || dwp < CheckInternetDaysRegularly) && daystoexpire > 30)
                {
                   
                    Log.WriteLine("No need to require internet connection.");
                    return new InternetActionResult() { ActionResult = iscomputeractivated }; ;
                }
                else
                {
                    Log.WriteLine("Internet connection is required.");
                    InternetActionResult internetcheck = Configuration.Out.CheckInternet(yesNoRequest);
                    if (internetcheck.InternetResult == InternetResultEnum.OK)
                    {
                        Log.WriteLine("Internet connection is ok.");
                        settings["LWOI"] = Configuration.Now;
                        settings["LIM"] = DateTime.MinValue;
                        return internetcheck;
                    }
                    else if (internetcheck.InternetResult == InternetResultEnum.NO_NotRequired)
                    {
                        Log.WriteLine("Internet connection not found but not required yet.");
                        if (confirmedpayment == "1" && dwp > CheckInternetDaysRegularly && settings.Cast<DateTime>("LIM") == DateTime.MinValue)
                            settings["LIM"] = Configuration.Now;

                        var dwp2 = Configuration.Now.Subtract(settings.Cast<DateTime>("LIM")).TotalDays;
                        if (confirmedpayment == "1" && dwp < CheckInternetDaysRegularly && daystoexpire <= 30)
                        {
                            return internetcheck;
                        }
                        else if (confirmedpayment == "0" && dwp > CheckInternetDaysWhenRequired)
                        {
                            return CheckKeyInternet(iscomputeractivated, true);
                        }
                        else
                            return internetcheck;
                    }
                    else if (internetcheck.InternetResult == InternetResultEnum.NO_Cancel)
                    {
                        Log.WriteLine("Internet connection is required but not found.");
                        return internetcheck;
                    }
                    else
                        return internetcheck;
                    
                }
            }

            public static bool IfNullBlameTheInternet(object checkifnull, string whatisthetask)
            {

                if (checkifnull == null)
                {
                    Configuration.Out.RestoreApp();
                    var internetcheck = Configuration.Out.CheckInternet(false);
                    if (internetcheck.InternetResult == InternetResultEnum.NO_NotRequired)
                    {
                        if (whatisthetask != null)
                        {
                            Configuration.Out.ShowError(string.Format(API.Resource1.Support_Internet_is_required_for_task, whatisthetask), OutChoices.OK, null, true, false, false, null);
                        }
                    }
                    return false;
                }
                else
                {
                    return true;
                }
            }

            public static string GetProxyString(string username, string password, string server, int port)
            {
                return string.Format("http://{0}:{1}@{2}:{3}/", username, password, server, port);
            }

            public static void SetProxy()
            {
                try
                {
                    var settings = Configuration.ApplicationSettings;
                    if (settings != null && settings.Cast<int>("PROXY_ENABLED") == 1)
                    {
                        AuthKeys.SetCustomProxy(GetProxyString(settings.Cast<string>("PROXY_USERNAME"), settings.Cast<string>("PROXY_PASSWORD"), settings.Cast<string>("PROXY_SERVER"), settings.Cast<int>("PROXY_PORT")));
                    }
                }
                catch (Exception ex)
                {
                    Log.Exc(ex);
                }

            }
        }



        #endregion


        #region UserRegInfo

        public class UserRegInfo
        {

            private static AuthKeys authkeys
            {
                get
                {
                    return Configuration.AuthKeys;
                }
            }

            public static StatusEnum Status = StatusEnum.TRIAL_EXPIRED;

            private static OwnerData[] _all_allowed = null;

            public static StatusEnum StatusStatic
            {
                get
                {
                    if (Configuration.DebugTrialExpired) return StatusEnum.TRIAL_EXPIRED;
                    return Status;
                }
            }

            public static bool IsTrial()
            {
                return Status == StatusEnum.TRIAL_ACTIVE || Status == StatusEnum.TRIAL_EXPIRED;
            }

            public static void SetReadOnlyMode()
            {

                switch (Status)
                {
                    case StatusEnum.ACTIVE:
                        if (Configuration.define_admin_debuging)
                        {
                            IsReadOnlyMode = ReadOnlyModeEnum.NO;
                            break;
                        }
                        else if (
                            Configuration.IsAlternativeOwner ||
                            OwnerData != null && OwnerData.isreadonly
                            )
                            IsReadOnlyMode = ReadOnlyModeEnum.ALTERNATIVE_OWNER_READONLY;
                        else
                            IsReadOnlyMode = ReadOnlyModeEnum.NO;


                        break;
                    case StatusEnum.TRIAL_ACTIVE:
                        IsReadOnlyMode = ReadOnlyModeEnum.NO;
                        break;
                    case StatusEnum.TRIAL_EXPIRED:
                    case StatusEnum.EXPIRED:
                        IsReadOnlyMode = ReadOnlyModeEnum.STATUS_EXPIRED;
                        break;
                }
            }

            public static InternetActionResult<Core.ORM.Model.BackupInstance> ThereIsNewerCloudDB { get; set; }

            public enum ValidKeyInstalledEnum
            {
                Yes=0,
                No=1,
                InternetError=2,
            }

            protected static ValidKeyInstalledEnum? ValidKeyInstalledCached = null;

            public static ValidKeyInstalledEnum ValidKeyInstalled
            {
                get
                {
                    if (ValidKeyInstalledCached == null || (alneria.Connectivity.ConnBase.RemoteDB && ValidKeyInstalledCached == ValidKeyInstalledEnum.No) || ValidKeyInstalledCached == ValidKeyInstalledEnum.InternetError)
                    {
                        if (authkeys == null) Internet.PreHandleActivation();
                        var internetcheck = Configuration.Out.CheckInternet(alneria.Connectivity.ConnBase.RemoteDB);
                        ValidKeyInstalledCached = authkeys.IsActivated() && (internetcheck.InternetResult == InternetResultEnum.OK || internetcheck.InternetResult == InternetResultEnum.NO_NotRequired)
                            ? ValidKeyInstalledEnum.Yes
                            : ValidKeyInstalledEnum.No;
                    }
                    return ValidKeyInstalledCached.Value;

                }
            }


            public static string GetPKey()
            {
                return authkeys.GetPKey();
            }

            public static ReadOnlyModeEnum IsReadOnlyMode { get; set; }

            public static bool IsActivated()
            {
                return authkeys.IsActivated();
            }

            public static bool IsPrimaryOwner
            {
                get
                {
                    return Configuration.app_name_default == Configuration.app_name;
                }
            }

            public static string GetInstallationFolderName(string app_name = null)
            {
                return (app_name ?? Configuration.app_name).Substring(Configuration.app_name_default.Length).TrimStart('-');
            }

            public static string InstallationName
            {
                get
                {
                    var afm = GetInstallationFolderName();
                    return string.IsNullOrEmpty(afm) ? PrimaryAFM : afm;
                }
            }

            public static string PrimaryAFM
            {
                get
                {
                    if(ValidKeyInstalled != ValidKeyInstalledEnum.Yes) return null;
                    return authkeys.GetFeatureValue("owner");
                }
            }

            public static OwnerData[] AllowedOwners
            {
                get
                {
                    if (_all_allowed != null) return _all_allowed;
                    var list = new List<OwnerData>
                    {
                        CreatePrimaryOwnerData() 
                    };

                    if (ValidKeyInstalled == ValidKeyInstalledEnum.Yes)
                    {
                        var secondaryowners_json = authkeys.GetFeatureValue("secondary_owners");
                        var secondaryowners = OwnerData.ParseSecondaryOwners(secondaryowners_json);
                        list.AddRange(secondaryowners);
                    }

                    _all_allowed = list.ToArray();
                    return _all_allowed;
                }
            }

            public static string OwnerAFM
            {
                get
                {
                    return AFM_Branch?.Item1;
                }
            }
            public static int? BranchId
            {
                get
                {
                    return AFM_Branch?.Item2;
                }
            }

            private static (string,int)? AFM_Branch
            {
                get
                {
                    if (ValidKeyInstalled != ValidKeyInstalledEnum.Yes) return null;

                    var ownername = GetInstallationFolderName();
                    if (ownername == null) return null;

                    if (ownername == "") return (PrimaryAFM, 0);


                    var result = SplitAFM_Branch(ownername);
                    if (result != null) return result;

                    return (ownername, 0);
                }
            }

            private static (string,int)? SplitAFM_Branch(string ownername)
            {
                (string,int) result = ("",0);

                if (ownername.Contains('#'))
                {
                    int id = 0;
                    var splt = ownername.Split('#');
                    if (splt.Length == 2 && int.TryParse(splt[1], out id))
                    {
                        result.Item1 = splt[0];
                        result.Item2 = id;
                        return result;
                    }
                }

                return null;
            }

            public static void SaveLastLogin(ApplicationSettingsBase settings)
            {
                string value = Configuration.app_name;

                if (Configuration._AppCredentials?.DbServerInstallationId is string[] companyids)
                    value = companyids.ToText(";");

                if (settings?["LAST_OWNER_LOGIN"].ToString() != value)
                {
                    settings["LAST_OWNER_LOGIN"] = value;
                    settings.Save();
                }
            }

            public static (string, string) ParseLastLoginValue(string value)
            {
                string servers = DbServerDetails.None.Name;
                string installationids = "";
                var index = value.Split(';');
                if (index != null)
                {
                    if (index.Length == 1)
                        installationids= index[0];
                    else
                    {
                        servers = index[0];
                        installationids = index[1];
                    }            
                }

                return (servers, installationids);
            }

            public static bool CheckIfNotTrial()
            {
                var result = ValidateIfTrial();

                if (result != null)
                {
                    result.ShowDialog();
                    return false;
                }
                else
                {
                    return true;
                }
            }

            public static ResultItem ValidateIfTrial()
            {
                return IsTrial() ? new ResultItem(API.Resource1.Common_NotSupportedInTrialMode) : null;
            }

            public static bool IsOwnerAllowed
            {
                get
                {
                    var owner_afm = InstallationName;
                    if (owner_afm == null)
                        return false;

                    var owners = AllowedOwners;
                    return owners != null && owners.Any(x => x.owner == owner_afm);
                }

            }

            public static string AWSIAM
            {
                get
                {
                    if (ValidKeyInstalled != ValidKeyInstalledEnum.Yes) return "";
                    return authkeys.GetFeatureValue("awsiam", "");
                }
            }

            private static OwnerData CreatePrimaryOwnerData()
            {
                var o = new OwnerData
                {
                    owner = PrimaryAFM,
                    isprimaryowner = true,
                    email = VerifiedEmail,
                    authrecipients = AuthRecipients,
                    expires = Expires,
                    mods = Mods,
                    remote_userid = RemoteUserId.GetValueOrDefault(),
                    remote = Remote.ToJsonString()
                };

                return o;
                
            }

            private static OwnerData GetOwnerData(bool? isprimary = null)
            {
                return AllowedOwners.FirstOrDefault(x =>
                    (isprimary == null || x.isprimaryowner == isprimary.Value) && x.owner == InstallationName);
            }

            private static OwnerData OwnerData
            {
                get
                {
                    return AllowedOwners.FirstOrDefault(x => x.owner == InstallationName);
                }
            }

            public static string[] AuthRecipients
            {
                get
                {
                    string[] authrecipients = null;
                    if (ValidKeyInstalled == ValidKeyInstalledEnum.Yes)
                    {
                        var authrecipients_json = authkeys.GetFeatureValue("auth_recipients", "");
                        if (!string.IsNullOrWhiteSpace(authrecipients_json))
                            authrecipients_json.TryParseJson(out authrecipients);
                    }
                    if (!IsPrimaryOwner)
                    {
                        var o = GetOwnerData(IsPrimaryOwner);
                        if (o != null && o.authrecipients != null)
                            return o.authrecipients;
                    }
                    return authrecipients;
                }
            }

            public static string Mods
            {
                get
                {
                    var mods = "0";
                    if (ValidKeyInstalled == ValidKeyInstalledEnum.Yes)
                        mods = authkeys.GetFeatureValue("mods", "0");

                    if (!IsPrimaryOwner)
                    {
                        var o = GetOwnerData(IsPrimaryOwner);
                        if (o != null && !string.IsNullOrWhiteSpace(o.mods)) return o.mods;
                    }
                    return mods;
                }
            }

            public static DateTime Expires
            {
                get
                {
                    DateTime expires = DateTime.MinValue;
                    if (ValidKeyInstalled == ValidKeyInstalledEnum.Yes)
                    {
                        DateTime.TryParse(authkeys.GetFeatureValue("expires"), out expires);
                    }
                    if (!IsPrimaryOwner)
                    {
                        var o = GetOwnerData(IsPrimaryOwner);
                        if (o != null && o.expires != null) return o.expires.Value;
                    }
                    return expires;
                }
            }

            public static string VerifiedEmail
            {
                get
                {
                    string verifiedEmail = "";
                    if (ValidKeyInstalled == ValidKeyInstalledEnum.Yes)
                    {
                        verifiedEmail = authkeys.GetFeatureValue("verifiedemail", "");

                        if (!IsPrimaryOwner)
                        {
                            var o = GetOwnerData(IsPrimaryOwner);
                            if (o != null && o.email != null) return o.email;
                        }
                    }
                    return verifiedEmail;
                }
            }

            private static string[] _remote = null;
            public static string[] Remote
            {
                get
                {
                    if (_remote == null)
                    {
                        if (ValidKeyInstalled == ValidKeyInstalledEnum.Yes)
                        {
                            var remote_json = authkeys.GetFeatureValue("remote", "");
                            if (!string.IsNullOrWhiteSpace(remote_json))
                                remote_json.TryParseJson(out _remote);

                        }
                        _remote = _remote ?? new string[0];
                    }

                    return _remote;
                }
            }

            private static int? _remoteUserId = null;

            public static int? RemoteUserId
            {
                get
                {
                    if (_remoteUserId == null) 
                    { 
                        if (ValidKeyInstalled == ValidKeyInstalledEnum.Yes)
                        {

                            if (IsPrimaryOwner)
                            {
                                var remote_userid_json = authkeys.GetFeatureValue("remote_user_id", "0");
                                if (!string.IsNullOrWhiteSpace(remote_userid_json))
                                    remote_userid_json.TryParseJson(out _remoteUserId);
                            }
                            else
                            {

                                var o = GetOwnerData(IsPrimaryOwner);
                                if (o != null)
                                    _remoteUserId = o.remote_userid;

                            }

                        }
                        _remoteUserId = _remoteUserId ?? 0;
                    }

                    return _remoteUserId;
                }
            }

            public static Result<UserRegInfoRemote> GetUserRegInfoForRemote(string remoteName)
            {
                var r = new Result<UserRegInfoRemote>();

                if (string.IsNullOrWhiteSpace(remoteName))
                {
                    r.AddError("Expected remote id not set to a valid value."); return r;
                }
                
                if (ValidKeyInstalled!= ValidKeyInstalledEnum.Yes)
                {
                    r.AddError("Registration key is not found"); return r;
                }

                if (OwnerAFM == null || CustomersCore.ValidateGreekAFM(OwnerAFM) != null)
                {
                    r.AddError("AFM not set to a valid value."); return r;
                }

                if (string.IsNullOrWhiteSpace(GetPKey()))
                {
                    r.AddError("Registration key value is missing."); return r;
                }

                if (!Remote.ContainsNoCase(remoteName))
                {
                    r.AddError("Η εγκατάσταση δεν έχει οριστεί για απομακρυσμένη χρήση (Remote)"); return r;
                }

                var o = GetOwnerData(IsPrimaryOwner);
                if (o.remote_userid <= 0)
                {
                    r.AddError($"Η εγκατάσταση " + o.owner + " δεν έχει οριστεί για απομακρυσμένη χρήση (RemoteUserId)"); return r;
                }

                r.Object = new UserRegInfoRemote(GetPKey(), Remote, InstallationName, o.remote_userid, PrimaryAFM, IsPrimaryOwner);
                
                return r;
            }

            public static ResultItem IsTrialResult(string featureName = null)
            {
                if (IsTrial()) return new ResultItem(new[] { API.Resource1.Common_NotSupportedInTrialMode, featureName != null ? "Ενότητα: " + featureName : "" }.ToTextLines(true, 1)); else return null;
            }

            private static ExtraFeaturesEnum? _extrafeatures = null;
            public static ExtraFeaturesEnum ExtraFeatures
            {
                get
                {
                    if (_extrafeatures == null)
                    {
                        string extrafeatures = "";
                        ExtraFeaturesEnum actual_extrafeatures = ExtraFeaturesEnum.None;
                        if (ValidKeyInstalled == ValidKeyInstalledEnum.Yes)
                        {
                            extrafeatures = authkeys.GetFeatureValue("features2", ExtraFeaturesEnum.None.ToString());
                            Enum.TryParse<ExtraFeaturesEnum>(extrafeatures, out actual_extrafeatures);
                            
                        }
                        _extrafeatures = actual_extrafeatures;
                    }

                    return _extrafeatures.Value;
                }
            }


            public static void ResetAll()
            {
                ReloadOwners();
                CleanValidKeyInstalledCache();
              
                _remote = null;
                _remoteUserId = null;
                _extrafeatures = null;
            }

            public static void ReloadOwners()
            {
                _all_allowed = null;
            }

            public static void CleanValidKeyInstalledCache()
            {
                ValidKeyInstalledCached = null;

            }

        }
#endregion

        public class UserRegInfoRemote
        {
            public UserRegInfoRemote(string pkey, string[] remote, string ownerAFM, int? remoteUserId, string primaryOwnerAFM, bool isPrimaryOwner)
            {
                PKey = pkey;
                Remote = remote;
                OwnerAFM = ownerAFM;
                RemoteUserId = remoteUserId;
                PrimaryOwnerAFM = primaryOwnerAFM;
                IsPrimaryOwner = isPrimaryOwner;
            }
            public string PKey { get; }
            public string[] Remote { get; }
            public string OwnerAFM { get; }
            public int? RemoteUserId { get; }
            public string PrimaryOwnerAFM { get; }
            public bool IsPrimaryOwner { get; }


            public object FullOwnerName => IsPrimaryOwner
                ? OwnerAFM
                : PrimaryOwnerAFM + "/" + OwnerAFM;
        }
    }
}
