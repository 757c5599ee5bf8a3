/*
 * Generic holder for a typed Content value of any type.
 */
using System.Text.Json.Serialization;

namespace tornevo.Core.API;

public interface IResult<T>
{
    T Content { get; set; }
}
