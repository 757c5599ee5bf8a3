/*
 * Describes database servers and the helpers used to reach them. DbServerDetails holds the
 * connection settings and proc-proxy defaults, a static catalog of predefined servers filtered by
 * the user's registration, and the rules for mapping table names to view names. Each subclass
 * changes how credentials are produced: basic auth hashes host, database and user; the admin
 * variants clear the proxy, view and installation-id flags and return no password; the IAM variant
 * makes sure a certificate bundle is on disk, then fetches an RDS IAM token. Around these sit
 * parameter helpers, audit handling, a foreign-key value type, verify-flag checks and import
 * options.
 */
using System.Data.Common;
using System.Text.RegularExpressions;

using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.Aws;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using static tornevo.Core.Configuration;

namespace alneria.Connectivity;

/// <summary>
/// Called with the parameters used for UpdateLocalRecords; AuditableObject must also be an
/// ORMObject, because it is cast and dereferenced without a check.
/// </summary>
public class DbAudit
{
    public AuditLevel AuditLevel { get; set; }
    public IAuditable AuditableObject { get; set; }
    /// <param name="dbparameters">sql parameters used for UpdateLocalRecords</param>
    public void HandleAuditTables(System.Data.Common.DbParameter[] dbparameters)
    {
        // Only AuditLevel.Always does anything. The original Code is saved into Audit_CodeOrig
        // before Code is set to -1, because the version update below finds the main row by that
        // saved code. For example, Code 42 with prefix "inv" and Audit_VersionId 3 gives the
        // filter "pk = 42" and sets inv_version_id to 4. The save itself runs with Code -1.
        if (AuditLevel == AuditLevel.Always)
        {
            // backup existive object
            var audit = AuditableObject as ORMObject;
            this.AuditableObject.Audit_CodeOrig = audit.Code;
            audit.Code = -1;
            string table = (AuditableObject as ORMObject).DBMetaData.Table;
            // save record in audit tables
            if (audit is ORMObjectSave)
                (audit as ORMObjectSave).SaveChanges();
            else
                audit.Save();

            var pk = audit.DBMetaData.PrimaryKeyField;
            var px = audit.DBMetaData.Prefix;
            // update version of main object
            conn.UpdateLocalRecords(table, pk + " = " + AuditableObject.Audit_CodeOrig, [
            conn.Db.DbParameter(px + "_version_id"
            , AuditableObject.Audit_VersionId + 1)]);

        }
    }
}
public static class DbParameterExtensions
{
    /// <summary>
    /// Read from conn.Db on every access rather than cached, so it follows whatever connection is
    /// current.
    /// </summary>
    static Db db => conn.Db;
    /// <summary>
    /// Turns each field into a parameter through the current Db, then builds the WHERE text from
    /// those same parameters, so the clause and the array stay paired.
    /// </summary>
    public static (string whereClause, System.Data.Common.DbParameter[] dbParameters) ToWhereClause(this ORMField[] fields)
    {
        var parameters = fields.SelectToArray(f => db.SetDbParameter(f));
        return (whereClause: db.ToSqlWhereClause(parameters), dbParameters: parameters);
    }
    /// <summary>
    /// Joins the parameter conditions with " AND ".
    /// </summary>
    public static string ToSqlWhereClause(this System.Data.Common.DbParameter[] param ) => db.ToSqlClause(param," AND ");
    public static System.Data.Common.DbParameter GetByName(this IEnumerable<System.Data.Common.DbParameter> @params, string parameterName)
    {
        if (parameterName.IsEmpty())
            return null;
        parameterName = parameterName.Trim().TrimStart('@');

        var param = @params.FirstOrDefault(p => p.ParameterName.Trim().TrimStart('@').EqNoCase(parameterName));
        return param;
    }
}
public class DBParameters : List<System.Data.Common.DbParameter>
{
    /// <summary>
    /// Looks up by exact, case-sensitive name with any '@' kept, unlike GetByName, and gives null
    /// when nothing matches.
    /// </summary>
    public new System.Data.Common.DbParameter this[string parametername] => this.FirstOrDefault(x => x.ParameterName == parametername);
    Db db = null;
    /// <summary>
    /// Every parameter that With adds is created through this Db, so it must not be null.
    /// </summary>
    public DBParameters(Db db) => this.db = db;
    /// <summary>
    /// Fluent builder: passes the SqlDbType only when one is given, then returns this list so calls
    /// can be chained.
    /// </summary>
    public DBParameters With(string parameterName, object value, System.Data.SqlDbType? SqlDbType = null)
    {
        if (SqlDbType != null)
            this.Add(db.DbParameter(parameterName, value, SqlDbType.Value));
        else
            this.Add(db.DbParameter(parameterName, value));
        return this;
    }


}
public class DbServerAwsRDSAdmin : DbServerBasicAuth
{
    /// <summary>
    /// After the base setup, turns off proc proxy, table-to-view mapping and installation id, and
    /// marks the server as admin.
    /// </summary>
    public DbServerAwsRDSAdmin(int code, string name, string description, string hostname) : base(code, name, description, hostname)
    {
        this.DisableForAdmin();
        this.IsAdmin = true;
    }
    public override string DbUser => this.DbUserAdmin;
    /// <summary>
    /// Returns null instead of a Result, so callers must check for null before reading it.
    /// </summary>
    public override Result<string> GetPassword(string username)
    {
        return null;
    }

}

