using System;
using Spectre.Console;
using Spectre.Console.Testing;
using Xunit;

namespace ConsoleUI.Tests;

/// <summary>ConsoleUI tests share the static AnsiConsole.Console, so they run one at a time.</summary>
[CollectionDefinition("AnsiConsole", DisableParallelization = true)]
public class AnsiConsoleCollection { }

internal static class TestKeys
{
    /// <summary>A TestConsole set as AnsiConsole.Console, with the keys (ConsoleKey or typed text) queued.</summary>
    public static TestConsole Console(params object[] keys)
    {
        var console = new TestConsole();
        foreach (var k in keys)
            if (k is ConsoleKey key) console.Input.PushKey(key);
            else foreach (var ch in (string)k) console.Input.PushKey(Key(ch));
        AnsiConsole.Console = console;
        return console;
    }

    /// <summary>The key a terminal reports for a typed character.</summary>
    public static ConsoleKeyInfo Key(char ch) => new ConsoleKeyInfo(ch, char.IsLetter(ch) ? (ConsoleKey)char.ToUpperInvariant(ch) : 0, false, false, false);

    public static ConsoleKeyInfo Key(ConsoleKey key) => new ConsoleKeyInfo('\0', key, false, false, false);
}
