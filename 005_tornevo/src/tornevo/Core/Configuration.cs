/*
 * Holds the application-wide static state: version and build stamp, logging switches, directory
 * paths, culture and code page, the active database connection, credential stores and an
 * offset-adjusted clock. The static constructor and the IsInitialized initializer both reach
 * Initialize, which registers code-page encodings, reads the version and link time from the
 * assembly, and creates the payments context. Setup is the entry point for a database: it resets
 * ORM metadata and the common cache, then installs a connection, and the DatabaseKind overload
 * builds that connection by reflection through ConnCreate. The same file defines the DataChanges
 * result types, which collect SingleDataChange entries describing inserts, updates and deletes by
 * record code and tag.
 */
using System.Linq;
using System.Text;
using System.Drawing;
using System.Security;
using tornevo.Core;
using Amazon.Lambda.Core;
using tornevo.Core.API;
using System.Net.Http;
using tornevo.Core.ORM;
using tornevo.Core.API.POS;
using tornevo.Core.Caching;
using tornevo.Core.ORM.Model;
using tornevo.Core.FileLock;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.Model.Executor;

using System;
using System.IO;
using System.Net;
using System.Runtime;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using System.Configuration;
using System.Reflection;
using System.Resources;
using System.Runtime.Caching;
using TimeZoneConverter;
using System.Collections.Generic;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using System.Drawing.Text;
using Alneria.WebRequests;
using tornevo.Core.API.Import;
using alneria.Connectivity.MySql;
using alneria.Connectivity;
using alneria.ORM.Model;
using System.Text.Json;
using Tlk.API.Licensing;
using Tlk.API.Security.Storage;

namespace tornevo.Core
{
  public static class Configuration
  {
    /// <summary>
    /// Calls Initialize only while the initialized flag is still false.
    /// </summary>
    static Configuration()
    {
      if(!initialized)
        Initialize();
    }

    public static tornevo.Core.ORM.Model.Logging.DebugLevel DebugLevel { get; set; }

    public static bool DEBUG = false;
    /// <summary>
    /// True when either the non-query logging switch is on or the debug level reaches query
    /// logging.
    /// </summary>
    public static bool LogAny => LogOther || LogQueries;

    public static bool LogOther = false;
    public static bool LogQueries
    {
      get => tornevo.Core.ORM.Model.Logging.DebugLevel.DebugQueries.IsLevel();
    }
    public static bool LogProcProxy { get => tornevo.Core.ORM.Model.Logging.DebugLevel.DebugAll.IsLevel(); }

    public static tornevo.Core.ORM.Model.Logging.DebugAreas[] CustomDebugLogging = new[] {
      tornevo.Core.ORM.Model.Logging.DebugAreas.LOG_FHMAS,
      tornevo.Core.ORM.Model.Logging.DebugAreas.LOG_EFTPOS,
      tornevo.Core.ORM.Model.Logging.DebugAreas.LOG_PROVIDERINVOICING,
      tornevo.Core.ORM.Model.Logging.DebugAreas.LOG_WEBREQUESTS
      }; //enable deugging by separate areas

    public static bool LogDiffWinmerge = false;
    public static bool LogQueriesForScript = false;
    public static bool LogConnectionString = false;
    private static Version _PublishVersionFull = null;
    private static string publicVersion = null;
    private static Version _PublishVersion = null;
    private static readonly string BuildTimestampFormat = "yyyyMMdd_HHmmss";

    /// <summary>
    /// Enabling raises DebugLevel to DebugQueries only when force is set or that level is not yet
    /// reached; disabling drops back to Default only when the level is exactly DebugQueries, so any
    /// other level such as DebugAll is left as it is.
    /// </summary>
    public static void SetLogQueries(bool enable = true, bool force = false)
    {
      if(enable && (force || !tornevo.Core.ORM.Model.Logging.DebugLevel.DebugQueries.IsLevel()))
        DebugLevel = tornevo.Core.ORM.Model.Logging.DebugLevel.DebugQueries;
      if(!enable && (DebugLevel == tornevo.Core.ORM.Model.Logging.DebugLevel.DebugQueries))
        DebugLevel = tornevo.Core.ORM.Model.Logging.DebugLevel.Default;

    }

