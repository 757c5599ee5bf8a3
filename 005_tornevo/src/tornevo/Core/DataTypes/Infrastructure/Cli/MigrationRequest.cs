/*
 * Collects the command settings that make up one migration request, keyed by MigrationCommand,
 * together with the originating Notification and the target environment. ParseCommand deserializes
 * JSON into import or post-import settings, fills in the request's environment when it is missing,
 * and stores the result. ToCommandLineCommands converts each stored command into CommandLineInput
 * elements. ResultType drives three nullable status flags, and ToString renders a one-line styled
 * console summary from the import command.
 */
using tornevo.Core.API.ProductKeys;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.Output.Components;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json.Linq;
using static tornevo.Core.DataTypes.Infrastructure.Database.MigrationResultType;
using static tornevo.Core.Output.Components.PromptStyles;

namespace tornevo.Core.DataTypes.Infrastructure.Cli;

/// <summary>
/// Maps each command to its rendered input elements; Get returns null for a missing key instead of
/// throwing.
/// </summary>
public class MigrationRequestCommands :
    Dictionary<MigrationCommand, ElementBase[]>
{
    public MigrationRequestCommands()
    {
    }
    
    public MigrationRequestCommands(Dictionary<MigrationCommand, ElementBase[]> dictionary) : base(dictionary)
    {}
    
    public ElementBase[] Get(MigrationCommand import) =>
        TryGetValue(import, out var value) ? value : default;
}

public class MigrationRequest
{
    /// <summary>
    /// All three status flags are null while ResultType is unset. Only CompletedSuccess and
    /// UserCancelled count as completed, only the enum's zero value allows execution, and only
    /// CompletedError needs review.
    /// </summary>
    private static readonly MigrationResultType[] completed = [CompletedSuccess, UserCancelled];
    private static readonly MigrationResultType[] canExecute = [default(MigrationResultType)];
    private static readonly MigrationResultType[] needReview = [CompletedError];

    public MigrationResultType? ResultType { get; set; }
    public bool? IsCompleted => ResultType.HasValue ? completed.Contains(ResultType.Value) : null;
    public bool? CanExecute => ResultType.HasValue ? canExecute.Contains(ResultType.Value) : null;
    public bool? NeedsReview => ResultType.HasValue ? needReview.Contains(ResultType.Value) : null;

    public RemoteEnvEnum Environment { get; private set; }
    /// <summary>
    /// Falls back to 0 when there is no import command or its DbUserId is null.
    /// </summary>
    public int RemoteUserId => ImportCommand?.DbUserId ?? 0;
    public Notification Notification { get; set; }
    public Dictionary<MigrationCommand, CommandSettingsBase> Commands { get; set; } = new();
    
    public MigrationRequest(Notification notif, RemoteEnvEnum env)
    {
        this.Environment = env;
        this.Notification = notif;
    }

    /// <summary>
    /// Adding a command under an existing key replaces the earlier command.
    /// </summary>
    public void AddCommand(MigrationCommand key, CommandSettingsBase command) => Commands[key] = command;
    public void AddRange(Dict<MigrationCommand, CommandSettingsBase> commands)
    {
        foreach (var command in commands)
            this.Commands[command.Key] = command.Value;
    }
    public Spectre.Console.Cli.CommandSettings? GetCommand(MigrationCommand command) =>
        this.Commands.TryGetValue(command, out var settings) ? settings : null;
    
    private AnsiConsoleOut @out => Configuration.ConsoleOut;
    private IAnsiConsoleStyles styles => @out.Styles;
    /// <summary>
    /// The import command is cached once a lookup finds it, so later changes to the Import entry
    /// are not seen by ImportCommand.
    /// </summary>
    private ImportCloudSettings? importCommand = null;
    private ImportCloudSettings? ImportCommand => 
        importCommand ??= GetCommand(MigrationCommand.Import) as ImportCloudSettings;

    /// <summary>
    /// Returns "" when there is no import command. Otherwise it shows the creation time, the user
    /// id padded to 5, the originator padded to 24 and the result symbol, separated by dimmed " |
    /// ".
    /// </summary>
    public override string? ToString() => 
        ImportCommand is null ? "" :
        new[]
        {
            PromptStyles.AnsiStyle(DateUtils.ToString(Notification.DateCreated, "yyyy-MM-dd HH:mm"), styles.InputPromptStyle),
            PromptStyles.AnsiStyle(ImportCommand.DbUserId.ToString().PadRight(5), styles.TableHeaderStyle),
            PromptStyles.AnsiStyle(Notification.Originator.PadRight(24), styles.InputPromptStyle),
            ResultType?.CommonSymbol() ?? "",
        }.ToText(PromptStyles.AnsiStyle(" | ", styles.DisabledStyle));

    /// <summary>
    /// Only Import and PostImport are handled; any other command returns null and is not stored. A
    /// parsed environment left at its default or empty value is replaced by the request's own
    /// environment.
    /// </summary>
    public CommandSettingsBase? ParseCommand(MigrationCommand cmd, JToken jToken)
    {
        if (cmd == MigrationCommand.Import)
        {
            var command = jToken.ToObject<ImportCloudSettings>();
            if (command.Environment.IsDefaultOrEmpty()) command.Environment = this.Environment;
            AddCommand(cmd, command);
            return command;
        }
        
        if (cmd == MigrationCommand.PostImport)
        {
            var command = jToken.ToObject<PostImportCloudSettings>();
            if (command.Environment.IsDefaultOrEmpty()) command.Environment = this.Environment;
            AddCommand(cmd, command);
            return command;
        }
        
        return null;

    }
    
    /// <summary>
    /// Builds a fresh dictionary, so later changes to Commands do not affect the returned object.
    /// </summary>
    public MigrationRequestCommands ToCommandLineCommands() =>
        new MigrationRequestCommands(this.Commands.ToDictionary(
            x => x.Key, x => CommandLineInput.FromSpectreSettings(x.Value).ToArray()));
}
