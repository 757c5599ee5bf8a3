/*
 * Writes text to a Spectre.Console IAnsiConsole either in one call or one character at a time with
 * Thread.Sleep pauses, so a simulated Write blocks the calling thread until the whole text is
 * printed. TypingSettings scales three base delays by a rate multiplier. The simulated systems
 * wait a random time between its minimum and maximum after each character, or the punctuation
 * delay after . , ! ? ;. Two factories pick an implementation from flags or from a kind, and
 * ConsoleTypingSystem gets a fresh one from its factory on every Write.
 */
using Spectre.Console;
using Spectre.Console.Rendering;
using System;
using System.Linq;
using System.Threading;

namespace tornevo.Core.Output
{
    public class TypingSettings
    {
        /// <summary>
        /// Base delays in milliseconds at the slowest rate; the public properties return them
        /// scaled.
        /// </summary>
        int _MinDelay { set; get; } = 70;
        int _MaxDelay { set; get; } = 170;
        int _PunctuationDelay { set; get; } = 400;
        public decimal MultiplierRate { set; get; } = 1.0M;
        /// <summary>
        /// Maps each rate to a multiplier; a value outside the listed cases keeps 1.0.
        /// </summary>
        public TypingSettings(TypingSimulatedRate rate = TypingSimulatedRate.VeryFast)
        {
            switch (rate)
            {
                case TypingSimulatedRate.VeryFast:
                    MultiplierRate = 0.05M;
                    break;
                case TypingSimulatedRate.Fast:
                    MultiplierRate = 0.25M;
                    break;
                case TypingSimulatedRate.Normal:
                    MultiplierRate = 0.50M;
                    break;
                case TypingSimulatedRate.Slow:
                    MultiplierRate = 0.75M;
                    break;
                case TypingSimulatedRate.VerySlow:
                    MultiplierRate = 1.0M;
                    break;
            }

        }
        /// <summary>
        /// Convert.ToInt16 rounds to the nearest integer with ties to even: at Normal (0.5) the
        /// delays are 35, 85 and 200, while at VeryFast (0.05) 3.5 becomes 4, 8.5 becomes 8 and 400
        /// gives 20.
        /// </summary>
        public int MinDelay => System.Convert.ToInt16(_MinDelay * MultiplierRate);
        public int MaxDelay => System.Convert.ToInt16(_MaxDelay * MultiplierRate);
        public int PunctuationDelay => System.Convert.ToInt16(_PunctuationDelay * MultiplierRate);
    }

    public abstract class BaseSimulatedTypingSystem : ITypingSystem
    {
        protected readonly TypingSettings Settings;

        protected BaseSimulatedTypingSystem(TypingSettings settings)
        {
            // Null settings fall back to the VeryFast rate.
            Settings = settings ?? new TypingSettings(TypingSimulatedRate.VeryFast);
        }

        public abstract void Write(string content, IAnsiConsole console);

        protected static bool IsPunctuation(char c) => c is '.' or ',' or '!' or '?' or ';';
    }

    public abstract class BaseNormalTypingSystem : ITypingSystem
    {
        protected BaseNormalTypingSystem()
        {
        }

        public abstract void Write(string content, IAnsiConsole console);
    }

    public class NormalTextTypingSystem : BaseNormalTypingSystem
    {
        public override void Write(string content, IAnsiConsole console)
        {
            // Markup tags are stripped and the remaining plain text is written in one call.
            console.Write(content.RemoveMarkup());
        }
    }

    public class NormalMarkupTypingSystem : BaseNormalTypingSystem
    {
        public override void Write(string content, IAnsiConsole console)
        {
            // Content is read as Spectre markup and written in one call.
            console.Markup(content);
        }
    }

    public class SimulatedTextTypingSystem : BaseSimulatedTypingSystem
    {
        public SimulatedTextTypingSystem(TypingSettings settings = null)
            : base(settings)
        {
        }

        public override void Write(string content, IAnsiConsole console)
        {
            var random = new Random();

            foreach (var c in content)
            {
                console.Write(c.ToString());
                // Random.Next excludes its upper bound, so at Normal rate a letter waits 35 to 84
                // ms and a punctuation mark a fixed 200 ms.
                int delay = IsPunctuation(c)
                    ? this.Settings.PunctuationDelay
                    : random.Next(this.Settings.MinDelay, Settings.MaxDelay);
                Thread.Sleep(delay);
            }
        }
    }

    public class SimulatedMarkupTypingSystem : BaseSimulatedTypingSystem
    {
        public SimulatedMarkupTypingSystem(TypingSettings settings = null)
            : base(settings)
        {
        }

