/*
 * Transmission modes with fixed values 0, 1 and 4; no member has 2 or 3.
 */
namespace tornevo.Core.API.External.Parochos;

public enum TransmissionType
{
    TransmitToTaxAuthorities = 0,
    TransmitAndGeneratePdf = 1,
    GenerateProviderSignatures = 4
}
