using System;
using tornevo.Core;

namespace Core.Tests;

/// <summary>What the host program sets before it calls into the core (DaltaVio _Program.Main): start folder and output.</summary>
static class ProgramSetup
{
    public static void Console()
    {
        Configuration.startup_dir ??= AppDomain.CurrentDomain.BaseDirectory;
        Configuration.Out ??= Configuration.ConsoleOut;
    }
}
