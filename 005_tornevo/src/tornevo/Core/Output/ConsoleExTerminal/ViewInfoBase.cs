namespace tornevo.Core.Output.ConsoleExTerminal;

// Định nghĩa lớp ViewInfoBase
public abstract class ViewInfoBase
{
    // Chiều rộng, kích thước component, vị trí left, top
    protected Dimension dimension; // Kích thước của component
    protected Position position; // Vị trí tuyệt đối (left, top)

 
    /// <summary>
    /// Getter when called with null, setter otherwise; the setter also returns the stored value.
    /// </summary>
    public Dimension Dimension(Dimension? value = null)
    {
        return value == null ? dimension : dimension = value.Value;
    }

    /// <summary>
    /// Same get-or-set pattern as Dimension, passing no argument reads the current position.
    /// </summary>
    public Position Position(Position? value = null)
    {
        return value == null ? position : position = value.Value;
    }
} // Kết thúc class ViewInfoBase
