namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Internal and sealed, so it stays inside this assembly and cannot be subclassed.
    /// </summary>
    internal sealed partial class EmbeddedAttribute : System.Attribute { }
}
