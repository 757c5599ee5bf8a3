using System;

namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// Declares the order of dock styles used for rendering.
    /// </summary>
    internal class OrderAttribute : Attribute
    {
        /// <summary>
        /// Stores the dock styles in the order given; earlier entries are laid out before later
        /// ones.
        /// </summary>
        public OrderAttribute(MyDockStyle[] orientations) => Ordering = orientations;

        public MyDockStyle[] Ordering { get; }
    }
}
