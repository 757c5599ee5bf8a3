/*
 * Base for Spectre.Console.Cli settings classes that can rebuild their own command line. The
 * constructor derives the command words from the subclass's Common attribute.
 * GetFullCommandLineString then puts the executable name and those words in front of the options
 * and arguments that CommandSettingsUtils renders.
 */
using System.ComponentModel;
using tornevo.Core.API.ProductKeys;
using tornevo.Core.API.Utils;
using Spectre.Console.Cli;

namespace tornevo.Core.DataTypes.Infrastructure.Cli;

public abstract class CommandSettingsBase : CommandSettings
{
    public string[] Executables { get; set; } = ["tornevo-cli"];
    
    protected CommandSettingsBase()
    {
        // This runs in the base constructor but reads GetType() of the derived class, so
        // "tools-maint cloud import" yields three words.
        Commands = CommandSettingsUtils.GetCommands(this);
    }
    
    [CommandOption("--env", IsHidden = true)]
    [DefaultValue(RemoteEnvEnum.Production)]
    [Description("values: Production, Development")]
    public virtual RemoteEnvEnum Environment { get; set; }

    public MigrationCommand Command { get; set; }
    public string[] Commands { get; set; } 
    
    /// <summary>
    /// Joins executables and command words with spaces, e.g. "tornevo-cli tools-maint cloud
    /// import".
    /// </summary>
    public string GetCommandName() => 
        Executables.Concat(Commands).ToText(" ");

    /// <summary>
    /// Unlike the utility method's own default, the command name is included here unless the caller
    /// turns it off.
    /// </summary>
    public string GetFullCommandLineString(CommandLineOrdering ordering = CommandLineOrdering.OptionsThenArguments, bool includeCommandName = true) =>
        CommandSettingsUtils.ToCommandLineString(this, ordering, includeCommandName, GetCommandName());
}