public class DbServerAwsRDSIAM : DbServerBasicAuth
{
    /// <summary>
    /// Placeholders are {0} server, {1} user, {2} password and {3} database; the port is fixed at
    /// 3306.
    /// </summary>
    const string cstring = "Server={0};User ID={1};Database={3};Port=3306;Password={2}";
    /// <summary>
    /// Virtual so subclasses can change where certificate bundles are kept. It is read from the
    /// constructor through GetFilePathForUrl, so an override runs before the subclass constructor
    /// body.
    /// </summary>
    virtual public string SSLCertFolder => Configuration.app_data_dir;
    /// <summary>
    /// Candidate bundles, each with its expected MD5, tried in this order by EnsureSslCertfile.
    /// </summary>
    private (string URL, string MD5)[] SSLCertURLs => [
            ("https://truststore.pki.rds.amazonaws.com/eu-west-1/eu-west-1-bundle.pem","c6284375e13b7694e147f1ebbc48fa55"),
                ("https://truststore.pki.rds.amazonaws.com/global/global-bundle.pem","f8931e158c64e9adfff58ce10e124159")
        ];
    public (string URL, string MD5) SSLCertURL => this.SSLCertURLs[0];

    /// <summary>
    /// Keeps only the file name of the URL path, so each bundle is stored directly in SSLCertFolder
    /// under its own name.
    /// </summary>
    private string GetFilePathForUrl(string url) => Path.Combine(this.SSLCertFolder, Path.GetFileName(new Uri(url).LocalPath));
    string GetSSLPart(string certPath) => "; SslMode=Required;SslCa=" + certPath;

    public DbServerAwsRDSIAM(int code, string name, string description, string hostname) : base(code, name, description, hostname)
    {
        // Starts by pointing SslCa at the first bundle's local path, even before that file exists.
        // GetPasswordAsync later replaces it with the bundle that was actually found or
        // downloaded.
        this.ConnectionStringFormat = cstring + this.GetSSLPart(this.GetFilePathForUrl(this.SSLCertURL.URL));
    }
    public override Result<string> GetPassword(string username)
    {
        // For easier server code., get the password as soon as the Db Object is created.
        return Task.Run(() => GetPasswordAsync(username)).GetAwaiter().GetResult();
    }
   
