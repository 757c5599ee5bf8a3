/*
 * Internal interface with a single read-write SetDefault flag for implementers.
 */
namespace tornevo.Core.ProviderService
{
    interface ClassificationPairValues
    {
        bool SetDefault { get; set; }
    }
}
