using System;

/// <summary>
/// Validation changed event args
/// </summary>
public class ValidationChangedEventArgs : EventArgs
{
    public tornevo.Core.API.Result IResult { get; }
    
    /// <summary>
    /// Stores the result as given and exposes it read-only.
    /// </summary>
    public ValidationChangedEventArgs(tornevo.Core.API.Result result)
    {
        IResult = result;
    }
}
