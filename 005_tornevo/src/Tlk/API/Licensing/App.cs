using System;

namespace Tlk.API.Licensing
{
    /// <summary>
    /// The password that protects the local copy of the owner's data (AuthKeys local data file). No
    /// secret is kept in the source: it is read from the environment variable TORNEVO_LOCALDATA_KEY,
    /// and without it the local data is neither written encrypted nor read.
    /// </summary>
    internal static class App
    {
        internal static string key1 => Environment.GetEnvironmentVariable("TORNEVO_LOCALDATA_KEY");
    }
}