    public static string PublishVersionFull => _PublishVersionFull.FormatVersion(true);
    /// <summary>
    /// The name other parts read the publish version under.
    /// </summary>
    public static string publishversion => PublishVersion;
    /// <summary>
    /// The formatted string is cached and rebuilt on the next read after SetPublishVersion clears
    /// it.
    /// </summary>
    public static string PublishVersion
    {
      get
      {
        if(publicVersion == null)
          publicVersion = _PublishVersion.FormatVersion();
        return publicVersion;
      }
    }
    public static Version GetPublishVersion() => _PublishVersion;
    public static void SetPublishVersion(Version version)
    {
      var pv = new Version(version.Major, version.Minor, version.Build);
      _PublishVersion = pv;
      _PublishVersionFull = version;
      publicVersion = null;
    }
    public static string BuildTimestamp { get; private set; }
    public static CultureInfo english_culture = new CultureInfo("en");

    public static bool IsInitialized { get; } = Initialize();
    private static bool initialized = false;
    public static string CurrencySymbol => Thread.CurrentThread.CurrentUICulture.NumberFormat.CurrencySymbol;
    public static string CurrencyDecimalSeparator => Thread.CurrentThread.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator;

    /// <summary>
    /// Returns true so it can serve as the initializer of IsInitialized.
    /// </summary>
    private static bool Initialize()
    {
      // Code-page encodings such as 1253 are not available on .NET until this provider is
      // registered. It must run before any Encoding.GetEncoding call for them. Mono has them
      // itself, and there the provider's lookup calls into Windows (kernel32).
      if (Type.GetType("Mono.Runtime") == null)
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
      enc_ansi = Encoding.GetEncoding(codepage_ansi);
      SetPublishVersion(ReflectionUtils.ProductVersionFromAssemblyVersion());
      // Stored as text in the yyyyMMdd_HHmmss pattern, for example a digit string like
      // 20xxMMdd_hhmmss with the underscore between date and time.
      BuildTimestamp = ReflectionUtils.GetLinkerTime().ToString(BuildTimestampFormat);
      PaymentsContext = new PaymentsContext();
      initialized = true;
      return true;
    }

    public static int? spec_code;
    public static Image Image_Unknown_user;

    public static string define_admin_debuging_OwnerAFM_safe = "";
    public static string define_admin_debuging_Key = "";
    public static bool define_admin_debuging { get => false; }
    public static WebProxy Webproxy = null;
    private static ConnBase _conn = null;
    private static string[] ApplicationAssemblyNames = null;

    #region Store in Configuration

    public static ObjectCache cache = MemoryCache.Default;

    #endregion

    #region *** Directories

    private static string _startup_dir = null;

    public static string company_name = "tornevo Software";
    public static string app_name = "tornevo";
    public static string app_name_default = "tornevo";

    public static string common_ownersgroupname = null;
    /// <summary>
    /// Copies the value at type initialization; later changes to common_ownersgroupname are not
    /// picked up here.
    /// </summary>
    public static string ownersgroupname = common_ownersgroupname;

    /// <summary>
    /// With ownersgroupname null, Path.Combine gets an empty second part and the result is the
    /// common application data folder itself; every path below is derived from this one at type
    /// initialization.
    /// </summary>
    public static string commonappdata = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ownersgroupname ?? "");
    public static string app_dir = System.IO.Path.Combine(commonappdata, app_name_default);
    public static string app_data_dir = System.IO.Path.Combine(app_dir, "Data");
    public static string app_data_settings_dir = System.IO.Path.Combine(app_dir, "Data", "settings");
    public static string app_data_files_dir = System.IO.Path.Combine(app_dir, "Data", "files");
    public static string app_temp_dir = System.IO.Path.Combine(app_dir, "Temp");

    #endregion *** Directories

    #region Logging

    public static IOut Out = null;
    public static AnsiConsoleOut ConsoleOut = new AnsiConsoleOut();
    public static LogfileOut LogfileOut = new LogfileOut();

    public static ILambdaLogger LambdaLogger = null;

    #endregion Logging

    #region local resources
    public static ResourceManager external_resource = null;
    #endregion local resources

