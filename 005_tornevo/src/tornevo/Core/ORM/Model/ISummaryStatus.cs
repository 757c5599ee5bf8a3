/*
 * Pairs a status of any type with a summary text, both read-only.
 */
namespace tornevo.Core.ORM.Model;

public interface ISummaryStatus<TStatus>
{
    TStatus Status { get; }
    string Summary { get; }
}
