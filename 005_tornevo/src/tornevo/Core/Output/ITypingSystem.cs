using Spectre.Console;

namespace tornevo.Core.Output
{
    /// <summary>
    /// Writes text to a console in its own way (at once, or typed out with an effect).
    /// </summary>
    public interface ITypingSystem
    {
        void Write(string content, IAnsiConsole console);
    }

    /// <summary>
    /// The speed of simulated typing; TypingSettings turns it into a delay multiplier.
    /// </summary>
    public enum TypingSimulatedRate
    {
        VeryFast,
        Fast,
        Normal,
        Slow,
        VerySlow,
    }

    /// <summary>
    /// The typing systems ExtendedTypingSystemFactory makes.
    /// </summary>
    public enum TypingSystemKind
    {
        Normal,
        Simulated,
        Typewriter,
        Matrix,
        Rainbow,
        ColorFade,
    }
}
