#pragma warning disable CS0109 // Member does not hide an inherited member; new keyword is not required
using tornevo.Core.ORM.Model;
using System.Text.Json.Serialization;

namespace tornevo.Core.API;

/// <summary>
/// Wraps an exception; the message overrides the text reported with it.
/// </summary>
public interface IExceptionItem
{
    new Exception Exception { get; set; }

    void SetException(Exception e, string message = null);
}