    /// <summary>
    /// The steps run in order, and a step that leaves the result unfinished stops the rest. For a
    /// host that is not RDS it returns an empty result with no password. Otherwise the username
    /// must match DbUser, the certificate is ensured and the connection string switched to it, an
    /// RDS client is created for this server, and its IAM token becomes the result's Object.
    /// </summary>
    public async Task<Result<string>> GetPasswordAsync(string username)
    {
        string value = default;
        var r = new Result<string>();
        Log.WriteLine("Checking if server is AWS RDS...");
        if (!IsAwsRDS()) return r;
        if (username != this.DbUser)
        {
            r.AddError("Invalid username");
            return r;
        }

        Log.WriteLine("Ensuring SSL certificate is available and valid...");
        var ensure = await this.EnsureSslCertfile();
        r.MergeItems(ensure);
        if (!r.Finished) return r;

        Log.WriteLine("Using SSL certificate: " + ensure.Object);
        var certPath = ensure.Object;
        if (certPath != null)
            this.ConnectionStringFormat = cstring + this.GetSSLPart(certPath);

        Log.WriteLine("Creating RDS client and fetching IAM token...");
        var res_create = await AwsHelper.CreateRDSForOwner(this);
        r.MergeItems(res_create);
        if (!r.Finished) return r;

        Log.WriteLine("Retrieving RDS IAM authorization token...");
        var res_gettoken = await AwsRDS.AwsRds.GetRDSAuthorizationToken();
        r.MergeItems(res_gettoken);
        var token = r.Finished ? res_gettoken.Object : null;
        if (token?.Value != null)
            r.Object = value = token.Value;
        Log.WriteLine("Finished retrieving IAM token.");

        return r;
    }
    /// <summary>
    /// Works in two passes over SSLCertURLs. The first reuses an existing file whose MD5 matches;
    /// CheckMD5 returning null means a match. The second downloads each URL in turn and returns the
    /// first path that downloads and checks correctly.
    /// </summary>
    private async Task<Result<string>> EnsureSslCertfile()
    {
        Result<string> r = new();

        // First, check if certificate already exists and is valid
        foreach (var certUrl in this.SSLCertURLs)
        {
            string filePath = this.GetFilePathForUrl(certUrl.URL);
            if (File.Exists(filePath))
            {
                // Verify MD5 if available
                if (certUrl.MD5 != null)
                {
                    var md5Result = WebUtils.CheckMD5(filePath, certUrl.MD5);
                    if (md5Result == null) // Success
                    {
                        r.Object = filePath;
                        return r; // Certificate exists and is valid
                    }
                }
            }
        }

        // Try each download URL until one succeeds
        foreach (var certUrl in this.SSLCertURLs)
        {
            string filePath = this.GetFilePathForUrl(certUrl.URL);

            try
            {
                // Ensure directory exists
                if (!Directory.Exists(this.SSLCertFolder))
                    Directory.CreateDirectory(SSLCertFolder);

                // Remove any corrupted partial download
                if (File.Exists(filePath))
                    File.Delete(filePath);

                // Attempt download with timeout
                Log.WriteLine("Attempting download from: " + certUrl.URL);
                var r_download = await WebUtils.DownloadFile(certUrl.URL, filePath, certUrl.MD5);

                if (r_download.Finished)
                {
                    Log.WriteLine("Successfully downloaded certificate to: " + filePath);
                    r.Object = filePath;
                    return r;
                }
                else
                {
                    Log.WriteLine("Failed to download from: " + certUrl.URL);
                    // Download errors are merged but the loop continues. Exceptions are only
                    // logged, which is why the generic error below is added when nothing else was
                    // recorded.
                    r.Merge(r_download);
                    Log.WriteResult(r_download);
                }
            }
            catch (Exception ex)
            {
                Log.Exc(ex);
                Log.WriteLine("Error downloading from: " + certUrl.URL);
            }
        }

        // If we get here, all download attempts failed
        if (!r.HasErrors)
            r.AddError("Failed to download certificate from any available source");

        // On failure Object stays null and the result carries errors, which GetPasswordAsync uses
        // to stop early.
        return r;
    }
}

