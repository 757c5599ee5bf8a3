using System;
using alneria.API.Admin;
using Spectre.Console;
using Spectre.Console.Testing;
using tornevo.Core.API;
using tornevo.Program;
using Xunit;

namespace DaltaVio.Tests;

/// <summary>
/// A11: the program's first argument names an admin command (AdminAPIEnum); _Program.Main hands the arguments to
/// CommandLineHandler.PreHandleArguments, which opens the CLI console and keeps the command for the login screens.
/// </summary>
[Collection("AnsiConsole")]
public class AdminApiTests
{
    static (Result<AdminAPIAttribute> result, string output) PreHandle(params string[] args)
    {
        var previous = AnsiConsole.Console;
        var console = new TestConsole();
        AnsiConsole.Console = console;
        try { return (CommandLineHandler.PreHandleArguments(args), console.Output); }
        finally { AnsiConsole.Console = previous; }
    }

    [Fact]
    public void AnAdminCommandOpensTheCliConsoleAndWaitsForTheLogin()
    {
        var (result, output) = PreHandle("datamigrationflow", "box:x");

        Assert.True(result.Finished, result.GetFirstError?.Message);
        Assert.Equal(AdminAPIEnum.DataMigrationFlow, result.Object.AdminAPI);
        Assert.True(result.Object.RequiresLogin);
        Assert.Contains("Found cmd arguments: 'datamigrationflow box:x'", output);
        Assert.Contains("Waiting for user to login...", output);
    }

    [Fact]
    public void EveryCommandIsFoundByItsNameAndMapsBackToItsMember()
    {
        // SplashScreen1 (WebApi) and LoginPassword (none) read the command back through AdminAPI.
        foreach (AdminAPIEnum member in Enum.GetValues(typeof(AdminAPIEnum)))
            Assert.Equal(member, SupportCore.GetAdminAPIMethod(new[] { member.ToString().ToUpperInvariant() })?.AdminAPI);
    }

    [Fact]
    public void AnotherSwitchIsNoAdminCommandAndOpensNoConsole()
    {
        var (result, output) = PreHandle("import_customers", "datamigrationflow");

        Assert.True(result.Finished);
        Assert.Null(result.Object);
        Assert.Equal("", output);
    }
}
