/*
 * Defines an attribute, which can be repeated on methods and fields, that carries a command's
 * description and symbol through CommonAttribute. It adds a key prefix plus an optional console
 * key and modifier; when these are not given they stay 0.
 */
using System;
using tornevo.Core.ORM.Model.Attributes;
using Spectre.Console;

namespace tornevo.Core.Output.ConsoleEx;

[AttributeUsage(AttributeTargets.Method | AttributeTargets.Field, AllowMultiple = true)]
internal class CommandsAttribute : CommonAttribute
{
    public CommandsAttribute(string desc, string keyprefix, string symbol, ConsoleKey consoleKey = 0, ConsoleModifiers consoleModifier = 0)
        : base(desc, symbol: symbol)
    {
        Keyprefix = keyprefix;
        ConsoleKey = consoleKey;
        ConsoleModifier = consoleModifier;
    }

    public string Keyprefix { get; }

    public ConsoleKey ConsoleKey { get; private set; }

    public ConsoleModifiers ConsoleModifier { get; private set; }
}