public class DbServerAwsRDSLambda : DbServerAwsRDSIAM, ILambdaHost
{
    public DbServerAwsRDSLambda(int code, string name, string description, string hostname = null) : base(code, name, description, hostname) { }

    /// <summary>
    /// Keeps bundles under startup_dir/Rds. It uses only static configuration, so it is safe to
    /// reach during the base constructor.
    /// </summary>
    public override string SSLCertFolder => Path.Combine(Configuration.startup_dir, "Rds");
}
public class DbServerAwsRDSLambdaAdmin : DbServerAwsRDSAdmin, ILambdaHost
{
    public DbServerAwsRDSLambdaAdmin(int code, string name, string description, string hostname = null) : base(code, name, description, hostname) { }
}

/// <summary>
/// Like the RDS admin server, it clears the proxy, view and installation-id flags and returns a
/// null password, but it does not set IsAdmin.
/// </summary>
public class DbServerBasicAuthAdmin : DbServerBasicAuth
{
    public DbServerBasicAuthAdmin(int code, string name, string description, string hostname = null) : base(code, name, description, hostname)
    {
        this.DisableForAdmin();
    }
    public override string DbUser => this.DbUserAdmin;
    public override Result<string> GetPassword(string username)
    {
        return null;
    }
}
public class DbServerBasicAuth : DbServerDetails
{
    /// <summary>
    /// Fixes the kind as MySqlServer with the given schema, user and admin-user names, and leaves
    /// the connection string format null.
    /// </summary>
    public DbServerBasicAuth(int code, string name, string description, string hostname) : base(code, name, DatabaseKindEnum.MySqlServer, description, hostname, "tornevo-db", "tornevo-user", "tornevo-admin", null)
    {
    }
    /// <summary>
    /// A plain substring test on the host name.
    /// </summary>
    protected bool IsAwsRDS() => this.Hostname.Contains("rds.amazonaws.com");

}


public class DbServerDetails : ORMObject, ICaption, ICaption<int>
{
    /// <summary>
    /// Both lookups search only AllAllowed, so a server that exists in Common but is not registered
    /// gives null.
    /// </summary>
    public static DbServerDetails GetCommon(string name) => AllAllowed.FirstOrDefault(x => x.Name.EqNoCase(name));
    public static DbServerDetails GetCommon(int code) => AllAllowed.FirstOrDefault(x => x.Code == code);
    /// <summary>
    /// Static initializers run in textual order, so these endpoints must stay above the server
    /// fields that read them. Otherwise those servers would be built with null host names.
    /// </summary>
    static string ProdRDSClusterEndpoint = "prod-db.eu-west-1.rds.amazonaws.com.example";
    static string DemoRDSClusterEndpoint = "demo-db.eu-west-1.rds.amazonaws.com.example";
    /// <summary>
    /// Should be used when (a) creating a new database on a fresh server and (b) when scripting an existing database
    /// </summary>
    public static string DefaultSchemaName = "tornevo-db";
    /// <summary>
    /// Placeholder entry with Code -1, listed first in Common.
    /// </summary>
    public static DbServerDetails None = new DbServerDetails { Code = -1, Name = "none", Description = Resource1.Admin_SingleDbConnection };
    public static DbServerAwsRDSAdmin DemoAWSAdmin = new DbServerAwsRDSAdmin(10, "demo-admin", "Demo database (aws) - admin", DemoRDSClusterEndpoint);
    public static DbServerAwsRDSLambdaAdmin DemoAWSLambdaAdmin = new DbServerAwsRDSLambdaAdmin(7, "demo-lambda-admin", "Demo database (aws) - lambda admin", DemoRDSClusterEndpoint);
    public static DbServerAwsRDSLambdaAdmin ProdAWSLambdaAdmin = new DbServerAwsRDSLambdaAdmin(12, "prod-lambda-admin", "Απομακρυσμένη βάση δεδομένων (amazonws) - lambda admin", ProdRDSClusterEndpoint);
    public static DbServerAwsRDSIAM DemoAWS = new DbServerAwsRDSIAM(11, "demo", "Demo database (aws)", DemoRDSClusterEndpoint);
    public static DbServerAwsRDSLambda DemoAWSLambda = new DbServerAwsRDSLambda(5, "demo-lambda", "Demo database (aws) - lambda access", DemoRDSClusterEndpoint);
    public static DbServerAwsRDSAdmin ProdAWSAdmin = new DbServerAwsRDSAdmin(3, "prod-admin", "Απομακρυσμένη βάση δεδομένων (amazonws) - admin", ProdRDSClusterEndpoint);
    public static DbServerAwsRDSIAM ProdAWS = new DbServerAwsRDSIAM(6, "prod", "Απομακρυσμένη βάση δεδομένων (amazonws)", ProdRDSClusterEndpoint);
    public static DbServerAwsRDSLambda ProdAWSLambda = new DbServerAwsRDSLambda(13, "prod-lambda", "Απομακρυσμένη βάση δεδομένων (amazonws) - lambda access", ProdRDSClusterEndpoint);

