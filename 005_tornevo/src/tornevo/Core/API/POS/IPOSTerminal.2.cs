/*
 * Generic POS terminal contract that adds a provider object, a support flag and an initialisation
 * step returning Result.
 */
namespace tornevo.Core.API.POS
{
    using System;

    public interface IPOSTerminal<TProvider> : IPOSTerminal, IPOSTerminalBase
    {
        TProvider ProviderNSP { get; set; }
        Boolean IsSupported { get; }
        Result Init();
    }
}
