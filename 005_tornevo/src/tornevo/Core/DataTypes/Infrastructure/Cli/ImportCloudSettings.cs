/*
 * Settings for the "tools-maint cloud import" command, which CommandSettingsUtils can render back
 * into a command line. The parameterless constructor serves JToken.ToObject in MigrationRequest.
 * The other two build the settings from a remote user registration and a data-migration record,
 * taking the positional package URL from the parsed result package zip value.
 */
using System.ComponentModel;
using tornevo.Core.API.ProductKeys;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.Registration;
using Spectre.Console.Cli;

namespace tornevo.Core.DataTypes.Infrastructure.Cli;

[Common("Imports a cloud installation from a remote package.", "tools-maint cloud import")]
public class ImportCloudSettings : CommandSettingsBase, IImportCloudSettings, ICloudSettings
{
    public ImportCloudSettings()
    {
    }

    /// <summary>
    /// A missing RemoteUserId becomes 0.
    /// </summary>
    public ImportCloudSettings(UserRegInfoRemote userRemoteInfo, TLK_DataMigration datamigration)
        : this(userRemoteInfo.RemoteUserId.GetValueOrDefault(), userRemoteInfo.OwnerAFM, 
            datamigration.ResultPackageZip, datamigration.ExcludeEntity)
    {
    }

    public ImportCloudSettings(int remoteUserId, string ownerAFM, string resultPackageZip, ExcludeEntityEnum excludeEntity)
    {
        DbUserId = remoteUserId;
        // Parse errors raise ArgumentException; on success, the second item of the parsed parts
        // becomes the package URL.
        var packageUrlResult = TLK_DataMigration.ExtraPackageZipParts(resultPackageZip);
        if (packageUrlResult.HasErrors)
            throw new ArgumentException($"Invalid package URL: {packageUrlResult.ErrorsToString}");
        
        RemotePackageUrl = packageUrlResult.Object.Item2;
        RemotePackageOwnerId = ownerAFM;
        ExcludeEntity = excludeEntity;
    }
    
    [CommandOption("--userid")]
    [Description("User ID for data import")]
    public int? DbUserId { get; set; }
    
    [CommandOption("--owner")]
    [Description("Owner ID for the remote package")]
    public string RemotePackageOwnerId { get; set; }
    
    [CommandOption("--lastrecordTable")]
    [Description("Table name for the last record processed")]
    public string LastRecordTable { get; set; }
    
    /// <summary>
    /// Because this is a non-nullable int, a value of 0 counts as default and is never written into
    /// a rebuilt command line.
    /// </summary>
    [CommandOption("--lastrecordSourceId")]
    [Description("Source ID of the last record processed")]
    public int LastRecordSourceId { get; set; }
    
    /// <summary>
    /// The "&lt;Invoices&gt;" placeholder describes the value only; the rebuilt option name is just
    /// "--exclude".
    /// </summary>
    [CommandOption("--exclude <Invoices>")]
    [Description("Entities to exclude from import")]
    public ExcludeEntityEnum ExcludeEntity { get; set; }

    /// <summary>
    /// Declared with new, so it has its own storage: code that holds a CommandSettingsBase
    /// reference reads the base property, not this one.
    /// </summary>
    [CommandOption("--env")]
    [Description("values: Production, Development")]
    public new RemoteEnvEnum Environment { get; set; }

    /// <summary>
    /// This is the only positional argument, and it is rendered in double quotes because it is a
    /// string.
    /// </summary>
    [CommandArgument(0, "<packageUrl>")]
    [Description("URL of the remote package to import")]
    public string RemotePackageUrl { get; set; }
}