    /// <summary>
    /// Every predefined server, as the source that AllAllowed filters.
    /// </summary>
    static DbServerDetails[] Common = [None, DemoAWS, DemoAWSAdmin, DemoAWSLambda, DemoAWSLambdaAdmin, ProdAWS, ProdAWSAdmin, ProdAWSLambda, ProdAWSLambdaAdmin];

    /// <summary>
    /// Rebuilt on every read. It keeps the entries whose Name the registration's Remote value
    /// contains, compared without regard to case. A null Remote gives an empty list.
    /// </summary>
    public static List<DbServerDetails> AllAllowed { get => Common.Where(x => tornevo.Core.Registration.UserRegInfo.Remote?.ContainsNoCase(x.Name) == true).ToList(); }
    /// <summary>
    /// General purpose hash function
    /// </summary>
    internal Result<string> CalculateHash() => new Result<string>(Crypto.CalculateSHA1($"{this.Hostname}-{this.Database}-{this.DbUser}"));

    public string ViewPrefix { get; set; } = "VW_";
    public DbServerDetails() { }
    /// <summary>
    /// DbUser and DbUserAdmin are get-only, so this constructor is the only place they are set. It
    /// also seeds the proxy procedure settings, which the remarks below say are recalculated once
    /// connected.
    /// </summary>
    public DbServerDetails(int code, string name, DatabaseKindEnum dbKind, string description, string hostname, string database, string dbuser, string dbadminuser, string cstringformat)
    {
        this.Code = code;
        this.Name = name;
        this.Hostname = hostname;
        this.DbKind = dbKind;
        this.Description = description;
        this.Database = database;
        this.DbUser = dbuser;
        this.DbUserAdmin = dbadminuser;
        this.Visible = true;

        this.Port = 3306;
        this.ConnectionStringFormat = cstringformat;
        this.UserProcProxy = true;
        this.ProcProxy_TotalParams = 20;
        this.ProcProxy40_TotalParams = 40;
        this.ProcProxyUpdate_TotalParams = 100;
        this.ProcProxy_ParamName_Statement = "@stmt";
        this.ProcProxy_ParamPrefix = "@p{0}";
        this.ProcProxy_ParamName_InstallationId = "@userid";
        this.ProcProxy_ParamName_UserKey = "@usercred";
        this.TablesToViews = true;
        this.IncludeInstallationId = true;
    }

    /// <summary>
    /// Called from subclass constructors after this constructor has turned these three flags on.
    /// </summary>
    protected void DisableForAdmin()
    {
        this.UserProcProxy = false;
        this.TablesToViews = false;
        this.IncludeInstallationId = false;
    }