        public override void Write(string content, IAnsiConsole console)
        {
            // Splitting into styled segments first lets each character be written with the style
            // of the span it came from, so colours and emphasis carry over into the per-character
            // output.
            var segments = new Markup(content).GetSegments(console);
            var random = new Random();

            foreach (var segment in segments)
            {
                foreach (var c in segment.Text)
                {
                    console.Write(new Markup(c.ToString(), segment.Style));
                    int delay = IsPunctuation(c)
                        ? this.Settings.PunctuationDelay
                        : random.Next(this.Settings.MinDelay, Settings.MaxDelay);
                    Thread.Sleep(delay);
                }
            }
        }
    }

    public class TypingSystemFactory
    {
        private readonly TypingSettings _settings;

        public TypingSystemFactory(TypingSettings settings = null)
        {
            _settings = settings ?? new TypingSettings(TypingSimulatedRate.VeryFast);
        }

        public ITypingSystem CreateTypingSystem(bool useSimulation, bool isMarkup)
        {
            if (useSimulation)
            {
                // Simulated systems share the factory's settings; the immediate ones take none.
                return isMarkup
                    ? new SimulatedMarkupTypingSystem(_settings)
                    : new SimulatedTextTypingSystem(_settings);
            }
            else
            {
                return isMarkup
                    ? new NormalMarkupTypingSystem()
                    : new NormalTextTypingSystem();
            }
        }
    }

    public class ConsoleTypingSystem
    {
        private readonly TypingSystemFactory _factory;

        public ConsoleTypingSystem(TypingSettings settings = null)
        {
            _factory = new TypingSystemFactory(settings);
        }

        public void Write(string text, IAnsiConsole console, bool isMarkup, bool useSimulation)
        {
            // A new system is built on each call, and the simulated kinds return only after the
            // last character's pause.
            var typingSystem = _factory.CreateTypingSystem(useSimulation, isMarkup);
            typingSystem.Write(text, console);
        }
    }

    public class RainbowTypingSystem : BaseSimulatedTypingSystem
    {
        private readonly string[] _rainbowColors =
        {
            "red", "orange1", "yellow", "green", "blue", "purple", "fuchsia"
        };

        /// <summary>
        /// Kept across Write calls on the same instance, so the colour sequence continues where the
        /// previous text stopped.
        /// </summary>
        private int _colorIndex = 0;

        public RainbowTypingSystem(TypingSettings settings = null) : base(settings)
        {
        }

        public override void Write(string content, IAnsiConsole console)
        {
            var random = new Random();
            foreach (char c in content)
            {
                // Only visible characters take a colour and advance the index: with seven colours,
                // the eighth visible character is red again.
                if (!char.IsWhiteSpace(c))
                {
                    var color = _rainbowColors[_colorIndex];
                    console.Write(new Markup($"[{color}]{c}[/]"));
                    _colorIndex = (_colorIndex + 1) % _rainbowColors.Length;
                }
                else
                {
                    console.Write(c.ToString());
                }
                int delay = IsPunctuation(c)
                    ? this.Settings.PunctuationDelay
                    : random.Next(this.Settings.MinDelay, Settings.MaxDelay);
                Thread.Sleep(delay);
            }
        }
    }

    public class ColorFadeTypingSystem : BaseSimulatedTypingSystem
    {
        public ColorFadeTypingSystem(ColorSettings settings) : base(settings)
        {
        }

        public override void Write(string content, IAnsiConsole console)
        {
            var random = new Random();
            // Progress counts only visible characters, so spaces do not shift the gradient, and
            // the division below runs only inside this branch, where the count is at least one.
            var nonWhiteSpaceCount = content.Count(c => !char.IsWhiteSpace(c));
            var index = 0;

            foreach (var c in content)
            {
                if (!char.IsWhiteSpace(c))
                {
                    var settings = this.Settings as ColorSettings;
                    // Progress is index divided by count, from 0 up to (n-1)/n: for four visible
                    // characters it is 0, 0.25, 0.5 and 0.75, so the last one stops one step short
                    // of the end colour.
                    var (r, g, b) = InterpolateColor(settings!.ColorStartRGB, settings!.colorEndRGB, (float)index / nonWhiteSpaceCount);
                    // Each channel becomes two uppercase hex digits, forming a #RRGGBB colour for
                    // the markup tag.
                    var hexColor = $"#{r:X2}{g:X2}{b:X2}";
                    console.Write(new Markup($"[{hexColor}]{c}[/]"));
                    index++;
                }
                else
                {
                    console.Write(c.ToString());
                }
                int delay = IsPunctuation(c)
                    ? this.Settings.PunctuationDelay
                    : random.Next(this.Settings.MinDelay, Settings.MaxDelay);
                Thread.Sleep(delay);
            }
        }

        /// <summary>
        /// Linear interpolation per channel, truncated toward zero by the int cast.
        /// </summary>
        private static (int r, int g, int b) InterpolateColor((int r, int g, int b) start, (int r, int g, int b) end, float progress)
        {
            return (
                (int)(start.r + (end.r - start.r) * progress),
                (int)(start.g + (end.g - start.g) * progress),
                (int)(start.b + (end.b - start.b) * progress)
            );
        }
    }

