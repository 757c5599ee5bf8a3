namespace tornevo.Core.ORM.Model;

/// <summary>
/// Widget kind used to edit or show a model field.
/// </summary>
public enum ModelWidgets
{
    TextEdit,
    Memoedit,
    LinkEdit,
    CheckEdit,
    RadioGroup,
    ColorEdit,
    ComboBox,
    Label,
    ButtonEdit,
    TokenEdit
}

/// <summary>
/// ModelAttributes._Widget values as constants (attribute arguments must be constants).
/// </summary>
public static class Widget
{
    /// <summary>
    /// A read-only text shown as information (a label).
    /// </summary>
    public const int Info = (int)ModelWidgets.Label;
}