    public string ConnectionStringFormat { get; set; }
    public bool UserProcProxy { get; protected set; }
    /// <summary>
    /// Server name. Should not be changed manually. It is readonly because it is registered in several .ini files
    /// </summary>
    public string Name { get; private set; }
    public string Hostname { get; set; }
    public DatabaseKindEnum DbKind { get; set; }
    public string Description { get; set; }
    public string Database { get; internal set; }
    public int Port { get; set; }
    public virtual string DbUser { get; }
    public virtual string DbUserAdmin { get; }
    public string Caption { get => Description; }

    public string CaptionFormat { get; set; }
    public bool IsAdmin { get; set; }

    /// <remarks>Actual total number of parameters in proxy procedures - calculated at DbObject connected</remarks>
    public int ProcProxy_TotalParams { get; internal set; }
    /// <remarks>Actual total number of parameters in proxy procedures - calculated at DbObject connected</remarks>
    public int ProcProxy40_TotalParams { get; internal set; }
    /// <remarks>Actual total number of parameters in proxy procedures - calculated at DbObject connected</remarks>
    public int ProcProxyUpdate_TotalParams { get; internal set; }

    public string ProcProxy_ParamName_Statement { get; internal set; }
    public string ProcProxy_ParamPrefix { get; internal set; }
    public string ProcProxy_ParamName_UserKey { get; internal set; }
    public string ProcProxy_ParamName_InstallationId { get; internal set; }

    public int Proc_ProxyUpdateBlob_ParamName_BlobInitIdx = 11;
    public int Proc_ProxyUpdateBlob_ParamName_BlobMax = 5;
    public int Proc_ProxyUpdateBlob_ParamName_NonBlobMax = 10;
    public bool IncludeInstallationId { get; set; }
    public virtual Result<string> GetPassword(string username) => CalculateHash();

    public string GetCaption<T>(T context) => Caption;

    public bool TablesToViews { get; internal set; }
    public bool UseCreatedUpdatedAt = true;

    /// <summary>
    /// Blob and non-blob limits added together: 5 + 10 = 15 with the defaults.
    /// </summary>
    public int ProcProxyUpdateBlob_TotalParams
    {
        get => this.Proc_ProxyUpdateBlob_ParamName_BlobMax + this.Proc_ProxyUpdateBlob_ParamName_NonBlobMax;
    }

    /// <summary>
    /// With the default prefix this is "VW_{0}", so "orders" becomes "VW_orders".
    /// </summary>
    protected string tabletoview_fmt => this.ViewPrefix + "{0}";
    protected string tabname_alreadyview => this.ViewPrefix + "*";
    protected string[] tabnames_exclude => [this.tabname_alreadyview, "INFORMATION_SCHEMA.*"];
    /// <summary>
    /// Patterns are matched as case-insensitive regular expressions. A null name is never
    /// rewritten. The already-view pattern is tested first, so a name that matches it reports
    /// AlreadyReplaced even though the exclusion list also holds that pattern. Names matching the
    /// INFORMATION_SCHEMA pattern stay tables, and everything else should be replaced.
    /// </summary>
    public ViewTypeInfo GetViewTypeInfo(string tablename)
    {
        if (tablename == null)
            return ViewTypeInfo.CannotBeReplaced;
        if (Regex.IsMatch(tablename, tabname_alreadyview, RegexOptions.IgnoreCase))
            return ViewTypeInfo.AlreadyReplaced;
        if (tabnames_exclude.Any(x => Regex.IsMatch(tablename, x, RegexOptions.IgnoreCase)))
            return ViewTypeInfo.CannotBeReplaced;
        return ViewTypeInfo.ShouldBeReplaced;
    }
    /// <summary>
    /// Gives the view name and View type when a rewrite applies, the name unchanged as a View when
    /// it already is one, and the name unchanged as a Table otherwise.
    /// </summary>
    internal (string Name, TableTypeEnum type) ReplaceTableWithView(string tablename)
    {
        var vti = this.GetViewTypeInfo(tablename);
        if (vti == ViewTypeInfo.AlreadyReplaced)
            return (tablename, TableTypeEnum.View);
        else if (vti == ViewTypeInfo.ShouldBeReplaced)
            return (tabletoview_fmt.F(tablename), TableTypeEnum.View);
        else
            return (tablename, TableTypeEnum.Table);
    }
    /// <summary>
    /// For a name already seen as a view, removes every case-insensitive occurrence of ViewPrefix,
    /// so "vw_orders" becomes "orders". All other names come back unchanged as Table.
    /// </summary>
    internal (string Name, TableTypeEnum type) RestoreTableFromView(string tablename)
    {
        var vti = this.GetViewTypeInfo(tablename);
        if (vti == ViewTypeInfo.AlreadyReplaced)
            return (Regex.Replace(tablename, Regex.Escape(this.ViewPrefix), "", RegexOptions.IgnoreCase), TableTypeEnum.Table);
        else if (vti == ViewTypeInfo.ShouldBeReplaced)
            return (tablename, TableTypeEnum.Table);
        else
            return (tablename, TableTypeEnum.Table);
    }

