namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Specifies the appearance options for disabled controls.
    /// </summary>
    public enum DisabledAppearance
    {
        /// <summary>
        /// No special appearance is applied beyond the standard disabled state.
        /// </summary>
        None,

        /// <summary>
        /// The control is prefixed and suffixed with parentheses (e.g., "(control)").
        /// </summary>
        Parenthesis,

        /// <summary>
        /// The control is displayed in gray, following the Win32 forms disabled appearance.
        /// </summary>
        Gray,

        /// <summary>
        /// The control is completely hidden.
        /// </summary>
        Hide
    }
}