    #region testing
    public static string forceloginowner = null;
    public static SimpleFileLock ApplockGlobal = null;
    public static SimpleFileLock Applock = null;
    /// <summary>
    /// Full path of the running executable's main module, read once at type initialization.
    /// </summary>
    public static string startup_filename = Process.GetCurrentProcess().MainModule.FileName;
    #endregion testing

    public static int opt_cust_code = 0;
    public static int opt_code = 0;
    public static int OptionsOwnerCountryCode = 1; //POSTaxVerification only now

    #region *** MRU - DESKTOP Settings
    //these settings are not used by CT - only desk-top version ... still needed for desktop app to override these settings from it's options

    /// <summary>
    /// only for debugging to simulate tablet mode with different layout
    /// </summary>
    public static bool SimulateTablet = false;
    public static bool EnablePeakForms = false;
    public static PrivateFontCollection PrivateFonts = null;

    /// <summary>
    /// if true will not process POS (Fiscalization)
    /// </summary>
    public static bool EnablePOSProcessing = true;
    #endregion

    public static readonly bool TEST_ALLOWDIFFVERSIONS = true;

    public static bool APIClientTestingEndpoint = false;
    public static bool AllowAutomationUI = false;

    public static string appicon = "appicon.ico";

    #region cloud storage
    public static string cloudstorage_dropbox_localpath = null;
    public static string cloudstorage_gdrive_localpath = null;
    #endregion cloud storage

    #region Images
    public static readonly int ImageInvSignMaxWidth_A4 = 350;

    public static readonly int ImageInvSignMaxWidth_A5 = 350;

    public static readonly int ImageInvSignMaxWidth_Receipt80 = 130;

    public static readonly int ImageInvSignMaxHeight_A4 = 170;
    public static readonly int ImageInvSignMaxHeight_A5 = 70;
    public static readonly int ImageInvSignMaxHeight_Receipt80 = 170;

    public static readonly int ImageInvHeaderMaxWidth = 300;

    public static readonly int ImageInvHeaderMaxHeight = 300;
    #endregion Images


    public static string SIGNBOX
    {
      get;
      set;
    }
    /// <summary>
    /// Backed by user-level environment variables under the given store name.
    /// </summary>
    public static EnvironmentVariableStore EnvironmentStore = new EnvironmentVariableStore("isp_envstore",
      EnvironmentVariableTarget.User, false);

    /// <summary>
    /// Production and testing stores both live in memory; the AppCredentialsStore property picks
    /// one by APIClientTestingEndpoint.
    /// </summary>
    private static AppCredentialsStore appCredentialsStore = new AppCredentialsStore(StoreDatasource.InMemory, StageEnum.Production);
    private static AppCredentialsStore appCredentialsStore_Dev = new AppCredentialsStore(StoreDatasource.InMemory, StageEnum.Testing);

    #region TimeDifference storage and TimeZone
    public static DateTime? SyncedWithInternetTimeServer = null;
    public static SystemClockInfo NotifyMaxTimeDiff = null;
    /// <summary>
    /// Offset added to the system clock by Now and UtcNow; zero means the local clock is used as
    /// is.
    /// </summary>
    public static TimeSpan timediff = TimeSpan.FromTicks(0);
    public static TimeZoneInfo SystemTimeZone = TimeZoneInfo.Local;
    public static string default_timezoneid = "GTB Standard Time";
    #endregion
    public static string DatabaseVersion { get; set; }

    public static Installation installation = null;

    #region *** Culture
    public static string default_encoding = "utf-8";
    public static string culture_name = "el-GR";
    /// <summary>
    /// Built from culture_name once, so changing culture_name later does not change this culture.
    /// </summary>
    public static CultureInfo culture = CultureInfo.CreateSpecificCulture(culture_name);
    public static LangEnum DefaultLang { get; set; } = LangEnum.el;
    public static int codepage_ansi = 1253;
    public static Encoding enc_ansi = Encoding.GetEncoding(codepage_ansi);
    #endregion

    #region database connection   
    /// <summary>
    /// simple connections through webbrowser etc
    /// </summary>
    public static void Setup(ApplicationSettingsBase appsettings = null, string[] assemblynames = null, ConnBase _conn = null)
    {
      if(_conn != null)
        DatabaseKind = _conn.DatabaseKind;

      ApplicationSettings = appsettings ?? ApplicationSettings;
      ApplicationAssemblyNames = assemblynames ?? ApplicationAssemblyNames;


      ORMObject.ResetDBMetadata(false);
      CacheCommon.Clear();
      conn = _conn;
    }