    /// <summary>
    /// Changes sb only for names that should be replaced. An explicit viewname overrides the
    /// computed one, and ReplaceWith starts at position_start.
    /// </summary>
    internal void ReplaceTableWithView(string tablename, System.Text.StringBuilder sb, int position_start = 0, string viewname = null)
    {
        if (this.GetViewTypeInfo(tablename) != ViewTypeInfo.ShouldBeReplaced)
            return;
        viewname = viewname ?? this.ReplaceTableWithView(tablename).Name;
        sb.ReplaceWith(position_start, tablename, viewname);
    }
    internal void ReplaceTableWithView(System.Text.StringBuilder sb, SqlPart tablepart, string viewname = null) => this.ReplaceTableWithView(tablepart.Value, sb, position_start: tablepart.Position, viewname: viewname);
    /// <summary>
    /// The table name is concatenated into the CALL exactly as given, with no quoting added.
    /// </summary>
    internal string UpdateTableView(string tablename) => "CALL Proc_CreateTableView(" + tablename + ")";
}
public readonly struct ForeignKeyDefinition
{
    public string ForeignKeyName { get; }
    public string Column { get; }
    public string ReferenceTable { get; }
    public string ReferenceColumn { get; }

    public ForeignKeyDefinition(string fkName, string column, string refTable, string refColumn)
    {
        this.ForeignKeyName = fkName;
        this.Column = column;
        this.ReferenceTable = refTable;
        this.ReferenceColumn = refColumn;
    }
    /// <summary>
    /// Together with Deconstruct, this lets a definition be built from and split into a tuple, e.g.
    /// ForeignKeyDefinition fk = ("fk_a", "b_id", "b", "id"); var (n, c, t, r) = fk;
    /// </summary>
    public static implicit operator ForeignKeyDefinition((string fkName, string column, string refTable, string refColumn) tuple)
    {
        return new ForeignKeyDefinition(tuple.fkName, tuple.column, tuple.refTable, tuple.refColumn);
    }

    public void Deconstruct(out string fkName, out string column, out string refTable, out string refColumn)
    {
        fkName = this.ForeignKeyName;
        column = this.Column;
        refTable = this.ReferenceTable;
        refColumn = this.ReferenceColumn;
    }


}
public static class VerifyResultExtensions
{
    /// <summary>
    /// True only when IsBigEnough and ConsideredAsTrial are both set.
    /// </summary>
    public static bool ShouldSkipVerify(this VerifyResult result)
    {
        return result.HasFlag(VerifyResult.IsBigEnough) && result.HasFlag(VerifyResult.ConsideredAsTrial);
    }

