/*
 * Contract for items carrying an optional obstruction cause on transmission failure.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.WebRequests.MyData
{
    public interface ITransmissionFailureItem
    {
        
        ObstructionCauseEnum? ObstructionCause { get; set; }
    }
}
