/*
 * CLI settings and command-line vocabulary for cloud data migration. They cover an environment
 * setting, import settings naming the remote package, its owner, a last-record marker and excluded
 * entities, and post-import settings for registration and names. Enums fix how arguments and
 * options are ordered, the kinds of elements, and the import and post-import commands with their
 * lower-case command words.
 */
namespace tornevo.Core.DataTypes.Infrastructure.Cli
{
    using tornevo.Core.DataTypes.Infrastructure.Database;
    using tornevo.Core.ORM.Model.Attributes;

    public interface ICloudSettings
    {
        API.ProductKeys.RemoteEnvEnum Environment { get; set; }
    }

    public interface IImportCloudSettings : ICloudSettings
    {
        int? DbUserId { get; set; }

        string RemotePackageUrl { get; set; }
        string RemotePackageOwnerId { get; set; }

        string LastRecordTable { get; set; }
        int LastRecordSourceId { get; set; }

        ExcludeEntityEnum ExcludeEntity { get; set; }
    }

    public interface IPostImportCloudSettings
    {
        int? DbUserId { get; set; }

        string RegistrationKey { get; set; }
        string SecondaryOwnerId { get; set; }

        string FirstName { get; set; }
        string LastName { get; set; }
    }

    public enum CommandLineOrdering
    {
        ArgumentsThenOptions,  // Command Arguments1 Arguments2... Options1 Options2...
        OptionsThenArguments   // Command Options1 Options2... Arguments1 Arguments2...
    }

    public enum ElementType
    {
        /// <summary>
        /// Element kinds start at 1, so a zero ElementType matches no member.
        /// </summary>
        Command = 1,
        Argument = 2,
        Option = 3,
    }

    public enum MigrationCommand
    {
        [Common("Import data from a remote package.", "Εισαγωγή δεδομένων από αρχείο δεδομένων.", "import")]
        Import,
        [Common("Post-import operations.", "Ενέργειες μετά την εισαγωγή δεδομένων.", "postimport")]
        PostImport,
    }
}
