namespace alneria.Connectivity;

/// <summary>
/// Represents the definition of a database column, including its <see cref="Column"/> and <see cref="Specification"/>.
/// </summary>
public readonly struct ColumnDefinition
{
    /// <summary>
    /// Gets the name of the column in the table.
    /// </summary>
    public string Column { get; }

    /// <summary>
    /// Gets the specification of the column in the database.
    /// </summary>
    public string Specification { get; }
    /// <summary>
    /// Initializes a new instance of the <see cref="ColumnDefinition"/> struct.
    /// </summary>
    /// <param name="column">The column.</param>
    /// <param name="specification">The specification.</param>
    public ColumnDefinition(string column, string specification)
    {
        // Neither value is checked, so either one may be null.
        Column = column;
        Specification = specification;
    }
    

    /// <summary>
    /// Implicitly converts a tuple of strings to a <see cref="ColumnDefinition"/>.
    /// </summary>
    /// <param name="tuple">A tuple containing column and specification.</param>
    /// <returns>A new <see cref="ColumnDefinition"/> instance.</returns>
    public static implicit operator ColumnDefinition((string Column, string Specification) tuple)
        => new (tuple.Column, tuple.Specification);
    
    
    /// <summary>
    /// Deconstructs this <see cref="ColumnDefinition"/> instance into its column and specification components.
    /// </summary>
    /// <param name="column">The column of this <see cref="ColumnDefinition"/>.</param>
    /// <param name="specification">The specification of this <see cref="ColumnDefinition"/>.</param>
    public void Deconstruct(out string column, out string specification)
    {
        // Supports var (column, spec) = definition, for example in a foreach over definitions.
        column = Column;
        specification = Specification;
    }
}