    /// <summary>
    /// Needs IsNotBigEnough together with the absence of every verified flag, every issue flag and
    /// IsNotVerifiedReal, and must not be a skip case.
    /// </summary>
    public static bool IsValidForReal(this VerifyResult result)
    {
        return result.HasFlag(VerifyResult.IsNotBigEnough)
            && !result.IsAnyVerified()
            && !result.HasVerificationIssue()
            && !result.HasFlag(VerifyResult.IsNotVerifiedReal)
            && !result.ShouldSkipVerify();
    }

    /// <summary>
    /// Needs both IsVerifiedReal and IsNotBigEnough.
    /// </summary>
    public static bool IsValidForCompact(this VerifyResult result)
    {
        return result.HasFlag(VerifyResult.IsVerifiedReal)
            && result.HasFlag(VerifyResult.IsNotBigEnough);
    }

    public static bool IsAnyVerified(this VerifyResult result)
    {
        return result.HasFlag(VerifyResult.IsVerifiedReal)
            || result.HasFlag(VerifyResult.IsVerifiedSafe);
    }

    public static bool HasVerificationIssue(this VerifyResult result)
    {
        return result.HasFlag(VerifyResult.IsNotSqlCe)
            || result.HasFlag(VerifyResult.CannotGetPassword);
    }
}
/// <summary>
///  Import a database from a script file
/// </summary>
/// <remarks>
/// <code>
/// Stage 1: Execute script against staging database
///   - Insert script.txt into DB PreLoad.Script Field
///   - Execute PreLoad.Procedures.CreateTables
///   - Read list of ORM objects from INFORMATION_SCHEMA
///   - Clear existing data from LocalStage with in.userid = staging userid to avoid ERROR 1062
///   - Import staging data on top of existing staging data 
///   - TLK should handle correct UpdateMode
/// </code>
/// <code>
/// Stage 2: Import staging orm objects from PreLoad.Local tables into Sys.Local tables
///   - Replace OrmField[InstallationId] values with dest.UserId268435455 
///   - Replace OrmField[UserId] values with dest.UserId268435455 
///   - Clear all data from Local tables using 'traffic' field to avoid ERROR 1062 DON'T clear data in LocalStage for now
///   - optionally truncate all tables
///   - Insert All preload tables
/// </code>
/// </remarks>
public class ImportDbFromScriptInfo
{
    /// <summary>
    /// A null separator falls back to the SQL Server form, ";" then a newline then "GO". Null
    /// cleardata or addextra count as true, and identifiers are quoted with square brackets.
    /// </summary>
    public ImportDbFromScriptInfo(int userId_final, string linesep, int userId_stage, bool? cleardata = true, bool? addextra = true)
    {
        this.LineSeparator = linesep ?? lineSeparatorForSqlServer;
        this.QuoteCharsIdentifier = ('[', ']');
        this.Staging_UserId = userId_stage;
        this.Final_UserId = userId_final;
        this.ClearExistingDataFromUserId = cleardata ?? true;
        this.AddExtraFields = addextra ?? true;
        // Nothing in this class sets this to true, and its setter is private.
        this.DropAllTables = false;
    }
    
    public readonly static string lineSeparatorForSqlServer = ";" + CommonAPI.NEWLINE + "GO";
    /// <summary>
    /// Same statement end without the trailing GO line.
    /// </summary>
    public readonly static string lineSeparatorForSqlite = ";" + CommonAPI.NEWLINE;
    
    public string LineSeparator { get; set; }
    public (char openChar, char closeChar) QuoteCharsIdentifier { get; private set; }
    public int Staging_UserId { get; private set; }
    /// <summary>
    /// The only option with a public setter, so it can be changed after construction.
    /// </summary>
    public int Final_UserId { get; set; }
    public bool DropAllTables { get; private set; }
    public bool AddExtraFields { get; private set; }
    public bool ClearExistingDataFromUserId { get; private set; }
}