    public static alneria.Connectivity.DatabaseKindEnum DatabaseKind;
    /// <summary>
    /// just average clients DatabaseKind.Server
    /// </summary>
    public static void Setup(alneria.Connectivity.DatabaseKindEnum databasekind, ApplicationSettingsBase appsettings = null, string[] assemblynames = null)
    {
      DatabaseKind = databasekind;
      Setup(appsettings, assemblynames, (ConnBase)null);
      conn = ConnCreate();
      Setup(appsettings, assemblynames, conn);
      Log.WriteLine($"DatabaseKind: {DatabaseKind}", true);
    }

    /// <summary>
    /// The shared client, made by HttpClientWrapperFactory (with HttpClientConfig) on first use: it
    /// was null until some other web request had made it.
    /// </summary>
    public static HttpClient HttpClient { get { HttpClientWrapperFactory.Get(); return HttpClientWrapper.GetHttpClient(); } }
    public static Alneria.WebRequests.HttpClientConfig HttpClientConfig { get; set; }


    #region licensing
    public static AuthKeys AuthKeys { get; set; }

    #endregion

    public static ConnBase conn { get => _conn; set => _conn = value; }
    public static ConnBase connLocalDb { get; set; }
    #region shortcuts
    /// <summary>
    /// Both shortcuts are null unless the current connection is of the cast type.
    /// </summary>
    public static IConnSingleFile conn_singlefile => conn as IConnSingleFile;
    public static ConnSqlServer conn_server => conn as ConnMySqlServer;
    /// <summary>
    /// Fall back to fixed file names when the connection is not a single-file one.
    /// </summary>
    public static string ConnDefaultDBFilename => conn_singlefile?.DBFilename ?? "DB.sdf";
    public static string ConnDefaultDB_INITFilename => conn_singlefile?.DB_INITFilename ?? "DB_INIT.sdf";

    /// <summary>
    /// Finds the ConnBase subclass whose type name equals the description attribute of DatabaseKind
    /// among the application assemblies, then calls its static parameterless Create. Such a type
    /// must exist there, since the lookup result is used without a null check. The new connection
    /// gets its statistics manager set up before it is returned.
    /// </summary>
    public static ConnBase ConnCreate()
    {
      var name = DatabaseKind.GetAttrDesc();
      var dbType = ReflectionUtils.AllByAncestorType<ConnBase>(GetApplicationAssemblies()).FirstOrDefault(x => x.Name == name);
      var conn = dbType.GetMethod("Create").Invoke(null, null) as ConnBase;
      conn.InitDbStatsManager();
      return conn;
    }
    #endregion shortcuts

    public static bool AvoidDbUsage { get; set; }

    /// <summary>
    /// Only ever sets the flag, and only for a server connection; a null connection counts as not a
    /// server.
    /// </summary>
    public static void SetAvoidDbUsage()
    {
      if(conn?.IsConnServer ?? false)
        AvoidDbUsage = true;      
    }

    #endregion

    #region reflection helpers
    private static Assembly[] applicationAssemblies;

    /// <summary>
    /// Caches the assembly list and reloads it from ApplicationAssemblyNames when forceReload is
    /// set or HasAny reports the cached array as empty.
    /// </summary>
    public static Assembly[] GetApplicationAssemblies(bool loadWindowsSpecific = false, bool forceReload = false)
    {
      if(forceReload || !applicationAssemblies.HasAny(true))
        applicationAssemblies = ReflectionUtils.GetApplicationAssemblies(ApplicationAssemblyNames);
      return applicationAssemblies;
    }

    #endregion reflection helpers

    #region application dirs
    public static string startup_dir
    {
      get
      {
        return _startup_dir;
      }
      set
      {
        _startup_dir = value;
      }
    }
    #endregion application dirs

    /// <summary>
    /// Rebases app_dir and the Data, settings and Temp paths onto dir; the fields hold strings, so
    /// code that copied an old path keeps it.
    /// </summary>
    public static void SetCommonAppData(string dir)
    {
      commonappdata = dir;

      app_dir = Path.Combine(commonappdata, app_name_default);
      app_data_dir = Path.Combine(Configuration.app_dir, "Data");

      app_data_settings_dir = Path.Combine(Configuration.app_dir, "Data", "settings");
      app_temp_dir = Path.Combine(Configuration.app_dir, "Temp");
    }

