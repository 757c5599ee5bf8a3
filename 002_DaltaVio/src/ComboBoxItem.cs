using System.Windows.Forms;

/// <summary>
/// Simple combo box item for enum values
/// </summary>
public class ComboBoxItem
{
    public object Value { get; }
    public string Display { get; }

    public ComboBoxItem(object value, string display)
    {
        Value = value;
        Display = display;
    }

    /// <summary>
    /// Lists that show items through ToString display Display, while Value holds the underlying
    /// value.
    /// </summary>
    public override string ToString() => Display;
}
