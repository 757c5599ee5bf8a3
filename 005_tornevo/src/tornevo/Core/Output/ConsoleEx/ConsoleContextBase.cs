namespace tornevo.Core.Output.ConsoleEx;

public abstract class ConsoleContextBase
{
    /// <summary>
    /// Used by InitializeStore as the history store directory name when no name is passed.
    /// </summary>
    public abstract string UniqueName { get; set; } //should be unique for all clients
  
    // Configuration
    public string? BaseUrl { get; set; }
    public int ServerPort { get; set; }
    public OutputFormat OutputFormat { get; set; }
}