    public class ExtendedTypingSystemFactory
    {
        private readonly TypingSettings _settings;

        public ExtendedTypingSystemFactory(TypingSettings settings = null)
        {
            _settings = settings ?? new TypingSettings(TypingSimulatedRate.VeryFast);
        }

        /// <summary>
        /// Null settings become VeryFast, and null colour settings become a blue to dark-yellow
        /// fade at Normal rate.
        /// </summary>
        public static ITypingSystem CreateTypingSystem(
            TypingSystemKind kind, bool isMarkup, TypingSettings _settings = null, ColorSettings _colorSettings = null)
        {
            if (_settings == null)
                _settings = new TypingSettings(TypingSimulatedRate.VeryFast);
            if (_colorSettings == null)
                _colorSettings = new ColorSettings(ConsoleColor.Blue, ConsoleColor.DarkYellow, TypingSimulatedRate.Normal);
            // Typewriter, Matrix and Rainbow ignore isMarkup. ColorFade gets new settings built
            // from the start and end colours at VeryFast rate, so the rate of the supplied colour
            // settings is not used. Any other kind throws ArgumentException.
            return kind switch
            {
                TypingSystemKind.Normal => isMarkup
                    ? new NormalMarkupTypingSystem()
                    : new NormalTextTypingSystem(),
                TypingSystemKind.Simulated => isMarkup
                    ? new SimulatedMarkupTypingSystem(_settings)
                    : new SimulatedTextTypingSystem(_settings),
                TypingSystemKind.Typewriter => new TypewriterTypingSystem(_settings),
                TypingSystemKind.Matrix => new MatrixTypingSystem(_settings),
                TypingSystemKind.Rainbow => new RainbowTypingSystem(_settings),
                TypingSystemKind.ColorFade => new ColorFadeTypingSystem(new ColorSettings(_colorSettings.ColorStart,
                    _colorSettings.ColorEnd, TypingSimulatedRate.VeryFast)),
                _ => throw new ArgumentException($"Unsupported typing system kind: {kind}")
            };
        }
    }

    public class TypewriterTypingSystem : BaseSimulatedTypingSystem
    {
        private const int CARRIAGE_RETURN_DELAY = 500; // Delay on carriage return (ms)
        private const int FIXED_CHAR_DELAY = 100;      // Delay between characters (ms)

        public TypewriterTypingSystem(TypingSettings settings = null) : base(settings)
        {
        }

        public override void Write(string content, IAnsiConsole console)
        {
            int charCount = 0;

            foreach (var c in content)
            {
                // A line break is written at a newline or once 60 characters are on the current
                // line; the newline itself is consumed, while the 61st character is printed at the
                // start of the new line. Both pauses are fixed and ignore Settings.
                if (c == '\n' || charCount >= 60)
                {
                    // Carriage return
                    console.WriteLine();
                    Thread.Sleep(CARRIAGE_RETURN_DELAY);
                    charCount = 0;

                    if (c == '\n')
                        continue;
                }

                console.Write(c.ToString());
                Thread.Sleep(FIXED_CHAR_DELAY);
                charCount++;
            }
        }
    }

    public class MatrixTypingSystem : BaseSimulatedTypingSystem
    {
        private const int CHAR_FLICKER_COUNT = 3; // How many times to flash before revealing
        private const int FLICKER_DELAY = 50;    // Delay between flash changes (ms)
        private readonly Random _random = new();

        public MatrixTypingSystem(TypingSettings settings = null) : base(settings)
        {
        }

        public override void Write(string content, IAnsiConsole console)
        {
            foreach (var c in content)
            {
                // Whitespace is written at once, with no flicker or pause.
                if (char.IsWhiteSpace(c))
                {
                    console.Write(c.ToString());
                    continue;
                }

                // "Flicker" effect
                for (int i = 0; i < CHAR_FLICKER_COUNT; i++)
                {
                    char randomChar = GetRandomMatrixChar();
                    console.Write(new Markup($"[green]{randomChar}[/]"));
                    Thread.Sleep(FLICKER_DELAY);
                    // The backspace steps the cursor back, so the next glyph, and at last the real
                    // character, overwrites this one.
                    console.Write("\b");
                }

                // Reveal actual character in bold green
                console.Write(new Markup($"[bold green]{c}[/]"));

                // Add random delay
                Thread.Sleep(_random.Next(10, 100));
            }
        }

        private char GetRandomMatrixChar()
        {
            // Mix of Latin, Greek and symbols
            const string matrixChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZαβγδεζηθικλμνξοπρστυφχψω⌂☃★○◎◇□△▽⚡☂☁⚔";
            // Picks one glyph at random from the string; Next's bound is exclusive, so the index
            // stays in range.
            return matrixChars[_random.Next(matrixChars.Length)];
        }
    }
}
