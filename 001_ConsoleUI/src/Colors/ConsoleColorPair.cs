using System;

namespace ConsoleUI.Colors
{
    /// <summary>
    /// Represents a fore and back color pair from ConsoleColor.
    /// </summary>
    public class ConsoleColorPair
    {
        /// <summary>
        /// Default background color.
        /// </summary>
        public static ConsoleColor DefaultBackground { get; } = ConsoleColor.Black;
        /// <summary>
        /// Create <see cref="ConsoleColorPair"/> from two given ConsoleColor's.
        /// </summary>
        /// <param name="IForeground"></param>
        /// <param name="background"></param>
        /// <returns></returns>
        public static ConsoleColorPair FromColors(ConsoleColor IForeground, ConsoleColor? background = null)
            => new(IForeground, background ?? DefaultBackground);
        /// <summary>
        /// Initialize a new instance of the class using given foreground and default system background.
        /// </summary>
        /// <param name="IForeground"></param>
        public ConsoleColorPair(ConsoleColor IForeground)
        {
            // With only a foreground given, the background falls back to DefaultBackground, which
            // is black.
            Foreground = IForeground;
            Background = DefaultBackground;
        }
        /// <summary>
        /// Initialize a new instance of the class using given foreground and background.
        /// </summary>
        /// <param name="IForeground"></param>
        /// <param name="IBackground"></param>
        public ConsoleColorPair(ConsoleColor IForeground, ConsoleColor IBackground)
        {
            // Both colors are stored exactly as given, with no check that they differ, so the
            // foreground and background can be the same color.
            Foreground = IForeground;
            Background = IBackground;
        }

        /// <summary>
        /// Foreground color.
        /// </summary>
        public ConsoleColor Foreground { get; set; }
        /// <summary>
        /// Background color.
        /// </summary>
        public ConsoleColor Background { get; set; }
        /// <summary>
        /// Returns a <see cref="ConsoleColorPair"/> instance with foreground and background colors swapped from this instance.
        /// </summary>
        /// <returns></returns>
        public ConsoleColorPair GetInverse() => new(Background, Foreground);

        /// <summary>
        /// Gets a <see cref="ConsoleColorPair"/> instance where the 
        /// Foreground = <see cref="ConsoleColor.White"/> 
        /// and 
        /// Background = <see cref="ConsoleColor.Black"/>.
        /// </summary>
        public static ConsoleColorPair Default => new(ConsoleColor.White, ConsoleColor.Black);
        /// <summary>
        /// Gets a <see cref="ConsoleColorPair"/> instance where the 
        /// Foreground = <see cref="ConsoleColor.Black"/> 
        /// and 
        /// Background = <see cref="ConsoleColor.White"/>, inverted from <see cref="Default"/>.
        /// </summary>
        public static ConsoleColorPair DefaultInverted => Default.GetInverse();
        /// <summary>
        /// Gets a <see cref="ConsoleColorPair"/> instance where the 
        /// Foreground = <see cref="ConsoleColor.Red"/> 
        /// and 
        /// Background = <see cref="ConsoleColor.Black"/>.
        /// </summary>
        public static ConsoleColorPair Error => new(ConsoleColor.Red, ConsoleColor.Black);
        /// <summary>
        /// Gets a <see cref="ConsoleColorPair"/> instance where the 
        /// Foreground = <see cref="ConsoleColor.Yellow"/> 
        /// and 
        /// Background = <see cref="ConsoleColor.Black"/>.
        /// </summary>
        public static ConsoleColorPair Warning => new(ConsoleColor.Yellow, ConsoleColor.Black);
        /// <summary>
        /// Gets a <see cref="ConsoleColorPair"/> instance where the 
        /// Foreground = <see cref="ConsoleColor.Green"/> 
        /// and 
        /// Background = <see cref="ConsoleColor.Black"/>.
        /// </summary>
        public static ConsoleColorPair Success => new(ConsoleColor.Green, ConsoleColor.Black);
        /// <summary>
        /// Gets a <see cref="ConsoleColorPair"/> instance where the 
        /// Foreground = <see cref="ConsoleColor.Cyan"/> 
        /// and 
        /// Background = <see cref="ConsoleColor.Black"/>.
        /// </summary>
        public static ConsoleColorPair Info => new(ConsoleColor.Cyan, ConsoleColor.Black);
        /// <summary>
        /// Gets a <see cref="ConsoleColorPair"/> instance where the 
        /// Foreground = <see cref="ConsoleColor.White"/> 
        /// and 
        /// Background = <see cref="ConsoleColor.DarkBlue"/>.
        /// </summary>
        public static ConsoleColorPair Highlight => new(ConsoleColor.White, ConsoleColor.DarkBlue);
        /// <summary>
        /// Gets a <see cref="ConsoleColorPair"/> instance where the 
        /// Foreground = <see cref="ConsoleColor.Red"/> 
        /// and 
        /// Background = <see cref="ConsoleColor.DarkBlue"/>.
        /// </summary>
        public static ConsoleColorPair HighlightError => new(ConsoleColor.Red, ConsoleColor.DarkBlue);
        /// <summary>
        /// Gets a <see cref="ConsoleColorPair"/> instance where the 
        /// Foreground = <see cref="ConsoleColor.Yellow"/> 
        /// and 
        /// Background = <see cref="ConsoleColor.DarkBlue"/>.
        /// </summary>
        public static ConsoleColorPair HighlightWarning => new(ConsoleColor.Yellow, ConsoleColor.DarkBlue);
        /// <summary>
        /// Gets a <see cref="ConsoleColorPair"/> instance where the 
        /// Foreground = <see cref="ConsoleColor.Green"/> 
        /// and 
        /// Background = <see cref="ConsoleColor.DarkBlue"/>.
        /// </summary>
        public static ConsoleColorPair HighlightSuccess => new(ConsoleColor.Green, ConsoleColor.DarkBlue);
        /// <summary>
        /// Gets a <see cref="ConsoleColorPair"/> instance where the 
        /// Foreground = <see cref="ConsoleColor.Cyan"/> 
        /// and 
        /// Background = <see cref="ConsoleColor.DarkBlue"/>.
        /// </summary>
        public static ConsoleColorPair HighlightInfo => new(ConsoleColor.Cyan, ConsoleColor.DarkBlue);
    }
}