    /// <summary>
    /// A three-part version whose third part is 70 or more counts as development: "1.4.72" gives
    /// true, "1.4.5" and any version without exactly three parts give false.
    /// </summary>
    public static bool IsDevel
    {
      get
      {
        int i = -1;
        string[] vs = PublishVersion.Split('.');
        if((vs.Length == 3) && int.TryParse(vs[2], out i) && i >= 70)
          return true;
        return false;
      }
    }

    #region (Bussiness) Owner Configuration
    public static bool DebugExpired { get; private set; }
    public static bool DebugTrialExpired { get; private set; }

    public static bool IsAlternativeOwner { get; set; }
    public static bool InSafeMode { get; set; }

    public static alneria.ORM.Model.OptionsBase options { get; set; } = null;

    public static int[] Margins { get; set; } = null;
    #endregion

    #region CloseApplication
    /// <summary>
    /// returns true if application should exit immediately. uw for WEBSERVER
    /// </summary>
    /// <returns></returns>
    public static bool ExitImmediately()
    {
      if(_ExitImmediately) return true;
      else return false;
    }

    static TaskManager TaskManager { get; set; }
    /// <summary>
    /// Creates the manager on the first call and returns the same instance afterwards.
    /// </summary>
    public static TaskManager GetTaskManager()
    {
      TaskManager ret = TaskManager;
      if(ret == null)
      {
        ret = new TaskManager();
        TaskManager = ret;
      }
      return ret;
    }
    public static bool _ExitImmediately { get; set; }

    #endregion

    #region AppAPI Client

    public static ProviderAPIClientBase APIClient { get; set; }

    public static PaymentsContext PaymentsContext { get; set; }

    #endregion

    /// <summary>
    /// Mirrors the testing-endpoint switch.
    /// </summary>
    public static bool DevIssuesEnabled => APIClientTestingEndpoint;

    public static alneria.API.Admin.AdminAPIAttribute AdminMethod { get; set; }

    /// <summary>
    /// Local addresses also go through the proxy; credentials are attached only when both user name
    /// and password are non-blank.
    /// </summary>
    public static void SetWebProxy(string proxy_address, int proxy_port, string proxy_username, string proxy_password)
    {
      var proxy = new WebProxy(proxy_address, proxy_port);
      proxy.BypassProxyOnLocal = false;
      if(!string.IsNullOrWhiteSpace(proxy_username) && !string.IsNullOrWhiteSpace(proxy_password))
      {
        var netw_credential = new NetworkCredential(proxy_username, proxy_password);
        proxy.Credentials = netw_credential;
      }
      Webproxy = proxy;
    }

    public static AppCredentials _AppCredentials { get; set; }
    /// <summary>
    /// Reads from whichever credential store is active for the current endpoint.
    /// </summary>
    public static ProviderCredentialsCore ProviderCredentials => AppCredentialsStore.GetOne<ProviderCredentialsCore>().Object;
    public static AppCredentialsStore AppCredentialsStore => APIClientTestingEndpoint ? appCredentialsStore_Dev : appCredentialsStore;
    /// <summary>
    /// Replaces the store for the active endpoint only when that store is null or forceInit is set,
    /// then returns the store in effect. Both stores start non-null, so without forceInit the
    /// existing one is kept and appstore is ignored.
    /// </summary>
    public static AppCredentialsStore SetAppCredentialsStore(AppCredentialsStore appstore, bool forceInit = false)
    {
      if(APIClientTestingEndpoint) 
      {
        if(appCredentialsStore_Dev == null | forceInit) 
          appCredentialsStore_Dev = appstore;

        return appCredentialsStore_Dev;
      }
      else
      {
        if(appCredentialsStore == null | forceInit)
          appCredentialsStore = appstore;

        return appCredentialsStore;
      }
    }

    #region Time

