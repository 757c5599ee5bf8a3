/*
 * Declares the contract for a POS command, which exposes only a control message string.
 */
namespace tornevo.Core.API.POS
{
    public interface IECRPOSCommand
    {
        string ControlMessage { get; }
    }
}
