using Spectre.Console;

namespace ConsoleUI.Components
{
    /// <summary>
    /// Represents the result of a navigation action in the tabs component.
    /// </summary>
    public enum TabNavigationResult
    {
        /// <summary>
        /// No navigation occurred (key not handled or already at the boundary).
        /// </summary>
        None,

        /// <summary>
        /// The navigation moved to the previous tab.
        /// </summary>
        MovedPrevious,

        /// <summary>
        /// The navigation moved to the next tab.
        /// </summary>
        MovedNext,

        /// <summary>
        /// User requested to exit.
        /// </summary>
        Exit
    }
}
