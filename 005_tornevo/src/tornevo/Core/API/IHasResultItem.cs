/*
 * Small contracts exposing an owned ResultItem or an untyped result object.
 */
using System.Text.Json.Serialization;

namespace tornevo.Core.API;

public interface IHasResultItem
{
	ResultItem ResultItem { get; }
}

public interface IResultObject
{
	object GetObject();
}
