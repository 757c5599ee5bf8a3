using System.Windows.Forms;

namespace DaltaVio.DX.Forms
{
    /// <summary>
    /// The UIRoles attribute carries the roles; the trailing comments repeat it and nothing keeps
    /// them in step.
    /// </summary>
    public enum UIActions
    {
        [UIRoles(AccessibleRole.Text)]
        WriteText,  // Roles: AccessibleRole.Text

        [UIRoles(AccessibleRole.Text)]
        ClearText,  // Roles: AccessibleRole.Text

        [UIRoles(AccessibleRole.Text, AccessibleRole.StaticText)]
        CopyText,  // Roles: AccessibleRole.Text, AccessibleRole.StaticText

        [UIRoles(AccessibleRole.StaticText)]
        ReadText,  // Roles: AccessibleRole.StaticText

        /// <summary>
        /// Unlike WriteText and ClearText, this also covers ComboBox.
        /// </summary>
        [UIRoles(AccessibleRole.Text, AccessibleRole.ComboBox)]
        GetValue,  // Roles: AccessibleRole.Text, AccessibleRole.ComboBox

        [UIRoles(AccessibleRole.Text, AccessibleRole.PushButton, AccessibleRole.ListItem, AccessibleRole.ComboBox)]
        LeftClick,  // Roles: AccessibleRole.Text, AccessibleRole.PushButton, AccessibleRole.ListItem, AccessibleRole.ComboBox
    }
}
