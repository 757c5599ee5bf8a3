namespace tornevo.Core.API.External.POS;

/// <summary>
/// A payment provider's mapping of the common POS values to its own (DemoMapping is one).
/// </summary>
public interface IPosMapping
{
}
