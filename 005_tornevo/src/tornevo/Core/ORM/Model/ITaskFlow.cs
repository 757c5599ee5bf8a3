/*
 * Holds a FlowProcess for type T and opens a flow on a given object.
 */
namespace tornevo.Core.ORM.Model;

public interface ITaskFlow<T>
{
    public FlowProcess<T> Flow { get; set; }

    void OpenFlow(FlowProcess<T> flow, T o);
}