    /// <summary>
    /// Uses the IANA zone id through TZConvert, so the conversion from UTC works on both Windows
    /// and non-Windows time zone databases.
    /// </summary>
    public static DateTime NowGreece
    {
      get
      {
        var tz = TZConvert.GetTimeZoneInfo("Europe/Athens");
        var date = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz);
        return date;
      }
    }
    public static ApplicationSettingsBase ApplicationSettings { get; set; }

    /// <summary>
    /// Return Window's current date and time.
    /// </summary>
    /// <returns>DateTime object</returns>
    public static DateTime Now
    {
      get => DateTime.Now.Add(timediff);
    }

    /// <summary>
    /// Same timediff offset as Now; with timediff at five seconds both clocks read five seconds
    /// ahead of the system clock.
    /// </summary>
    public static DateTime UtcNow
    {
      get => DateTime.UtcNow.Add(timediff);
    }

    /// <summary>
    /// Pairs the adjusted local time with the local zone; UtcNowInfo does the same with UTC.
    /// </summary>
    public static DateTimeISO NowInfo
    {
      get => new DateTimeISO(Now, TimeZoneInfo.Local);
    }

    public static DateTimeISO UtcNowInfo
    {
      get => new DateTimeISO(UtcNow, TimeZoneInfo.Utc);
    }
    #endregion Time
  }
  /// <summary>
  /// Adds a typed payload to the change list, such as the object an operation produced.
  /// </summary>
  public class DataChanges<T> : DataChanges
  {
    public DataChanges() : base() { }
    public DataChanges(T obj) : this()
    {
      Object = obj;
    }

    public T Object { get; set; }

    /// <summary>
    /// Merges list and result items through DataChanges.Merge, then takes the other instance's
    /// payload in place of this one's.
    /// </summary>
    public void MergeAllAndObject(DataChanges<T> other)
    {
      base.Merge(other);
      this.Object = other.Object;
    }
  }
  /// <summary>
  /// A Result carrying the list of individual data changes made by an operation.
  /// </summary>
  public class DataChanges : Result
  {
    public DataChanges()
    {
      List = new List<SingleDataChange>();
    }

    [ModelAttributesOther(null)]
    [tornevo.Core.ORM.Model.Attributes.Common("Λίστα μεμονωμένων αλλαγών δεδομένων")]
    public List<SingleDataChange> List { get; set; }

    public SingleDataChange AddUpdateDataChange(int affectedcode, ORMField ormfield, string tag = null)
    {
      return AddUpdateDataChange(affectedcode, new[] { ormfield }, tag);
    }
    public SingleDataChange AddUpdateDataChange(int affectedcode, ORMField[] ormfields, string tag = null)
    {
      var r = new SingleDataChange(TypeOfChange.Update, affectedcode, ormfields, tag);
      List.Add(r);
      return r;
    }
    public SingleDataChange AddInsertDataChange(int affectedcode, string tag = null)
    {
      var r = new SingleDataChange(TypeOfChange.Insert, affectedcode, null, tag);
      List.Add(r);
      return r;
    }
    /// <summary>
    /// Adds the change's own Object to the list, then merges its result items.
    /// </summary>
    public virtual void Merge(DataChange one)
    {
      List.Add(one.Object);
      base.MergeItems(one);
    }

    /// <summary>
    /// The other list is appended after this one, and UserCancelled is taken from other,
    /// overwriting this instance's value rather than combining it.
    /// </summary>
    public virtual void Merge(DataChanges other)
    {
      this.List.AddRange(other.List);
      base.MergeItems(other);
      UserCancelled = other.UserCancelled;
    }

    /// <summary>
    /// True when each entry is either DBNoChange or reports zero affected rows with no positive
    /// record code; an empty list also gives true.
    /// </summary>
    public bool DBNoChangeZeroAffected => List.All(x => x.ExecutionType == TypeOfChange.DBNoChange || (x.NumberOfAffected == 0 && !(x.AffectedCode > 0)));
  }
  public class SingleDataChange
  {
    public SingleDataChange() { }

    public SingleDataChange(int numofrecords, TypeOfChange type) : this()
    {
      ExecutionType = type;
      NumberOfAffected = numofrecords;
    }

    /// <summary>
    /// Change types that count as real data changes for DataChanged and for the automatic count of
    /// one.
    /// </summary>
    static readonly TypeOfChange[] TypesOfDataChanges = new[] { TypeOfChange.Update, TypeOfChange.Insert, TypeOfChange.Delete };

    public SingleDataChange(TypeOfChange type, int affectedcode, ORMField[] ormfield = null, string tag = null) : this()
    {
      AddDataChange(type, affectedcode, ormfield, tag);
    }

    [ModelAttributesOther(null)]
    [tornevo.Core.ORM.Model.Attributes.Common("Τύπος εκτέλεσης της αλλαγής")]
    public TypeOfChange ExecutionType { get; set; }

    [ModelAttributesOther(null)]
    [tornevo.Core.ORM.Model.Attributes.Common("Κωδικός επηρεαζόμενης εγγραφής")]
    public int AffectedCode { get; set; }

    [ModelAttributesOther(null)]
    [tornevo.Core.ORM.Model.Attributes.Common("Αριθμός επηρεαζόμενων εγγραφών")]
    public int NumberOfAffected { get; set; }

    [ModelAttributesOther(null)]
    [tornevo.Core.ORM.Model.Attributes.Common("Ετικέτα για κατηγοριοποίηση αλλαγής")]
    public string Tag { get; set; }

    public ORMField[] ORMFields { get; set; }

    public FileStagingInfo StagingInfo { get; set; }
    /// <summary>
    /// NumberOfAffected becomes 1 only for Update, Insert or Delete with a positive code; otherwise
    /// the previous count stays. Fields and tag are overwritten only by non-null arguments, so
    /// passing null keeps earlier values.
    /// </summary>
    public void AddDataChange(TypeOfChange type, int affectedcode, ORMField[] ormfield = null, string tag = null)
    {
      ExecutionType = type;
      AffectedCode = affectedcode;
      if(TypesOfDataChanges.Contains(ExecutionType) && affectedcode > 0)
        NumberOfAffected = 1;

      if(ormfield != null) ORMFields = ormfield;
      if(tag != null) Tag = tag;
    }

    /// <summary>
    /// Requires all three conditions on this one entry, unlike the list-level property.
    /// </summary>
    public bool DBNoChangeZeroAffected => ExecutionType == TypeOfChange.DBNoChange && NumberOfAffected == 0 && !(AffectedCode > 0);

    [ModelAttributesOther(null)]
    [tornevo.Core.ORM.Model.Attributes.Common("Περιγραφικό μήνυμα της αλλαγής")]
    public string Message => $"{ExecutionType}: {NumberOfAffected} records affected {(AffectedCode > 0 ? $" ({AffectedCode})" : "")}";

    public bool DataChanged => TypesOfDataChanges.Contains(ExecutionType);

    internal void SetMultipleRowsAffected(TypeOfChange type, int numofrecords)
    {
      ExecutionType = type;
      NumberOfAffected = numofrecords;
    }

    /// <summary>
    /// Input is trimmed and ignored when empty; otherwise it is appended after the separator, so
    /// Tag "a" and ApplyTag(" b ") give "a;b", and a null or blank Tag just becomes "b".
    /// </summary>
    internal void ApplyTag(string tag, char separator = ';')
    {
      tag = tag?.Trim() ?? "";
      if(tag == "") return;

      Tag = Tag?.Trim() ?? "";
      if(Tag != "") tag = separator + tag;
      Tag += tag;
    }
  }
}

namespace tornevo.Core
{
  public class DeleteDataChange : DataChange
  {
    public DeleteDataChange(int affectedcode, string tag) : base(TypeOfChange.Delete, affectedcode, null, tag)
    {
    }
  }

  public class InsertDataChange : DataChange
  {
    public InsertDataChange(int affectedcode, string tag) : base(TypeOfChange.Insert, affectedcode, null, tag)
    {
    }
  }

  public class UpdateDataChange : DataChange
  {
    /// <summary>
    /// Records updated by one statement: their number, with no single code.
    /// </summary>
    public UpdateDataChange(int numofrecords, ORMField[] ormfields, string tag) : base(TypeOfChange.Update, 0, ormfields, tag)
    {
      SetMultipleRowsUpdated(numofrecords);
    }
  }

  public class CancelledDataChange : DataChange
  {
    /// <summary>
    /// Marks the change as cancelled, with no record code or fields.
    /// </summary>
    public CancelledDataChange() : base()
    {
      ExecutionType = TypeOfChange.Cancelled;
    }
  }
}
