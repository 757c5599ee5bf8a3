/*
 * Settings for the "tools-maint cloud postimport" command, carrying the user id, registration key,
 * optional secondary owner and the user's first and last name. The registration-based constructor
 * passes the owner id only when the user is not the primary owner. For a primary owner,
 * SecondaryOwnerId therefore stays null and the rebuilt command line leaves --secondaryOwner out.
 */
using System.ComponentModel;
using tornevo.Core.API.ProductKeys;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.Registration;
using Spectre.Console.Cli;

namespace tornevo.Core.DataTypes.Infrastructure.Cli;

[Common("Post import steps for cloud installation.", "tools-maint cloud postimport")]
public class PostImportCloudSettings : CommandSettingsBase, IPostImportCloudSettings
{
    public PostImportCloudSettings()
    {
    }

    /// <summary>
    /// A missing RemoteUserId becomes 0.
    /// </summary>
    public PostImportCloudSettings(UserRegInfoRemote userRemoteInfo, string firstname, string lastname)
        : this(userRemoteInfo.RemoteUserId.GetValueOrDefault(), userRemoteInfo.PKey, 
            userRemoteInfo.IsPrimaryOwner ? null : userRemoteInfo.OwnerAFM, firstname, lastname)
    {
    }

    public PostImportCloudSettings(int remoteUserId, string registrationKey, string secondaryOwnerId, string firstName, string lastName)
    {
        this.DbUserId = remoteUserId;
        this.RegistrationKey = registrationKey;
        this.SecondaryOwnerId = secondaryOwnerId;
        this.FirstName = firstName;
        this.LastName = lastName;
    }
    
    /// <summary>
    /// Nullable, so --userid is omitted only when it is null; a value of 0 is still written.
    /// </summary>
    [CommandOption("--userid")]
    [Description("User ID for data import")]
    public int? DbUserId { get; set; }
    
    [CommandOption("--regkey")]
    [Description("Registration key for user")]
    public string RegistrationKey { get; set; }
    
    [CommandOption("--secondaryOwner")]
    [Description("Secondary owner ID")]
    public string SecondaryOwnerId { get; set; }
    
    [CommandOption("--firstname")]
    [Description("First name of user")]
    public string FirstName { get; set; }
    
    [CommandOption("--lastname")]
    [Description("Last name of user")]
    public string LastName { get; set; }
    
    /// <summary>
    /// Declared with new, so it has its own storage separate from the base class's hidden --env
    /// property.
    /// </summary>
    [CommandOption("--env")]
    [Description("values: Production, Development")]
    public new RemoteEnvEnum Environment { get; set; }
}
