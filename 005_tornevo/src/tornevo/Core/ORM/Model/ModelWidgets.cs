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
